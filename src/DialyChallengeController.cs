/*
 * Turns off challenge mode and the daily challenge's showing flag, calls SetFade(true) on
 * FadeImage when one exists, stores the LevelSelection scene load in
 * AsyncLevelLoadingAnim.LoadingAsyncLevel and shows gameConfigs.mee's async loader.
 */
using UnityEngine;

/// <summary>
/// Leaves the daily challenge for level selection.
/// </summary>
public class DialyChallengeController
{
	public static DialyChallengeController Instance = new DialyChallengeController ();

	public void ShowLevelSelection ()
	{
		LController.ChallengeMode = false;
		DailyChallenge.isShowing = false;
		if (FadeImage.Instance)
			FadeImage.Instance.SetFade (true);
		AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync ("LevelSelection");
		if (gameConfigs.mee)
			gameConfigs.mee.showAsyncLoader ();
	}
}
