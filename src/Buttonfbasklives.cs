/*
 * Only logs a line when its collider is clicked. Start caches the scene object named Timer, which
 * is null if there is none.
 */
using UnityEngine;

public class Buttonfbasklives : MonoBehaviour {
	
	private GameObject Timer;

	// Use this for initialization
	void Start () {
		Timer= GameObject.Find("Timer");
	}
	
	void OnMouseDown(){Debug.Log("kk Show fb friends list here in popup");
	}
	void Update () {	}
}
