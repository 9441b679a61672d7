using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the open pages in the order they opened. The back action closes the top one through its
/// backClose, or goes to the exit page when none is open.
/// </summary>
public class BackNavController
{
	public delegate void backFunction ();
	public static event backFunction backfunctionEvent;

	public static BackNavController Instance = new BackNavController ();
	/// <summary>
	/// "_" and the name of each open page, oldest first; pages destroyed with their scene leave it.
	/// </summary>
	public static string pageNavigationStr {
		get {
			if (pages.RemoveAll (p => p == null) > 0)
				Rebuild ();
			return navigationStr;
		}
		set { navigationStr = value; }
	}
	static string navigationStr = string.Empty;
	static List<GameObject> pages = new List<GameObject> ();
	static bool atExitPage;

	public void Checklist (GameObject page)
	{
		pages.RemoveAll (p => p == null);
		if (!pages.Contains (page))
			pages.Add (page);
		Rebuild ();
	}

	/// <summary>
	/// Forgets the page of that name without closing it.
	/// </summary>
	public static void Trimstring (string pageName)
	{
		pages.RemoveAll (p => p == null || p.name == pageName);
		Rebuild ();
	}

	/// <summary>
	/// The back action. Pages closed some other way are dropped first; a page that is already
	/// closing is only taken off the list.
	/// </summary>
	public static void BackNavigationCheck ()
	{
		if (backfunctionEvent != null)
			backfunctionEvent ();
		pages.RemoveAll (p => p == null);
		while (pages.Count > 0 && !pages [pages.Count - 1].activeInHierarchy)
			pages.RemoveAt (pages.Count - 1);
		if (pages.Count == 0) {
			Rebuild ();
			// The exit page's own popups may call back here; they must not loop.
			if (ExitPage.Obj && !atExitPage) {
				atExitPage = true;
				try {
					ExitPage.Obj.showNewExitU5 ();
				} finally {
					atExitPage = false;
				}
			}
			return;
		}
		GameObject top = pages [pages.Count - 1];
		pages.RemoveAt (pages.Count - 1);
		Rebuild ();
		PageAnimationBase page = top.GetComponent<PageAnimationBase> ();
		if (page && !page.IsInvoking ("DisableIt"))
			page.backClose ();
	}

	static void Rebuild ()
	{
		string s = string.Empty;
		foreach (GameObject p in pages)
			s += "_" + p.name;
		pageNavigationStr = s;
	}
}
