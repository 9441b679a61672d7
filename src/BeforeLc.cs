using UnityEngine;
using UnityEngine.Advertisements;

public class BeforeLc : MonoBehaviour {


	/// <summary>
	/// Frees unused assets and memory before the ad plays.
	/// </summary>
	void  Awake()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
		
		// Use this for initialization
		void Start () 
		{
			// The one-second delay lets the scene settle before the ad opens.
			Invoke("Delayadd",1f);
		}

	void Delayadd()
	{
            Advertisement.Show();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
