/*
 * Cycles this object's sprite through type1SpirteList every 1.2 s and keeps the arrow sliding
 * toward x 0.9 on a loop.
 */
using UnityEngine;

public class type1Script : MonoBehaviour {
	public GameObject arrowImg;
	public Sprite[] type1SpirteList;
	int textureCount;
	// Use this for initialization
	void Start () {
		arrowMoveMent();
		textureCount = 1;
		Invoke("changeTexture",1.2f);
	}	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The index runs 1, 2, 3, 0 and then repeats, so the list needs at least four sprites.
	/// </summary>
	public void changeTexture(){
		transform.gameObject.GetComponent<SpriteRenderer>().sprite = type1SpirteList[textureCount];
		if(textureCount<3){
			textureCount+=1;	
		}else{
			textureCount =0;
		}
		Invoke("changeTexture",1.2f);
	}

	public void arrowMoveMent(){
		
		iTween.MoveTo (arrowImg, iTween.Hash ("x", 0.9f, "time", 0.6f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		
		
	}
	/// <summary>
	/// Puts the arrow back at x 1.08 before restarting its loop.
	/// </summary>
	public void arrowInitialPos(){
		arrowImg.transform.position = new Vector3 (1.08f, arrowImg.transform.position.y, arrowImg.transform.position.z);
		arrowMoveMent();
	}
}
