/*
 * Starts one looping iTween animation on this object when the scene starts. It either swings the
 * named local axis between -80 and 80 degrees, rotates moveaxis between movefrom and moveto, or
 * ping-pongs its scale. The rotation loops keep going because each OnComplete callback, named by
 * string, starts the opposite tween.
 */
using UnityEngine;

public class RopeJarAnimScript : MonoBehaviour {
	public string axis;
	public bool ismoveto;
	public string moveaxis;
	
	public float movefrom;
	public float moveto;
	public float movetime;
	
	public bool isScale;
	public float ScaleX;
	public float ScaleY;
	public float ScaleZ;
	public float scaleTime ;
	
	
	public float time =1;
	public float DelayScale=0;
	// Use this for initialization
	private void Start() {
		// With neither flag set the swing runs; isScale wins when both flags are set.
		if(!ismoveto&&!isScale)
			iTween.RotateTo (this.transform.gameObject,iTween.Hash("" + axis + "",-80, "time", time,"easeType","easeInOutQuad","OnComplete","onComp1","islocal",true));
		else if(!isScale){
			// Turns to movefrom first, then hands over to onComp4, which turns toward moveto and
			// chains back through onComp3.
			iTween.RotateTo (this.transform.gameObject,iTween.Hash(""+moveaxis+"",movefrom, "time", movetime,"easeType","easeInOutQuad","OnComplete","onComp4","islocal",true));
		}
		else if(isScale)
			OnScale ();
	}
	void onComp1()
	{
		
		iTween.RotateTo (this.transform.gameObject,iTween.Hash("" + axis + "",80, "time",time,"easeType","easeInOutQuad","OnComplete","onComp2","islocal",true));
		
	}
	void onComp2()
	{
		iTween.RotateTo (this.transform.gameObject,iTween.Hash("" + axis + "",-80, "time", time,"easeType","easeInOutQuad","OnComplete","onComp1","islocal",true));
	}
	void onComp3()
	{
		iTween.RotateTo (this.transform.gameObject,iTween.Hash(moveaxis,movefrom, "time", movetime,"easeType","easeInOutQuad","OnComplete","onComp4","islocal",true));
	}
	void onComp4()
	{
		
		iTween.RotateTo (this.transform.gameObject,iTween.Hash(moveaxis,moveto, "time", movetime,"easeType","easeInOutQuad","OnComplete","onComp3","islocal",true));
	}
	void OnScale(){
		// ScaleBy multiplies the current scale by the factors; the pingPong loop returns and
		// repeats without callbacks, after DelayScale seconds.
		iTween.ScaleBy(this.gameObject, iTween.Hash("x",ScaleX,"y",ScaleY,"z",ScaleZ,"time",scaleTime,"delay",DelayScale,"easeType",iTween.EaseType.easeInOutSine,"islocal",true,"loopType",iTween.LoopType.pingPong));
		
	}
}
