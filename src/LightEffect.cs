/*
 * Makes the object pulse endlessly. Start fades alpha to 0, and each one-second fade, after a
 * half-second delay, calls the opposite fade on completion, so the object alternates between 0 and
 * 1.
 */
using UnityEngine;

public class LightEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
        LightOff();
	}
    void LightOn() 
    {
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha",1, "time", 1, "delay", 0.5f, "islocal", true, "onComplete", "LightOff", "onCompleteTarget", this.gameObject));
    }
    void LightOff()
    {
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 1, "delay", 0.5f, "islocal", true, "onComplete", "LightOn", "onCompleteTarget", this.gameObject));
    }

	// Update is called once per frame
	void Update () {
	
	}
}
