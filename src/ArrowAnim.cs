using UnityEngine;

/// <summary>
/// Holds the arrow objects in the inspector; it has no behaviour of its own.
/// </summary>
public class ArrowAnim : MonoBehaviour {
	public GameObject[] arrow_obj ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
