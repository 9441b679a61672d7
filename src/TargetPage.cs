/*
 * Popup page, reachable through the static obj, that initialises and hides itself on Awake. It
 * plays its open animation through the base class each time it is enabled, and closes through
 * HidePageAnimation or the back action.
 */
using UnityEngine;

public class TargetPage : PageAnimationBase {
	public static TargetPage obj;
	public GameObject Board1,Board2,ColorBomb,Hpower,Vpower;
	public GameObject PlayBtn;
	public GameObject Cake,FbBtn,InviteBtn;
	
	float scalval=1.3f;
	public GameObject TrClose;
	// Use this for initialization
	
	void Awake()
	{
		obj=this;
		Initialzepage(); 
		// Hiding here means OnEnable, and so Open, runs only when the page is later shown.
		this.gameObject.SetActive (false);
		if(Poup2)
			Poup2.SetActive(false);
	}
	void Start () {
		scalval=1.3f;
	}

	void OnEnable () {
		
		Open (false, false);
	}
	public void startPageAnimation()
	{
	
	}
	public void HidePageAnimation()
	{
		Close (true);
	}
	public override void backClose() 
	{
		
		Debug.Log("escape here in "+obj.name);
		onMouseDownFun.obj.targetClose();
	}
	
}
