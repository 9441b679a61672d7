/*
 * Shows the locked notice for one booster slot for 1.5 s and pauses the game while it is up. Obj
 * and isShowing are static so other code can reach the popup and read its state. Start hides every
 * slot panel and then the popup itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterLockPopup : MonoBehaviour
{
		public GameObject[] LockBooster;
		public TextMesh[]	BoosterName;
		public TextMesh[]	UnlockText;
		public static BoosterLockPopup Obj = null;
		public static bool isShowing=false;

		void Awake ()
		{
				Obj = this;
				isShowing=false;


		}

		// Use this for initialization
		void Start ()
		{
				ClearAllBooster ();
				this.gameObject.SetActive (false);
		}
		
		void ClearAllBooster ()
		{
				for (int i = 0; i < LockBooster.Length; i++) {
						LockBooster [i].SetActive (false);
				}
		}

		/// <summary>
		/// no indexes LockBooster, BoosterName and UnlockText alike, so the three arrays must line
		/// up; lno is the number added to the unlock text. The call does nothing while help is
		/// showing.
		/// </summary>
		public void ShowBoosterLockpopup (int no, string bsname, int lno)
		{
		if(!TargetBoard.IsHelpShowing){	

				this.gameObject.SetActive (true);
				ClearAllBooster ();
				LockBooster [no].SetActive (true);
				BoosterName [no].text = bsname;
				UnlockText [no].text = languageSetup.langObj.getNsetText ("unlock_a") + " " + lno;
				GameManager.gamePaused = true;
				isShowing=true;
				// The timed hide also unpauses the game and clears isShowing.
				Invoke ("HideBoosterLockpopup", 1.5f);
			} 
		}

		public void HideBoosterLockpopup ()
		{
				this.gameObject.SetActive (false);
				GameManager.gamePaused = false;
				isShowing=false;
		}

		public void checkBackButton ()
		{
			if(this.gameObject.activeSelf)
			{
				HideBoosterLockpopup();
			}
		}
}
