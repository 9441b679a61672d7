/*
 * Flips this object by squashing its y scale to 0 and back to 1, forever. scaleIn and scaleOut
 * each schedule the other 0.6 s later while their own 0.5 s tweens run.
 */
using UnityEngine;

public class type2script : MonoBehaviour {
	float flipSpeed;
	// Use this for initialization
	void Start () {
		flipSpeed = 0.6f;
		scaleOut();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void scaleIn(){
		Invoke("scaleOut",flipSpeed);
		iTween.ScaleTo(transform.gameObject,iTween.Hash("y",1,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	public void scaleOut(){
		Invoke("scaleIn",flipSpeed);
		iTween.ScaleTo(transform.gameObject,iTween.Hash("y",0.0f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
}
