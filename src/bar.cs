/*
 * Drives the level's star rating and progress bar. Start resets the shared static score values and
 * hides both the bar and the yellow circle. Each Show call plays a sound, scales its star up to 4,
 * fires the glow burst, and sets StarCount. When that scale-up finishes, iTween calls OneStar,
 * TwoStar or ThreeStar. That method moves the star into its starposi slot, then flashes
 * YellowCircle on it through YellowCir.
 */
using UnityEngine;

public class bar : MonoBehaviour {

	public static float scalevalue;

	public static float gemscore;

	public static GameObject bars;

	public static float barwidth;
    float xPosition;
    public GameObject[] Stars;
    public GameObject starGlow;

    public static bar obj;
    public static float barDisplay = 0;

    public static int StarCount;
    float StarScaleval;
    float BeforeScaleval;
    public GameObject[] starposi;
    public GameObject YellowCircle;

    /// <summary>
    /// Base duration in seconds for the slot move; the scale delay and the circle flash are derived
    /// from it.
    /// </summary>
    float timeValue =1;
	// Use this for initialization
	void Start ()
    {
        index = 0;
        
        obj = this;
        StarScaleval = 0.3f;
        BeforeScaleval = 4f;
		gemscore = 0;
        scalevalue = 0;
		bars = GameObject.Find ("Barscale");
		barwidth = 90;
		// Zero x and z scale keep the bar invisible until its width is raised.
		bars.transform.localScale = new Vector3 (0, 3.3f, 0);
        YellowCircle.transform.localScale = Vector3.zero;
	}

    void YellowCir()
    {
        // This reads the index set by the star method that scheduled it. The circle grows to 3
        // over 0.5 s, then shrinks to zero over the next 0.5 s.
        YellowCircle.transform.position =Stars[index].transform.position;
        iTween.ScaleTo(YellowCircle, iTween.Hash("scale", Vector3.one * 3f, "time", 0.5f, "delay", 0, "islocal", true));
        iTween.ScaleTo(YellowCircle, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "delay", 0.5f, "islocal", true));
    }
    void OneStar()
    {
        // With timeValue 1, the move runs from 0 to 1 s and the scale to slot size from 0.5 to 1.5
        // s. The spin to 736 degrees runs from 0.3 to 1.0 s, and YellowCir fires at 1.1 s.
        iTween.MoveTo(Stars[0], iTween.Hash("x", starposi[0].transform.position.x, "y", starposi[0].transform.position.y, "z", starposi[0].transform.position.z, "time", timeValue, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInBack));
        iTween.ScaleTo(Stars[0], iTween.Hash("x", starposi[0].transform.localScale.x, "y", starposi[0].transform.localScale.y, "z", starposi[0].transform.localScale.z, "time", timeValue, "delay", timeValue / 2, "islocal", true, "easetype", iTween.EaseType.spring));
        iTween.RotateTo(Stars[0], iTween.Hash("z", 736, "time", timeValue-0.3f, "delay", 0.3f,"islocal",true));
        index = 0;
        Invoke("YellowCir", timeValue + 0.1f);
    }

    void playStarGlowEffect()
    {
        iTween.Stop(starGlow);
        // Any running glow tween is stopped, then the glow grows to 10 while turning for 0.3 s and
        // collapses to zero over 0.1 s.
        iTween.ScaleTo(starGlow, iTween.Hash("x", 10, "y", 10, "time", 0.3, "delay", 0, "islocal", true));
        iTween.RotateTo(starGlow, iTween.Hash("z", starGlow.transform.localRotation.z + 360, "time", 0.3, "delay", 0, "islocal", true));
        iTween.ScaleTo(starGlow, iTween.Hash("x", 0, "y", 0, "time", 0.1, "delay", 0.3, "islocal", true));
    }
    public void ShowOneStar()
    {

        Debug.Log("-- ShowOneStar----");
        RPlayer.obj.PlayClip(1, 1000);
        // OneStar runs only when this tween completes, 0.1 s delay plus 0.4 s, so the slot
        // animation starts about 0.5 s after the call.
        iTween.ScaleTo(Stars[0], iTween.Hash("x", BeforeScaleval, "y", BeforeScaleval, "z", BeforeScaleval, "time", 0.4, "delay", 0.1f, "islocal", true, "onComplete", "OneStar", "onCompleteTarget", gameObject));
        playStarGlowEffect();
        // StarCount holds the count from the most recent Show call, not a running total;
        // ShowOneStar after ShowThreeStar sets it back to 1.
        StarCount = 1;
    }

    void TwoStar()
    {
        iTween.MoveTo(Stars[1], iTween.Hash("x", starposi[1].transform.position.x, "y", starposi[1].transform.position.y, "z", starposi[1].transform.position.z, "time", timeValue, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInBack));
        iTween.ScaleTo(Stars[1], iTween.Hash("x", starposi[1].transform.localScale.x, "y", starposi[1].transform.localScale.y, "z", starposi[1].transform.localScale.z, "time", timeValue, "delay", timeValue / 2, "islocal", true, "easetype", iTween.EaseType.spring));
        iTween.RotateTo(Stars[1], iTween.Hash("z", 720, "time", timeValue-0.3f, "delay", 0.3f, "islocal", true));
        index = 1;
        Invoke("YellowCir", timeValue + 0.1f);
    }
    public void ShowTwoStar()
    {
        RPlayer.obj.PlayClip(1, 1000);
        // This uses no delay and a 0.3 s scale, so TwoStar begins 0.3 s after the call.
        iTween.ScaleTo(Stars[1], iTween.Hash("x", BeforeScaleval, "y", BeforeScaleval, "z", BeforeScaleval, "time", 0.3, "delay", 0, "islocal", true, "onComplete", "TwoStar", "onCompleteTarget", gameObject));
        playStarGlowEffect();
        StarCount = 2;
    }

    void ThreeStar()
    {
        // The third star is moved and scaled but not spun.
        iTween.MoveTo(Stars[2], iTween.Hash("x", starposi[2].transform.position.x, "y", starposi[2].transform.position.y, "z", starposi[2].transform.position.z, "time", timeValue, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInBack));
        iTween.ScaleTo(Stars[2], iTween.Hash("x", starposi[2].transform.localScale.x, "y", starposi[2].transform.localScale.y, "z", starposi[2].transform.localScale.z, "time", timeValue, "delay", timeValue / 2, "islocal", true, "easetype", iTween.EaseType.spring));
        index = 2;
        Invoke("YellowCir", timeValue + 0.1f);
    }
    public void ShowThreeStar()
    {
        RPlayer.obj.PlayClip(1, 1000);
        iTween.ScaleTo(Stars[2], iTween.Hash("x", BeforeScaleval, "y", BeforeScaleval, "z", BeforeScaleval, "time", 0.3, "delay", 0, "islocal", true, "onComplete", "ThreeStar", "onCompleteTarget", gameObject));
        playStarGlowEffect();
        StarCount = 3;
    }
    /// <summary>
    /// Shared between the star methods and YellowCir. If two star methods run within 1.1 s of each
    /// other, the circle lands on whichever star wrote index last.
    /// </summary>
    int index;
    public Renderer ProgressBar;

    void Update () 
    {

    }

}
