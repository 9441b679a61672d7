using UnityEngine;

/// <summary>
/// Shows the help message NewUserHelp picked (callnewmessage, invoked by name) and hides it when
/// its OK button is clicked.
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
		SpriteRenderer sr = help.messagebox.GetComponent<SpriteRenderer> ();
		if (sr && n < help.messageTexture.Length)
			sr.sprite = help.messageTexture [n];
		TargetBoard.IsHelpShowing = true;
	}

	void OnMouseUp ()
	{
		NewUserHelp.mee.messagebox.SetActive (false);
		NewUserHelp.mee.okbtn.SetActive (false);
		TargetBoard.IsHelpShowing = false;
	}
}
