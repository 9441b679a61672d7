/*
 * Blinks the object with 0.15-second alpha fades that chain into each other. The loop starts from
 * Start and again on every enable. stopeffect fades to 0 instantly, then stopp stops all iTweens
 * on the object and deactivates it.
 */
using UnityEngine;

public class LightsEffect : MonoBehaviour {
    public static LightsEffect obj ;
	// Use this for initialization
	void Start () {
        obj = this;
        LightOff();
	}
   public void  LightOn()
    {
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1,"time",0.15f, "delay", 0.01f, "islocal", true, "onComplete", "LightOff", "onCompleteTarget", this.gameObject));
    }
    void LightOff()
    {
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0 ,"time",0.15f, "delay", 0.01f, "islocal", true, "onComplete", "LightOn", "onCompleteTarget", this.gameObject));
    }

    public void stopeffect()
    {
        iTween.FadeTo(this.gameObject, iTween.Hash("alpha",0, "time", 0, "delay", 0f, "islocal", true, "onComplete", "stopp", "onCompleteTarget", this.gameObject));
    }

	void OnEnable () {
        LightOn();
	}
    void stopp()
    {
        // Stopping the tweens first keeps a pending fade from calling LightOn again after the
        // object is hidden.
        iTween.Stop(this.gameObject);
        this.gameObject.SetActive(false);
    }
}
