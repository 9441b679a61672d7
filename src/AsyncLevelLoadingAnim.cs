/*
 * Shows a loading wheel that spins and fades in, and keeps it across scene loads so it can cover
 * the load. Awake stores the static Instance, marks the object to survive loads and shows the
 * wheel at once. OnLevelWasLoaded hides the wheel when the new scene arrives.
 */
using UnityEngine;

public class AsyncLevelLoadingAnim : MonoBehaviour
{
    public static AsyncLevelLoadingAnim Instance;
	public static AsyncOperation LoadingAsyncLevel;

	public GameObject wheel;
	public GameObject blurBoard;

	void Awake()
	{
        Instance = this;
        DontDestroyOnLoad(gameObject);
        showme();
		if (Application.loadedLevelName == "GameConfig")
		{
			wheel.gameObject.SetActive (true);
		}
		else
		{
			wheel.gameObject.SetActive (true);
		}
	}

	public void showme()
	{
         if(GameObject.Find("BribeviaLogo"))
                {
            GameObject.Find("BribeviaLogo").SetActive(false);
        }
		wheel.SetActive (true);
		// iTween RotateBy counts in full turns, so z 7 is seven linear turns over 5 s, and then
		// the wheel stops.
		iTween.RotateBy (wheel, iTween.Hash ("z", 7, "time", 5, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));
		// The alpha drops to 0 instantly so that the next tween fades the wheel in from fully
		// clear over 1 s.
		iTween.FadeTo (wheel, iTween.Hash ("alpha", 0, "time", 0));
		iTween.FadeTo (wheel, iTween.Hash ("alpha", 1.0f, "time", 1));
  }

	public void hideme()
	{
        
        wheel.SetActive (false);
	}

	void hidemeNow()
	{
		wheel.SetActive (false);
	}

	// The loaded scene is in: the wheel that showme put up goes.
	void OnLevelWasLoaded(int level)
	{
		hidemeNow();
	}

}
