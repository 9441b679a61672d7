using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Level-complete page: it pops in when shown, and Next goes through the rating popup (until the
/// player has rated) to level selection, sharing the level on Facebook when the share box is
/// ticked. It also holds the fact, achievement and friend-beaten popups.
/// </summary>
public class LcAnim : MonoBehaviour
{
	public static LcAnim Obj;
	/// <summary>
	/// Set when the score beat a Facebook friend's; Close then shows the friend-beaten popup.
	/// </summary>
	public static bool IsFBscoreBeated;
	public GameObject RatingPopup;
	public GameObject FactPopup;
	public GameObject AchievementPopup;
	public GameObject shareTickMark;
	public GameObject shareUnTickMark;
	public bool shareOnNextBtn;
	const string RatedKey = "Rated";

	void Awake ()
	{
		Obj = this;
	}

	void OnEnable ()
	{
		RatingPopup.SetActive (false);
		FactPopup.SetActive (false);
		AchievementPopup.SetActive (false);
		shareTickMark.SetActive (shareOnNextBtn);
		shareUnTickMark.SetActive (!shareOnNextBtn);
		iTween.ScaleFrom (gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "easetype", "easeOutBack"));
	}

	public void ShowRatepopup ()
	{
		if (PlayerPrefs.GetInt (RatedKey, 0) == 0)
			RatingPopup.SetActive (true);
		else
			onMouseDownFun.AfterNextButtonClick ();
	}

	public void RateNow ()
	{
		PlayerPrefs.SetInt (RatedKey, 1);
		Application.OpenURL ("market://details?id=" + gameConfigs.gamePackageID);
		HideRatingPopup ();
	}

	public void HideRatingPopup ()
	{
		RatingPopup.SetActive (false);
		onMouseDownFun.AfterNextButtonClick ();
	}

	public void ShowFBpopup ()
	{
		LcFBShare.Obj.gameObject.SetActive (true);
		LcFBShare.Obj.FBPopupTween ();
	}

	public void ShowpastryFact ()
	{
		FactPopup.SetActive (true);
	}

	public void HideFactPopup ()
	{
		FactPopup.SetActive (false);
	}

	public void HideAchievemntPopup ()
	{
		AchievementPopup.SetActive (false);
	}

	/// <summary>
	/// Back closes whichever of this page's popups is open; false when none is.
	/// </summary>
	public bool checkBackButton ()
	{
		if (RatingPopup.activeSelf) {
			HideRatingPopup ();
			return true;
		}
		if (FactPopup.activeSelf) {
			HideFactPopup ();
			return true;
		}
		if (AchievementPopup.activeSelf) {
			HideAchievemntPopup ();
			return true;
		}
		return false;
	}
}
