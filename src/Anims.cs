/*
 * Slides this object from its local origin along x, or along y when IsVertical, by Speed units per
 * physics step, until TimetoTravel seconds have passed since it was enabled.
 */
using UnityEngine;

public class Anims : MonoBehaviour {

	[Range(-20f,20f)]
	public float Speed;
	[Range(1f,10f)]
	public float TimetoTravel;
	float startTime;
	float customRate;
	public bool IsVertical;
	// Use this for initialization
	void OnEnable () 
	{
		startTime = Time.time;
		transform.localPosition = Vector3.zero;
	}
	
	// Update is called once per frame
	void FixedUpdate () {


		if(Time.time - startTime >=TimetoTravel)
		{
			return;
		}

		Vector3	from = transform.localPosition;
		Vector3 to = transform.localPosition;
		
		if(!IsVertical )
		{
			to.x += Speed;
		}
		else 
		{
			to.y += Speed;
		}
		// Vector3.Lerp clamps t to at most 1, and TimetoTravel is at least 1, so this sets the
		// position to 'to'.
		transform.localPosition = Vector3.Lerp(from,to,TimetoTravel);
	}

	void DestroyTheParent()
	{
		if( transform.parent.gameObject)
		{
			Destroy(transform.parent.gameObject);
		}

	}
}
