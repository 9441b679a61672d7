// What every test does first, and the small object builders the tests share: the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public abstract class SceneTest : IDisposable
{
	// The static state of the game and of the libraries as a new process has it: every test starts from it.
	static readonly List<KeyValuePair<FieldInfo, object>> fresh = Snapshot();

	protected SceneTest()
	{
		EngineHost.Reset();
		foreach (KeyValuePair<FieldInfo, object> kv in fresh)
		{
			object now = kv.Key.GetValue(null);
			if (kv.Key.IsInitOnly && now is Array array)
				Array.Copy((Array)kv.Value, array, array.Length);
			else if (kv.Key.IsInitOnly && now is IList list)
			{
				list.Clear();
				foreach (object o in (IList)kv.Value)
					list.Add(o);
			}
			else if (kv.Key.IsInitOnly && now is IDictionary dict)
			{
				dict.Clear();
				foreach (DictionaryEntry e in (IDictionary)kv.Value)
					dict.Add(e.Key, e.Value);
			}
			else if (!kv.Key.IsInitOnly)
				kv.Key.SetValue(null, Copy(kv.Value));
		}
	}

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> fields = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Assembly a in new[] { typeof(StoreManager).Assembly, typeof(GameObject).Assembly })
			foreach (Type t in a.GetTypes())
			{
				if (t.ContainsGenericParameters || t.Namespace == "UnityEngine" || t.Namespace == "UnityEngine.SceneManagement")
					continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral)
						fields.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		return fields;
	}

	static object Copy(object value)
	{
		if (value is Array array)
			return array.Clone();
		if (value is ICollection && value.GetType().IsGenericType)
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}

	/// <summary>An object under parent (or at the root), inactive when asked, so fields can be set before Awake.</summary>
	protected static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (!active)
			go.SetActive(false);
		if (parent)
			go.transform.parent = parent;
		return go;
	}

	/// <summary>An object with a TextMesh, the game's labels.</summary>
	protected static GameObject Label(string name, Transform parent = null)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<TextMesh>();
		return go;
	}

	/// <summary>A button: a click on it reaches onMouseDownFun.AfterClick by its name.</summary>
	protected static GameObject Btn(string name, Transform parent = null)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<onMouseDownFun>();
		return go;
	}

	protected static void Click(GameObject go, float wait = 0.3f)
	{
		EngineHost.Click(go);
		EngineHost.Run(wait);
	}

	/// <summary>A page, inactive until the test activates it, with no buttons of its own.</summary>
	protected static T Page<T>(string name, Transform parent = null) where T : PageAnimationBase
	{
		T page = Make(name, parent, false).AddComponent<T>();
		page.btns = new GameObject[0];
		return page;
	}

	/// <summary>The sound player (music off) and the black backdrop that every screen has.</summary>
	protected static void SoundsAndBackdrop()
	{
		GameObject rp = Make("RPlayer", null, false);
		rp.AddComponent<RPlayer>().PlayMusicDefault = false;
		rp.SetActive(true);
		Backdrop();
	}

	/// <summary>The black backdrop behind the pages.</summary>
	protected static void Backdrop()
	{
		GameObject bg = Make("Blackbg", null, false);
		bg.AddComponent<SpriteRenderer>();
		bg.AddComponent<Showblackbg>();
		bg.SetActive(true);
	}

	/// <summary>The exit page that the back key reaches when no page is open; it outlives scene loads.</summary>
	protected static ExitPage Exit()
	{
		GameObject go = Make("ExitPage", null, false);
		ExitPage ep = go.AddComponent<ExitPage>();
		foreach (var f in typeof(ExitPage).GetFields())
			if (f.FieldType == typeof(GameObject))
				f.SetValue(ep, Make(f.Name, go.transform));
		ep.Exitcam = Make("Exitcam", go.transform).AddComponent<Camera>();
		go.SetActive(true);
		return ep;
	}

	protected static string Text(GameObject go)
	{
		return go.GetComponent<TextMesh>().text;
	}
}
