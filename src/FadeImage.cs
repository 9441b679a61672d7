using UnityEngine;

/// <summary>
/// Full-screen black sprite: SetFade(true) fades to black before a scene change, SetFade(false)
/// fades it away when a scene starts.
/// </summary>
public class FadeImage : MonoBehaviour
{
	public static FadeImage Instance;
	public float fadeTime = 0.5f;

	void Awake ()
	{
		Instance = this;
	}

	public void SetFade (bool fade)
	{
		iTween.Stop (gameObject);
		GetComponent<Renderer> ().enabled = true;
		if (fade)
			iTween.FadeTo (gameObject, iTween.Hash ("alpha", 1f, "time", fadeTime));
		else
			iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0f, "time", fadeTime, "oncomplete", "AfterFadeOut"));
	}

	void AfterFadeOut ()
	{
		GetComponent<Renderer> ().enabled = false;
	}
}
