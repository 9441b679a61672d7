/*
 * Slides the booster panel when an arrow's collider is clicked: Right_Arrow moves it to local x
 * -17.4 and Left_Arrow to 5.7, each over 0.5 seconds.
 */
using UnityEngine;

public class BosterPannelMove : MonoBehaviour 
{
	public GameObject AllBoosterPannel;

	void Start () {
	
	}
	
	void OnMouseDown()
	{
		if (gameObject.name == "Right_Arrow")
		{
			iTween.MoveTo(AllBoosterPannel, iTween.Hash("x", -17.4,"time",0.5, "islocal", true));
		}
		if (gameObject.name == "Left_Arrow")
		{
			iTween.MoveTo(AllBoosterPannel, iTween.Hash("x", 5.7, "time",0.5,"islocal", true));
		}
	}
}
