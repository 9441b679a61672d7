/*
 * Plays a menu character in the "LevelSelection" scene. Each PlayAnim turns it to -180 yaw, plays
 * a sound chosen by AllAnimController.obj.rand when both AllAnimController.obj and RPlayer.obj
 * exist, and fires a random trigger from "Anim1" to "Anim6". ShowAnim runs the character in to
 * local x -6 and plays 0.85 s later. HideAnim plays a matching sound, then either another random
 * animation or, on every third call, a run off to local x -20 that deactivates the character and
 * asks for a new one 20 s later.
 */
using UnityEngine;

public class NewCharController : MonoBehaviour 
{

	public Animator animator;
	int Rnd;
	int hideCount;

	/// <summary>
	/// Set in Start, not Awake, so it is assigned only once Start has run.
	/// </summary>
	public static NewCharController obj;

	// Use this for initialization
	void Awake () 
	{
		if(animator == null)
			animator = GetComponent<Animator>();

		if(Application.loadedLevelName == "LevelSelection")
		{
			Invoke("PlayAnim",0f);
		}
	}

	void Start ()
	{
		obj = this;
	}

	void OnEnable()
	{
		if(Application.loadedLevelName == "LevelSelection")
		{
			// Plays now in place of the call Awake put off, so the entry plays once.
			CancelInvoke("PlayAnim");
			PlayAnim();

		}


	}
	
	void OnDisable()
	{
	}

	public void ShowAnim()
	{
		RPlayer.obj.PlaySource3Clip(13,1000," no char sound");
		animator.SetTrigger("Run");
		iTween.MoveTo(gameObject,iTween.Hash("x",-6,"time",1.5,"delay",0,"islocal",true));
		Invoke("PlayAnim",0.85f);
	}

	void PlayAnim ()
	{  
        gameObject.transform.eulerAngles = new Vector3(0, -180, 0);

		if(AllAnimController.obj && RPlayer.obj)
		{
			// Sound by rand: 0 plays clip 5, 1 plays 7, 2 plays 9, 3 plays 11. HideAnim uses the
			// clip one lower for the same rand, and any other rand plays nothing.
			if(AllAnimController.obj.rand == 0)
				RPlayer.obj.PlaySource3Clip(5,1000," no char sound");
			else if(AllAnimController.obj.rand == 1)
				RPlayer.obj.PlaySource3Clip(7,1000," no char sound");
			else if(AllAnimController.obj.rand == 2)
				RPlayer.obj.PlaySource3Clip(9,1000," no char sound");
			else if(AllAnimController.obj.rand == 3)
				RPlayer.obj.PlaySource3Clip(11,1000," no char sound");
		}

		// Integer Random.Range excludes 7, so Rnd is 1 to 6.
		Rnd = Random.Range(1,7);
		if(Rnd >= 7)
			Rnd = 6;
		animator.SetTrigger("Anim" + Rnd);
	}


	public void HideAnim()
	{
		// Counted before the null checks. Calls 1 and 2 play a random animation; call 3 runs the
		// character away and resets the count.
		hideCount ++;
		if(AllAnimController.obj && RPlayer.obj)
		{
			if(AllAnimController.obj.rand == 0)
				RPlayer.obj.PlaySource3Clip(4,1000," no char sound");
			else if(AllAnimController.obj.rand == 1)
				RPlayer.obj.PlaySource3Clip(6,1000," no char sound");
			else if(AllAnimController.obj.rand == 2)
				RPlayer.obj.PlaySource3Clip(8,1000," no char sound");
			else if(AllAnimController.obj.rand == 3)
				RPlayer.obj.PlaySource3Clip(10,1000," no char sound");
			
			if(hideCount > 2)
			{
				hideCount = 0;
                gameObject.transform.eulerAngles = new Vector3(0, -90, 0);
				animator.SetTrigger("Run");
				RPlayer.obj.PlaySource3Clip(14,1000," no char sound");
				// The onComplete option calls HideChar by name on this object when the run ends.
				iTween.MoveTo(gameObject,iTween.Hash("x",-20,"time",5,"delay",0,"islocal",true,
				                                     "onComplete","HideChar","onCompleteTarget",gameObject));
				Invoke("CreateNewChar",20f);
			}
			else
			{
				Rnd = Random.Range(1,7);
				if(Rnd >= 7)
					Rnd = 6;
				animator.SetTrigger("Anim" + Rnd);
			}
		}
	}

	void HideChar()
	{
		gameObject.SetActive(false);
	}

	void CreateNewChar()
	{
		AllAnimController.obj.CreateNewChar(-1);
	}



}
