/*
 * Auto-closing notification page built on PageAnimationBase. Showalertpage stores the text and
 * switches the page off and on. OnEnable then shows the text, opens the page, runs the
 * back-navigation check and schedules a close after 2 seconds.
 */
using UnityEngine;

public class Notificationalert : PageAnimationBase
{
	public TextMesh Alerttext;
	public static GameObject thisobj;
	public static string Alerttobdisplay=string.Empty;

	void Awake ()
	{
		Initialzepage();
		thisobj=gameObject;
		gameObject.SetActive(false);
	}
	
	void OnEnable ()
	{
		Alerttext.text=Alerttobdisplay;
		Open(true,false);
		BackNavController.BackNavigationCheck();
		// Cancelling first means a repeated alert restarts the 2 second timer instead of
		// inheriting the earlier one.
		CancelInvoke();
		Invoke("Closepage",2f);
	}

	void Closepage()
	{
		Close(true);
	}
	
	public static void Showalertpage(string Alertmsg="")
	{

		if (thisobj) {
			Alerttobdisplay = Alertmsg;
			// Hidden first, so a visible alert runs OnEnable again with the new text.
			thisobj.SetActive (false);
			thisobj.SetActive (true);
		}
	}
}
