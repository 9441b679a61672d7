using UnityEngine;

/// <summary>
/// Attached to the challenge level loader; holds no behaviour yet.
/// </summary>
public class LoadChallengeLevel : MonoBehaviour 
{


	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
