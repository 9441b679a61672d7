/*
 * Animates the spin-wheel popup with iTween. Start fades both buttons out and shrinks them to
 * zero. ShowSpinWheel dims the board, activates the popup, drops it to local y -2.94 and grows and
 * fades the buttons in with staggered delays. HideSpinWheel reverses this, lifting the popup to y
 * 12.
 */
using UnityEngine;

public class SpinWheelAnim : MonoBehaviour {
	
	public GameObject SpinBtn;
	public GameObject CloseBtn;
	public static SpinWheelAnim obj;

	void Start()
	{
		iTween.FadeTo(SpinBtn, iTween.Hash("alpha",0, "islocal",true));
		iTween.FadeTo(CloseBtn, iTween.Hash("alpha",0, "islocal",true));

		iTween.ScaleTo(SpinBtn, iTween.Hash("x", 0,"y",0,"z",0, "islocal", true));
		iTween.ScaleTo(CloseBtn, iTween.Hash("x", 0,"y",0,"z",0, "islocal", true));
	}
	void Awake()
	{
		obj=this;
	}

	public void HideSpinWheel()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y",12, "time", 1f, "delay", 0.4f,"easetype","easeOutBack","islocal", true));

		// Only this tween carries onComplete, so AfterAnim runs once, when the 1 s scale that
		// starts after 0.1 s ends. AfterAnim then clears the dimming and deactivates the popup.
		iTween.ScaleTo(SpinBtn, iTween.Hash("x", 0,"y",0,"z",0, "time", 1f, "delay", 0.1f,"easetype","easeOutBack","islocal", true,"onComplete","AfterAnim","onCompleteTarget",gameObject));
		iTween.ScaleTo(CloseBtn, iTween.Hash("x", 0,"y",0,"z",0, "time", 1f, "delay", 0.15f,"easetype","easeOutBack","islocal", true));


		iTween.FadeTo(SpinBtn, iTween.Hash("alpha",0, "time", 1f, "delay", 0.2f,"easetype","easeOutBack","islocal",true));
		iTween.FadeTo(CloseBtn, iTween.Hash("alpha",0, "time", 1f, "delay", 0.25f,"easetype","easeOutBack","islocal", true));	
	}

	void AfterAnim()
	{
		TargetBoard.obj.HideBlackImage();
		gameObject.SetActive(false);
	}
	public void ShowSpinWheel()
	{
		TargetBoard.obj.ShowBlackImage();
		// The popup is reactivated before its tweens are added, since AfterAnim left it inactive.
		gameObject.SetActive(true);

		
		iTween.MoveTo(gameObject, iTween.Hash("y",-2.94, "time", 1f, "delay", 0f,"easetype","easeOutBack","islocal", true));
		iTween.ScaleTo(SpinBtn, iTween.Hash("x", 1,"y",1,"z",1, "time", 1f, "delay", 0.3f,"easetype","easeOutBack","islocal", true));
		iTween.ScaleTo(CloseBtn, iTween.Hash("x", 1,"y",1,"z",1, "time", 1f, "delay", 0.4f,"easetype","easeOutBack","islocal", true));


		iTween.FadeTo(SpinBtn, iTween.Hash("alpha",1, "time", 1f, "delay", 0.3f,"easetype","easeOutBack","islocal",true));
		iTween.FadeTo(CloseBtn, iTween.Hash("alpha",1, "time", 1f, "delay", 0.4f,"easetype","easeOutBack","islocal", true));	
	}

}
