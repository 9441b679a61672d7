using UnityEngine;

/// <summary>
/// The gold coin box popup; ShowGoldBox shows it, or hides it when it is showing, so its close
/// button calls the same method.
/// </summary>
public class GoldCoinBox : MonoBehaviour
{
	public static GoldCoinBox obj;

	void Awake ()
	{
		obj = this;
	}

	public void ShowGoldBox ()
	{
		bool show = !gameObject.activeSelf;
		gameObject.SetActive (show);
		LController.isEnabled = !show;
	}
}
