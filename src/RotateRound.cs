using UnityEngine;

public class RotateRound : MonoBehaviour {

	bool isEnable;
	// Use this for initialization
	void OnEnable () {

		isEnable = true;
	}
	
	void OnDisable()
	{
		isEnable = false;
	}

	// Update is called once per frame
	void Update () {
	
		if(isEnable)
		{
		        // Eight degrees per frame around z, so speed depends on frame rate.
		        transform.Rotate (new Vector3 (0, 0, 8));
		}

  }
}
