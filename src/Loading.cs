/*
 * Runs a loading screen. Start begins an async load of the scene named in the static LoadScene,
 * then resets it to "LevelSelection" so later visits default there unless set again. Update
 * stretches the bar's x scale with load progress, and Randomtext swaps the message every 3.2
 * seconds by rescheduling itself.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    public GameObject Cloud1;
    public GameObject Cloud2;
    public GameObject Cam1;
    public GameObject LoadingBar;
    public TextMesh Loadingtxt;
    public TextMesh ProgressStatus;

    private string[] Loadtext =
	{
        "Baking the pastries...",
        "Filling the icing...", 
        "Boxing the treats...",
        "Tasting the dough...",
        "Glazing the donuts..."
	};
    private Vector3 progressBarLocalScale;
    private AsyncOperation AsyncOperationObj;
    private float barwidth;

    public static string LoadScene = "LevelSelection";

    void Start()
    {
        if (FadeImage.Instance)
        {
            FadeImage.Instance.SetFade(false);
        }
        Loadingtxt.text = Loadtext[Random.Range(0, Loadtext.Length)];
        LoadingBar.transform.localScale = new Vector3(0, 1.268882f, -7.727454f);
        progressBarLocalScale = LoadingBar.transform.localScale;
        AsyncOperationObj = Application.LoadLevelAsync(LoadScene);
        LoadScene = "LevelSelection";
        Invoke("Randomtext", 3.2f);
    }

    void Randomtext()
    {
        Loadingtxt.text = Loadtext[Random.Range(0, Loadtext.Length)];
        Invoke("Randomtext", 3.2f);
    }

    void Update()
    {
        if (AsyncOperationObj != null)
        {

            // Unity reports progress up to 0.9 while activation is pending, so the 1.15 factor
            // gives 1.035, clamped to 1, and shows 100%; progress 0.5 gives 0.575, shown as 57%.
            progressBarLocalScale.x = AsyncOperationObj.progress*1.15f;
            progressBarLocalScale.x = Mathf.Clamp(progressBarLocalScale.x, 0f, 1f);
            LoadingBar.transform.localScale = progressBarLocalScale;
            ProgressStatus.text = ((int)(progressBarLocalScale.x * 100)).ToString() + "%";
        }
    }
}
