/*
 * Shows a post-level popup comparing the player's score with up to three beaten friends, then
 * returns to level selection. Awake stores the instance in the static Obj field and collapses the
 * popup, its share button and its close button to zero scale. FBPopupTween fills the popup from
 * SliderControlHorizontal's static beaten-player data through ShowFBpopupLc, then scales the three
 * pieces up. Closing through FBpopupClose or backClose clears LcAnim.IsFBscoreBeated and ends in
 * GotoLevelSelection, which starts an async load of the LevelSelection scene.
 */
using UnityEngine;
using Facebook.Unity;
using Parse;

public class LcFBShare : PageAnimationBase
{

    public GameObject MyProfilepic;
    public GameObject FrndProfilepic;
    public GameObject FrndProfilepic2;
    public GameObject FrndProfilepic3;
    public static LcFBShare Obj;
    public TextMesh MyscoreTxt;
    public TextMesh FrndScoreText;
    public TextMesh myName, beatedName, beatedNametext2, FrndscoreText2, beatedNametext3,FrndscoreText3;
    public Camera MainCamera;
    public GameObject FbPopup, FbBt, CloseBtn;



    void  Awake()
    {

        // Obj is set first so LevelCompletePage.backClose can reach this instance through
        // LcFBShare.Obj.
        Obj = this;
        Initialzepage();
        // Only x and y go to zero and each z scale is kept, so the pieces are hidden until the
        // tweens in FBPopupTween grow them back to 1.
        CloseBtn.transform.localScale = new Vector3(0, 0, CloseBtn.transform.localScale.z);
        FbPopup.transform.localScale = new Vector3(0, 0, FbPopup.transform.localScale.z);
        FbBt.transform.localScale = new Vector3(0, 0, FbBt.transform.localScale.z);

    }

    void Start()
    {


    }


    public void FBPopupTween() 
    {
        Debug.Log("---- FB PopupTween");
        // The first beaten entry comes from the single fields, and the second and third come from
        // index 1 and 2 of the arrays, so each array needs at least three entries or this line
        // throws.
        Obj.ShowFBpopupLc(SliderControlHorizontal.beatedScore, SliderControlHorizontal.beatedPersonName, SliderControlHorizontal.beatedPic, SliderControlHorizontal.beatedScore_array[1], SliderControlHorizontal.beatedPersonName_array[1], SliderControlHorizontal.beatedPic_array[1], SliderControlHorizontal.beatedScore_array[2], SliderControlHorizontal.beatedPersonName_array[2], SliderControlHorizontal.beatedPic_array[2]);
        // The delays of 0.1, 0.3 and 0.5 seconds make the popup, then the share button, then the
        // close button appear in turn; the close button tween has no z key, so its z scale stays
        // as it is.
        iTween.ScaleTo(FbPopup, iTween.Hash("x", 1, "y", 1,"z",1 ,"time", 1,"delay", 0.1f,  "islocal", true));
        iTween.ScaleTo(FbBt, iTween.Hash("x", 1, "y", 1, "z",1,"time", 1,"delay", 0.3f, "islocal", true));
        iTween.ScaleTo(CloseBtn, iTween.Hash("x", 1, "y", 1, "time", 1, "delay", 0.5f, "easetype","easeOutBack","islocal", true));
        
    }

    public void HideFbPopTween()
    {
        CloseBtn.transform.localScale = new Vector3(0, 0, CloseBtn.transform.localScale.z);
        FbPopup.transform.localScale = new Vector3(0, 0, FbPopup.transform.localScale.z);
        FbBt.transform.localScale = new Vector3(0, 0, FbBt.transform.localScale.z);


        // The hide is immediate, and the scene change follows one second later.
        Invoke("GotoLevelSelection", 1.0f);



    }
   

   

    void ShowPastryPop() 
    {
        CloseBtn.SetActive(false);
        LcAnim.Obj.ShowpastryFact();

    }

    void GotoLevelSelection()
    {
        CloseBtn.SetActive(false);
        // The load operation is handed to AsyncLevelLoadingAnim's static field, and the loader
        // overlay is shown only when gameConfigs.mee exists.
        AsyncLevelLoadingAnim.LoadingAsyncLevel = Application.LoadLevelAsync("LevelSelection");
        if (gameConfigs.mee)
        {
            gameConfigs.mee.showAsyncLoader();
        }
    }

   



    public void ShowFBpopupLc(string score, string beatedname, Texture beatedPic, string score2, string beatedname2, Texture beatedPic2, string score3, string beatedname3, Texture beatedPic3)
    {


         
        // When not logged in to Facebook, nothing is filled and no push is sent, so the popup
        // keeps whatever it held before.
        if (FB.IsLoggedIn)
        {
            MyProfilepic.GetComponent<FBFriendLevelSelection>().ProfilePic.material.mainTexture = GameStateManager.UserTexture;
           
            FrndProfilepic.transform.GetComponent<Renderer>().material.mainTexture = beatedPic;
            
            FrndProfilepic2.transform.GetComponent<Renderer>().material.mainTexture = beatedPic2;
            
            FrndProfilepic3.transform.GetComponent<Renderer>().material.mainTexture = beatedPic3;

            FrndScoreText.text = score;
            FrndscoreText2.text = score2;
            FrndscoreText3.text = score3;

            MyscoreTxt.text = SliderControlHorizontal.CurrentPlayerLevelScore.ToString();

            // The Parse user's "myname" field is preferred over GameStateManager.Username, and
            // only the first word is shown: "Ann Lee" becomes "Ann".
            string Username = string.Empty;
            if (ParseUser.CurrentUser.ContainsKey("myname"))
                Username = ParseUser.CurrentUser["myname"].ToString();
            else
                Username = GameStateManager.Username;
            myName.text = Username.Split(' ')[0];

            beatedName.text = beatedname.Split(' ')[0];
            beatedNametext2.text = beatedname2.Split(' ')[0];
            beatedNametext3.text = beatedname3.Split(' ')[0];

            Debug.Log("----- FrndScoreText::" + FrndScoreText.text);
            Debug.Log("----- FrndScoreText2::" + FrndscoreText2.text);
            Debug.Log("----- FrndScoreText3::" + FrndscoreText3.text);

            // A score text shorter than three characters hides its slot's parent object. A short
            // second score hides both the second and third slots, so "12" for score2 hides the
            // third slot even when score3 is "450".
            if (FrndscoreText2.text.Length < 3)
            {
                FrndscoreText2.transform.parent.gameObject.SetActive(false);
                FrndscoreText3.transform.parent.gameObject.SetActive(false);
            }
            else if (FrndscoreText3.text.Length < 3)
            {
                FrndscoreText3.transform.parent.gameObject.SetActive(false);
            }

            // A push goes to the beaten player's token with this player's name, score and level
            // every time the popup is filled.
            PushNotificator.mee.sendPush(SliderControlHorizontal.beatedPushtoken, Username, SliderControlHorizontal.CurrentPlayerLevelScore.ToString(), MironoLevelParserXML.currentLevel.ToString());
        }

    }

    public void FBpopupClose()
    {   
        LcAnim.IsFBscoreBeated = false;
         
	CloseBtn.transform.localScale = new Vector3(0,0, CloseBtn.transform.localScale.z);
        iTween.ScaleTo(CloseBtn, iTween.Hash("x", 0, "y", 0, "time", 0, "islocal", true));
        HideFbPopTween();
    }

    public override void backClose()
    {

        // Unlike FBpopupClose, this skips the hide and the one-second delay and loads at once.
        LcAnim.IsFBscoreBeated = false;
         GotoLevelSelection();
    }
}
