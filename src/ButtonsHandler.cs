using UnityEngine;

/// <summary>
/// Shows the help message NewUserHelp picked (callnewmessage, invoked by name).
/// </summary>
public class ButtonsHandler : MonoBehaviour
{
	public static ButtonsHandler mee;

	void Awake ()
	{
		mee = this;
	}

	void callnewmessage ()
	{
		NewUserHelp help = NewUserHelp.mee;
		int n = NewUserHelp.CurrenthelpNumber;
		help.messagebox.SetActive (true);
		help.okbtn.SetActive (true);
		help.messagebox.GetComponent<SpriteRenderer> ().sprite = help.messageTexture [n];
	}
}
