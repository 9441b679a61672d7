/*
 * Fires happy or sad triggers on an Animator. Start registers the static obj and falls back to the
 * Animator on the same object, so calls made before Start find obj null.
 */
using UnityEngine;

public class BoyAndGirlController : MonoBehaviour {

	public static BoyAndGirlController obj;

	public Animator animator;
	// Use this for initialization
	void Start () {
		obj = this;
		if(animator == null ){
			animator = gameObject.GetComponent<Animator>();
		}
	}

	public void ShowHappyAnim(){
		animator.SetTrigger ("HappyAnim");
	}
	public void ShowSadAnim(){
		animator.SetTrigger ("SadAnim");
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void playRandomSound(){
		Debug.Log ("--- playRandomSound----");
	}
}
