/*
 * Half a second after showHammerEffect, plays sound clip 5 and spawns a four-second copy of the
 * booster strip's lolipop effect at that strip's position, then hides this object's parent 0.2 s
 * later.
 */
using UnityEngine;

public class AnimFalse : MonoBehaviour {
	public GameObject GamePlayCam;
	// Use this for initialization
	void Start () {



	}

	void Awake()
	{

	}




	public void showHammerEffect()
	{
			Invoke ("CheckLastFrame", 0.5f);
	}

	void CheckLastFrame  ()
	{


	            RPlayer.obj.PlaySource5Clip(5, 1000);
		        GameObject effect = Instantiate(BoosterStrip.obj.lolipopanimeffect) as GameObject;
				effect.SetActive(true);
				Destroy (effect,4f);
				effect.transform.position=BoosterStrip.obj.lolipopanim.transform.position;
				Invoke ("activessfalse",0.2f);



	}

	void activessfalse()
	{
		this.transform.parent.gameObject.SetActive (false);
	}
}
