using System;
using Facebook.Unity;
using Parse;
using UnityEngine;

/// <summary>
/// The Facebook menu: log-in handling, invites, shares and profile pictures. Dialogs and shares
/// open links with Application.OpenURL. The log-in itself is the SDK's dialog; once FB reports
/// logged in, the player's name is asked of the Graph API ("me"), the player is linked to Parse and a share asked for before log-in is done.
/// </summary>
public class FBMainMenu : MonoBehaviour
{
	public static FBMainMenu Instance;
	public static string FBPlayerName = string.Empty;
	public static bool IsFBPopupOpened;
	public static bool IsShareOnLoggedIn;
	public static bool ShoouldShowScores;
	public static string PageLink = "http://share.example/game/page";

	public string ShareLink = "http://share.example/game/fb";
	public string InviteLink = "http://share.example/game/invite";
	// Pictures are not downloaded here; every profile shows this one.
	public Texture DefaultProfilePic;

	private bool wasLoggedIn;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		if (FB.IsLoggedIn && !wasLoggedIn)
			OnLoggedIn();
		wasLoggedIn = FB.IsLoggedIn;
	}

	// Called to log in; when already logged in, the log-in steps run again.
	public void LoginEventHandler()
	{
		if (FB.IsLoggedIn)
			OnLoggedIn();
	}

	void OnLoggedIn()
	{
		wasLoggedIn = true;
		PlayerPrefs.SetInt("FBLoginForFirstTime", 1);
		GameStateManager.UserTexture = GetProfilePic(AccessToken.CurrentAccessToken.UserId);
		FB.API("/me?fields=name", HttpMethod.GET, OnNameRead);
		if (FBPlayerName == string.Empty)
			FBPlayerName = GameStateManager.Username;
		if (InitializeParseUser.mee)
			InitializeParseUser.mee.StartCoroutine(InitializeParseUser.mee.LinkFacebookUser(1f));
		if (IsShareOnLoggedIn)
		{
			IsShareOnLoggedIn = false;
			ShareLevelComplete();
		}
	}

	void OnNameRead(IGraphResult result)
	{
		object name;
		if (string.IsNullOrEmpty(result.Error) && result.ResultDictionary.TryGetValue("name", out name) && name.ToString() != string.Empty)
			GameStateManager.Username = FBPlayerName = name.ToString();
	}

	public static void FindNameAndSetToParse(string fbId)
	{
		if (FBPlayerName == string.Empty)
			FBPlayerName = GameStateManager.Username;
		if (ParseUser.CurrentUser == null)
			return;
		ParseUser.CurrentUser["FBUserID"] = fbId;
		if (FBPlayerName != string.Empty)
			ParseUser.CurrentUser["myname"] = FBPlayerName;
		ParseUser.CurrentUser.SaveAsync();
	}

	public Texture GetProfilePic(string fbId)
	{
		return DefaultProfilePic;
	}

	public void OpenPopup()
	{
		IsFBPopupOpened = true;
	}

	public void InviteFriendsOnExitPage()
	{
		if (!FB.IsLoggedIn)
		{
			LoginEventHandler();
			return;
		}
		Application.OpenURL("https://www.facebook.com/dialog/send?link=" + Uri.EscapeDataString(InviteLink));
		IsFBPopupOpened = false;
		if (ExitPage.Obj)
			ExitPage.Obj.HideInviteOnly();
	}

	public void ShareLevelComplete()
	{
		if (!FB.IsLoggedIn)
		{
			IsShareOnLoggedIn = true;
			LoginEventHandler();
			return;
		}
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(ShareLink));
	}

	public static void LikeONFB()
	{
		Application.OpenURL(PageLink);
	}

	public void TwitterShare(string text, string url)
	{
		Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text) + "&url=" + Uri.EscapeDataString(url));
	}

	public void FBMessangerShare(string text, string url)
	{
		Application.OpenURL("fb-messenger://share?link=" + Uri.EscapeDataString(url));
	}

	public void WhatsappShare(string text, string url)
	{
		Application.OpenURL("whatsapp://send?text=" + Uri.EscapeDataString(text + " " + url));
	}
}
