/*
 * Runs the level-complete page: it hides the best-score labels in challenge mode and decides where
 * leaving the page goes. initThis has to be called to set the static obj and initialize the page.
 * Back is passed to LcFBShare's popup close, and GotoLSFromLevelComplete either shows the rate
 * popup or loads LevelSelection directly.
 */
using UnityEngine;

public class LevelCompletePage : PageAnimationBase 
{
    public static LevelCompletePage obj;
    
    public TextMesh bestScore,BestText;

    
    
    public void initThis()
    {
        obj = this;
        Initialzepage();
    }


    void OnEnable()
    {
    }
	// Use this for initialization
    void Start()
    {
        if (LController.ChallengeMode)
        {
            bestScore.gameObject.SetActive(false);
            BestText.gameObject.SetActive(false);
        }
    }
    void Close()
    {
        
    }
    public override void backClose()
    {
        LcFBShare.Obj.FBpopupClose();
    }
   
    public void GotoLSFromLevelComplete()
    {
        if (PlusButtonsAPIExample.mee)
        {
            PlusButtonsAPIExample.mee.HideButtons();
        }
        if (SliderControlHorizontal.mee)
        {
            SliderControlHorizontal.mee.HideMe();
        }
		// Regular levels set isnextClicked, fade out and show the rate popup instead of loading.
		// On-demand levels skip straight to the async LevelSelection load.
		if (!TargetBoard.isOnDemandLevel)
        {
            LController.isnextClicked = true;
            if (FadeImage.Instance)
            {
                FadeImage.Instance.SetFade(true);
            }
            LcAnim.Obj.ShowRatepopup();
        }
        else {

            AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("LevelSelection");
            if (gameConfigs.mee)
            {
                gameConfigs.mee.showAsyncLoader();
            }
            
        }
       
    }
}
