using UnityEngine;

/// <summary>
/// The about page inside the settings panel; its close button hides it through the panel.
/// </summary>
public class AboutPage : MonoBehaviour
{
	public static AboutPage obj;

	void Awake ()
	{
		obj = this;
	}

	public void HideAboutPage ()
	{
		SettingPageAnim.obj.HideAboutPage ();
	}
}
