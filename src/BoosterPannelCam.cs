using UnityEngine;

public class BoosterPannelCam : MonoBehaviour
{
		Transform[] tt;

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
				// Puts the object and all its children on layer 10.
				gameObject.layer = 10;
				
				tt = gameObject.transform.GetComponentsInChildren<Transform> ();
				foreach (Transform ff in tt) {
						ff.gameObject.layer = 10;
				}
		}
}
