/*
 * Provides the shared open and close animation for popup pages. Subclasses call Initialzepage in
 * Awake before hiding, because Open and Close read the iTween tables it builds. Initialzepage also
 * records the resting position, button scales and child JellyScaleLoops. Open resets to those
 * values, slides the page in, registers with BackNavController, hides the header buttons, shows
 * the dark background and pops the buttons in one after another. Close shrinks the buttons in
 * reverse order, slides out, disables the page once the slide ends, and restores the header,
 * background and LController input.
 */
using UnityEngine;
using System.Collections;

public class PageAnimationBase : MonoBehaviour {
	public	enum AnimDirection
	{
		top,
		bottom,
		left,
		right,
		none
	}
	
	/// <summary>
	/// Offset for the top and bottom directions. The left and right directions use a fixed 10
	/// instead.
	/// </summary>
	public int YVal=7;
	public int XVal=10;
	
	public GameObject[]	btns;
	
	public Vector3		bgPos;
	public Vector3[]	buttonScales;
	
	public AnimDirection direction; 
	
	public Hashtable hashTab;
	public Hashtable hashTab2;
	public GameObject Poup2;
	
	public Hashtable hashTabnew1;
	public Hashtable hashTabnew2;
	public AnimDirection direction2;
	public float Xvalnew;
	public float Yvalunew = 10f;
	public Vector3 Popup2pos;

	/// <summary>
	/// Filled once by Getalljellyreferences, so JellyScaleLoop components added afterwards are not
	/// started by Getalljellybtns.
	/// </summary>
	public JellyScaleLoop[] Jellyanim;

	public float thisDelay;

	/// <summary>
	/// hashTab holds the MoveFrom arguments for Open, and hashTab2 the MoveTo arguments for Close;
	/// both use the same local offset. With direction bottom and YVal 7, Open springs up from local
	/// y -7 over 0.5s, and Close eases back to y -7 over 0.3s. With none, only the timing keys are
	/// added, so no axis moves.
	/// </summary>
	public void Init ()
	{
	
		hashTab = new Hashtable ();
		if ( direction == AnimDirection.top ) {
			hashTab.Clear ();
			hashTab.Add ("y", YVal);
		}
		else if ( direction == AnimDirection.bottom ) {
			hashTab.Clear ();
			hashTab.Add ("y", YVal*-1f);
		}
		
		else if ( direction == AnimDirection.left ) {
			hashTab.Clear ();
			hashTab.Add ("x", -10);
		}
		
		else if ( direction == AnimDirection.right ) {
			hashTab.Clear ();
			hashTab.Add ("x", 10);
		}
		
		else if ( direction == AnimDirection.none ) {
			hashTab.Clear ();
		}
		
		hashTab.Add ( "time", 0.5f );
		hashTab.Add ( "delay", 0 );
		hashTab.Add ( "isLocal", true );
		hashTab.Add ( "easeType", iTween.EaseType.spring );
		
		hashTab2 = new Hashtable ();
		if ( direction == AnimDirection.top ) {
			hashTab2.Clear ();
			hashTab2.Add ( "y", YVal );
		}
		else if ( direction == AnimDirection.bottom ) {
			hashTab2.Clear ();
			hashTab2.Add ( "y", YVal*-1f );
		}
		
		else if ( direction == AnimDirection.left ) {
			hashTab2.Clear ();
			hashTab2.Add ( "x", -10 );
		}
		
		else if ( direction == AnimDirection.right ) {
			hashTab2.Clear ();
			hashTab2.Add ( "x", 10 );
		}
		
		else if ( direction == AnimDirection.none ) {
			hashTab2.Clear ();
		}
		hashTab2.Add ( "time", 0.3f );
		hashTab2.Add ( "delay", 0 );
		hashTab2.Add ( "isLocal", true );
		hashTab2.Add ( "easeType", iTween.EaseType.easeInBack );
	}
	/// <summary>
	/// Without Poup2 this returns before building hashTabnew1 and hashTabnew2, which leaves them
	/// null; Open and Close only use them when Poup2 is set. Popup2pos is the position
	/// ResetPosesAndScales puts Poup2 back to.
	/// </summary>
	public void Initnew ()
	{
		if(Poup2)
		{
			Popup2pos = Poup2.transform.localPosition;
		}
		else
		{
			return;
		}
		
		hashTabnew1 = new Hashtable ();
		if ( direction2 == AnimDirection.top ) {
			hashTabnew1.Clear ();
			hashTabnew1.Add ( "y", Yvalunew );
		}
		else if ( direction2 == AnimDirection.bottom ) {
			hashTabnew1.Clear ();
			hashTabnew1.Add ( "y", Yvalunew*-1f );
		}	
		else if ( direction2 == AnimDirection.left ) {
			hashTabnew1.Clear ();
			hashTabnew1.Add ( "x", -10 );
		}		
		else if ( direction2 == AnimDirection.right ) {
			hashTabnew1.Clear ();
			hashTabnew1.Add ( "x", 10 );
		}
		
		else if ( direction == AnimDirection.none ) {
			hashTabnew1.Clear ();
		}
		
		hashTabnew1.Add ( "time", 0.5f );
		hashTabnew1.Add ( "delay", 0 );
		hashTabnew1.Add ( "isLocal", true );
		hashTabnew1.Add ( "easeType", iTween.EaseType.easeInBack );
		
		hashTabnew2 = new Hashtable ();
		if ( direction2 == AnimDirection.top ) {
			hashTabnew2.Clear ();
			hashTabnew2.Add ( "y", Yvalunew );
		}
		else if ( direction2 == AnimDirection.bottom ) {
			hashTabnew2.Clear ();
			hashTabnew2.Add ( "y", Yvalunew*-1f );
		}
		
		else if ( direction2 == AnimDirection.left ) {
			hashTabnew2.Clear ();
			hashTabnew2.Add ( "x", -10 );
		}
		
		else if ( direction2 == AnimDirection.right ) {
			hashTabnew2.Clear ();
			hashTabnew2.Add ( "x", 10 );
		}
		
		else if ( direction == AnimDirection.none ) {
			hashTabnew2.Clear ();
		}
		hashTabnew2.Add ( "time", 0.3f );
		hashTabnew2.Add ( "delay", 0 );
		hashTabnew2.Add ( "isLocal", true );
		hashTabnew2.Add ( "easeType", iTween.EaseType.easeInBack );
	}
	/// <summary>
	/// The button grows from zero during myDelay to myDelay+0.3, then punches until myDelay+0.6,
	/// and its loops start at myDelay+0.9. Example: from Open, the second button gets delay 0.6, so
	/// it scales in from 0.6s to 0.9s, punches until 1.2s and loops from 1.5s.
	/// </summary>
	public void Buttonanim(GameObject Buttonobj,float myDelay)
	{
		iTween.ScaleFrom(Buttonobj.gameObject,iTween.Hash("scale",Vector3.zero,"time",0.3,"delay",myDelay,"easetype","easeoutback"));
		iTween.PunchScale(Buttonobj,iTween.Hash("x",0.15,"y",-0.1,"time",0.3,"delay",myDelay+0.3f,"islocal",true,"easetype","easeoutback"));
		
		StartCoroutine(Checkjellyloop(Buttonobj,myDelay+0.9f));

		// This is scheduled once per button, so with three buttons Getalljellybtns runs three
		// times, and each run goes over every collected JellyScaleLoop.
		this.Invoke("Getalljellybtns",myDelay+0.9f);
	}

	IEnumerator Checkjellyloop(GameObject obj,float sec)
	{
		yield return new WaitForSeconds(sec);
		if(obj.GetComponent<JellyScaleLoop>())
		{
			obj.GetComponent<JellyScaleLoop>().loopIt();
		}
	}

	public void Getalljellyreferences()
	{
		Jellyanim=transform.GetComponentsInChildren<JellyScaleLoop>();
	}

	void Getalljellybtns()
	{
		// Jellyanim is only filled by Initialzepage, so calling this before that throws.
		if(Jellyanim.Length>0)
		{
			for(int i=0;i<Jellyanim.Length;i++)
			{
				Jellyanim[i].loopIt();
			}
		}
	}
	/// <summary>
	/// checkBack is removed before it is added, so repeated Opens leave a single handler. The page
	/// name is appended to pageNavigationStr, and Checklist is called, only when the string does
	/// not already contain the name.
	/// </summary>
	public void UpdatePageStatus ()
	{
		// One handler per page: the one added by an earlier Open is removed first.
		BackNavController.backfunctionEvent -= new BackNavController.backFunction ( checkBack );
		BackNavController.backfunctionEvent += new BackNavController.backFunction ( checkBack );
		if(!BackNavController.pageNavigationStr.Contains(string.Empty+name)) {
			BackNavController.pageNavigationStr=BackNavController.pageNavigationStr+"_"+name;
			BackNavController.Instance.Checklist(gameObject);
		}	
	}
	
	/// <summary>
	/// buttonScales gets one entry per button at this moment. ResetPosesAndScales indexes it with
	/// btns, so btns must not grow after Initialzepage.
	/// </summary>
	public void Checkbuttonscalevalues()
	{
		bgPos = transform.localPosition;
		
		if ( btns != null && btns.Length > 0 ) {
			buttonScales = new Vector3[btns.Length];
			for ( int i = 0; i< btns.Length; i++ ) {
				buttonScales[i] = btns[i].transform.localScale;
			}
		}
	}
	
	
	/// <summary>
	/// iTween's From tweens animate toward the current values. Restoring the resting position and
	/// scales first makes each Open land in the same place, even after an interrupted Close.
	/// </summary>
	public void ResetPosesAndScales ( )
	{
		transform.localPosition = bgPos;
		iTween.Stop ( gameObject );
		
		if(Poup2)
		{
			iTween.Stop(Poup2);
			Poup2.transform.localPosition=Popup2pos;
		}
		
		if ( btns != null && btns.Length > 0 ) {
			for ( int i = 0; i< btns.Length; i++ ) {
				btns[i].transform.localScale = buttonScales[i];
				iTween.Stop(btns[i]);
			}
		}
	}
	
	/// <summary>
	/// Called by Invoke at the end of Close. Poup2 is hidden with the page, and Open switches it
	/// back on.
	/// </summary>
	public void DisableIt()
	{
		iTween.Stop(gameObject);
		gameObject.SetActive(false);
		
		if(Poup2)
		{
			iTween.Stop(Poup2.gameObject);
			Poup2.SetActive(false);
		}
	}

	void checkBack ()
	{
		if ( gameObject.activeSelf == false )
			return;
	}

	void OnDestroy ()
	{
		BackNavController.backfunctionEvent -= new BackNavController.backFunction ( checkBack );
	}
	
	public void Initialzepage()
	{
		Init();
		Initnew();
		Getalljellyreferences();
		Checkbuttonscalevalues();
	}

	/// <summary>
	/// Open passes clip 0 and Close passes clip 1; both play 0.2s after the call.
	/// </summary>
	IEnumerator playSlideInOutSounds(float waitTime, int index) {
		yield return new WaitForSeconds(waitTime);
		RPlayer.obj.PlaySource6Clip(index);
	}
	
	/// <summary>
	/// totalTime is hashTab's delay plus time, 0 + 0.5 = 0.5, so the buttons begin popping in as
	/// the slide ends, at 0.5s, 0.6s, 0.7s and so on. A page with no buttons returns before setting
	/// LController.isEnabled to false.
	/// </summary>
	public void Open ( bool needStoreBtn = true, bool needSetttingBtn = false)
	{
		StartCoroutine(playSlideInOutSounds(0.2f, 0));
		ResetPosesAndScales ( );
		iTween.MoveFrom ( gameObject,hashTab );
		float totalTime=0f;
		// The values are boxed int or float, so they are parsed back from their string form.
		if ( hashTab.ContainsKey("delay") ) {
			totalTime+=float.Parse(hashTab["delay"].ToString());
		}
		if ( hashTab.ContainsKey("time") ) {
			totalTime+=float.Parse(hashTab["time"].ToString());
		}
		
		UpdatePageStatus ( );

		if(TargetBoard.obj)
			TargetBoard.obj.HideHeader(needStoreBtn, needSetttingBtn );

		if(PopUpNavigator.obj)
		{
			PopUpNavigator.obj.HideSettingsBtn(needStoreBtn);
		}

		Showblackbg.Showimagenow();

		if(Poup2)
		{
			Poup2.SetActive(true);
			iTween.MoveFrom ( Poup2.gameObject, hashTabnew1 );
		}
		
		thisDelay = 0f;
		if ( btns == null || btns.Length <= 0 )
			return;
		
		for(int i = 0; i < btns.Length; i ++){			
			Buttonanim(btns[i].gameObject,totalTime+thisDelay);
			thisDelay += 0.1f;
		}
		LController.isEnabled = false;
	}
	
	public void Close ( bool shouldShowAll = true)
	{
		// StartCoroutine fails on an inactive object, so the closing sound is skipped when the
		// page is already hidden.
		if(this.gameObject.activeSelf) {
			StartCoroutine(playSlideInOutSounds(0.2f, 1));
		}

		thisDelay = 0f;
		
		// Unlike Open, this has no null check on btns, so btns must be at least an empty array.
		// Buttons close from last to first, 0.1s apart, and each shrink starts 0.1s after that
		// button's punch.
		for(int i = btns.Length - 1; i >= 0; i --){
			iTween.PunchScale(btns[i],iTween.Hash("x",0.15,"y",-0.1,"time",0.2,"delay",thisDelay,"islocal",true,"easetype",iTween.EaseType.easeInBack));
			iTween.ScaleTo ( btns[i], iTween.Hash ( "scale", Vector3.zero, "time", 0.2, "delay", thisDelay+0.1f, "easetype", iTween.EaseType.easeInBack ) );
			thisDelay += 0.1f;
		}
		
		iTween.MoveTo ( gameObject ,hashTab2);
		float totalTime=0f;
		if ( hashTab2.ContainsKey("delay") ) {
			totalTime+=float.Parse(hashTab2["delay"].ToString());
		}
		if ( hashTab2.ContainsKey("time") ) {
			totalTime+=float.Parse(hashTab2["time"].ToString());
		}
		
		// DisableIt is timed from hashTab2 alone: delay 0 plus time 0.3 gives 0.3s.
		this.Invoke("DisableIt",totalTime);
		
		if(Poup2)
		{
			iTween.MoveTo ( Poup2.gameObject,hashTabnew2);
		}
		
		// With false, the header and settings buttons stay hidden as Open left them.
		if ( shouldShowAll )
		{
			if(TargetBoard.obj)
				TargetBoard.obj.ShowHeader();
			
			if(PopUpNavigator.obj)
				PopUpNavigator.obj.ShowSettingsBtn();

		}

		Showblackbg.Closeimagenow();
		LController.isEnabled = true;
	}
	/// <summary>
	/// Subclasses override this to close the page and continue the flow; this base version only
	/// logs.
	/// </summary>
	public virtual void backClose () 
	{
		Debug.Log (" now go backClose.. ");
	}
}
