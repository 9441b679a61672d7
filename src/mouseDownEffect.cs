/*
 * Gives button press feedback. On press it plays clip 2 and punches the scale out from
 * defaultScale. On release it punches again, and when that finishes it restores the scale and
 * starts the object's JellyScaleLoop, if it has one. Each handler stops running tweens and resets
 * to defaultScale first, so the punches do not stack.
 */
using UnityEngine;

public class mouseDownEffect : MonoBehaviour {
	public Vector3 defaultScale;
	private Vector3 orgScale=Vector3.one;
	Color Initialcolor;


	void Start () {
		defaultScale = gameObject.transform.localScale;
		// An object that starts at zero scale would punch from nothing, so it falls back to a
		// scale of one.
		if(defaultScale.x==0) defaultScale = Vector3.one;
	}

	void OnEnable()
	{
		// Resets the first child sprite's tint to white on every enable.
		SpriteRenderer thisrend=GetComponentInChildren<SpriteRenderer>();
		if(thisrend)
		{
			thisrend.color=Color.white;
		}

		orgScale = transform.localScale;
	}

	void ClickHandler()
	{
	}

	void OnMouseDown()
	{
		RPlayer.obj.PlaySource6Clip(2);
		iTween.Stop(gameObject);
		punchOnPress ();
	}
	
	void punchOnPress ( )
	{
		gameObject.transform.localScale = defaultScale;
		iTween.PunchScale(gameObject,iTween.Hash("x",0.2,"y",0.2,"time",1f,"easetype","linear"));
	}

	void OnMouseUp()
	{
		iTween.Stop(gameObject);
		punchOnRelease();
	}
	
	void punchOnRelease ( )
	{
		gameObject.transform.localScale = defaultScale;
		// oncompletetarget is this object, so Checkforjellyeffect here runs when the 1 second
		// punch finishes.
		iTween.PunchScale(gameObject,iTween.Hash("x",0.2,"y",0.2,"time",1f,"easetype","easeoutback","onComplete","Checkforjellyeffect","oncompletetarget",gameObject));
	}

	void Checkforjellyeffect()
	{
		// Snaps the scale back to defaultScale so the loop starts from the resting size.
		gameObject.transform.localScale = defaultScale;
		if(gameObject.GetComponent<JellyScaleLoop>())
		{
			gameObject.GetComponent<JellyScaleLoop>().loopIt();
		}
	}
}
