/*
 * Registers itself as the static obj in Start, and can move its GameObject and every child object
 * onto layer 10.
 */
using UnityEngine;

public class BoosterPannelCam : MonoBehaviour
{
		Transform[] children;

		public static BoosterPannelCam obj;

		void Start ()
		{
			obj=this;
		}




		void OnEnable ()
		{
		}

		void AfterHelp ()
		{
				gameObject.layer = 10;
				
				children = gameObject.transform.GetComponentsInChildren<Transform> ();
				foreach (Transform child in children) {
						child.gameObject.layer = 10;
				}
		}
}
