using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's texts, read by key from Resources/texts_en.xml.
/// </summary>
public class languageSetup : MonoBehaviour
{
	public static languageSetup langObj;
	Dictionary<string, string> texts = new Dictionary<string, string>();

	void Awake()
	{
		langObj = this;
		DontDestroyOnLoad(gameObject);
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load("texts_en")).text);
		foreach (XmlNode node in doc.SelectNodes("texts/text"))
		{
			texts[node.Attributes["key"].Value] = node.InnerText;
		}
	}

	/// <summary>
	/// An unknown key comes back as itself.
	/// </summary>
	public string getTxtFromXml(string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}

	public string getNsetText(string key)
	{
		return getTxtFromXml(key);
	}
}
