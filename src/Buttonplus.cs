/*
 * Adds Spinit.betIncrement to Spinit.betAmount on each click, but only while raisemoney is true
 * and spincount is not zero.
 */
using UnityEngine;

public class Buttonplus : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnMouseDown()
	{
		if (Spinit.raisemoney==true && Spinit.spincount!=0) {
			Spinit.betAmount+=Spinit.betIncrement;
		}
	

	
	
		}
}
