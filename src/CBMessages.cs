using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The interstitial call is empty, so calling it shows nothing.
/// </summary>
public class CBMessages : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void showInterstitial()
    {
    }
}
