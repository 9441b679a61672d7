using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays help demos (Help) one after another as children of this object. Demos that loop move on
/// after PageTime; demos that end call HideHelpPopup.
/// </summary>
public class HelpManager : MonoBehaviour
{
	public static HelpManager Instance;
	public static bool isShowing;

	public PieceDefinition[] PiecesTypes;
	public Vector3 DefaultScale = Vector3.one;
	public int Distance = 1;
	public float MakeItCenterVal;
	public float PageTime = 4.5f;

	private List<HelpOf> helpList = new List<HelpOf>();
	private int current;
	private bool fromSettings;
	private Help shown;

	void Awake()
	{
		Instance = this;
	}

	void OnDisable()
	{
		CloseHelp();
	}

	// helpIds: HelpOf values plus one, separated by '#'. From the settings page the whole list
	// plays; otherwise a demo that ends with HideHelpPopup(true) closes the help.
	public void StartHelp(string helpIds, bool fromSettings)
	{
		helpList.Clear();
		foreach (string id in helpIds.Split('#'))
			helpList.Add((HelpOf)(int.Parse(id) - 1));
		this.fromSettings = fromSettings;
		current = 0;
		isShowing = true;
		ShowCurrent();
	}

	public void HideHelpPopup(bool closeAll)
	{
		if (closeAll && !fromSettings)
			CloseHelp();
		else
			NextHelp();
	}

	public void checkBackButton()
	{
		CloseHelp();
	}

	void NextHelp()
	{
		current++;
		ShowCurrent();
	}

	void ShowCurrent()
	{
		CancelInvoke("NextHelp");
		RemoveShown();
		if (current >= helpList.Count)
		{
			CloseHelp();
			return;
		}
		GameObject go = new GameObject("Help_" + helpList[current]);
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		shown = go.AddComponent<Help>();
		shown.HelpType = helpList[current];
		Invoke("NextHelp", PageTime);
	}

	void CloseHelp()
	{
		CancelInvoke("NextHelp");
		RemoveShown();
		helpList.Clear();
		isShowing = false;
	}

	void RemoveShown()
	{
		if (shown)
			Destroy(shown.gameObject);
		shown = null;
	}
}
