using UnityEngine;

/// <summary>
/// The menu screen: Google sign-in buttons, the unlimited-lives and update popups, and Play, which
/// draws the clouds in and goes to level selection.
/// </summary>
public class Menu : MonoBehaviour
{
	public static Menu obj;
	public GameObject updatePopUpInMenu;
	public GameObject unlimitedPopup;
	public GameObject G_signin;
	public GameObject G_signout;
	public GameObject[] clouds;
	public AudioSource playSound;
	public float cloudTime = 1f;

	void Awake ()
	{
		obj = this;
	}

	void Start ()
	{
		CheckGoogleSignin ();
	}

	public void CheckGoogleSignin ()
	{
		bool signedIn = PlayGameServices.isSignedIn ();
		G_signin.SetActive (!signedIn);
		G_signout.SetActive (signedIn);
	}

	public void HideUnlimitedPopup ()
	{
		unlimitedPopup.SetActive (false);
	}

	/// <summary>
	/// The clouds close over the menu, then level selection loads.
	/// </summary>
	public void CloudAnim ()
	{
		for (int i = 0; i < clouds.Length; i++)
			iTween.MoveTo (clouds [i], iTween.Hash ("x", 0, "time", cloudTime, "islocal", true, "easetype", iTween.EaseType.linear));
		Invoke ("LoadLevelSelection", cloudTime);
	}

	void LoadLevelSelection ()
	{
		if (FadeImage.Instance)
			FadeImage.Instance.SetFade (true);
		AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync ("LevelSelection");
		if (gameConfigs.mee)
			gameConfigs.mee.showAsyncLoader ();
	}

	public void playPlaySound ()
	{
		if (playSound && SETTINGUTILS.sound)
			playSound.Play ();
	}
}
