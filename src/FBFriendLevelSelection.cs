/*
 * Holds a ProfilePic renderer for the inspector; Start does nothing.
 */
using UnityEngine;
using Parse;

public class FBFriendLevelSelection : MonoBehaviour {


	public Renderer ProfilePic;
	// Use this for initialization
	void Start () {
	
	}
}
