/*
 * A panel for buying one of three boosters with coins, or for toggling one the player already
 * owns. DisplayBooster stores the chosen name in the static selectedButton. It then either toggles
 * selection through SelectedBoosterAnim or opens this panel with the price and title.
 * PurchaseBooster reads selectedButton, takes the coins and grants three uses, or sends the player
 * to the store. HidePanel closes the panel and schedules its follow-ups with Invoke. OnEnable
 * plays the opening animation each time the panel is activated.
 */
using UnityEngine;

public class BoosterPanel : PageAnimationBase
{
		/// <summary>
		/// The slots map across: ColorBomb is stored as booster1, HR_Power as booster3 and VR_Power
		/// as booster2.
		/// </summary>
		public const int COLOR_BOMB = 200;
		public const int HORIZONTAL = 150;
		public const int VERTICAL = 150;

		public GameObject bg;
		public GameObject closebtn;
		public GameObject boostername_title;
		public GameObject booster1;
		public GameObject booster2;
		public GameObject booster3;
		public static	BoosterPanel	obj;
		public GameObject TotalCoins;
		public TextMesh PriceText;
		public static string selectedButton = string.Empty	;

		public static	bool	isShowing=false;
		/// <summary>
		/// Plays a click, dims the board with the black image and turns off LController input
		/// before activating. HideSelectBooster undoes the dimming and the input lock.
		/// </summary>
		public void ShowPanel ()
		{
			RPlayer.obj.PlayClip(0, 1000);
				TargetBoard.obj.ShowBlackImage ();
				LController.isEnabled = false;
				this.gameObject.SetActive (true);
		}

		/// <summary>
		/// After a purchase, any pending notice or done page is cancelled, so repeated buys don't
		/// stack, and then both are rescheduled at 0.5 s and 2.5 s. Without a purchase, showpopup
		/// runs at 0.5 s unless the store is being opened.
		/// </summary>
		public void HidePanel (bool isPurchased, bool isOpenedBuyCoins)
		{
				Close (true);
				if (isPurchased) {
			CancelInvoke("Shownotification");
			CancelInvoke("PurchaseDonePage");
			Invoke("Shownotification",0.5f);
			Invoke("PurchaseDonePage",2.5f);
			Debug.Log("Notification");
		} else if (!isOpenedBuyCoins) {
			Invoke("showpopup",0.5f);
		}
	}


	/// <summary>
	/// Hands this panel's name to BackNavController.Trimstring and shows the level target board
	/// again.
	/// </summary>
	void PurchaseDonePage()
		{	BackNavController.Trimstring("BoosterPanel");


			TargetBoard.obj.LS_TargetBoard.gameObject.SetActive(true);
	}


		void Shownotification()
		{
			Ingamealert.Showalertpage("Booster added",string.Empty);
		}



		/// <summary>
		/// Shows the current level's targets again and turns the scroll camera back on, which
		/// DisplayBooster turned off.
		/// </summary>
		void showpopup()
		{
			TargetBoard.obj.ShowElements (MironoLevelParserXML.currentLevel);
			if (SliderControlHorizontal.mee) {
				SliderControlHorizontal.mee.IsScrollCameraActive = true;
			}
		}
		void Showstore()
		{

		TargetBoard.obj.ShowStorepage();
		StorePageAnim.obj.ShowButtonAnim ();
		}

		/// <summary>
		/// A purchase needs enough coins and no saved uses of that booster. For example, with 250
		/// coins and no ColorBomb, 200 coins are taken, 50 are saved and the booster gets 3 uses.
		/// In every other case the panel closes and the store opens 1 s later.
		/// </summary>
		public void PurchaseBooster ()
		{
				print (selectedButton + ":= selectedButton");
				int coins_avail = StoreManager.SHOWCOINS ();
				if (selectedButton == "ColorBomb") {
						if (coins_avail >= COLOR_BOMB && StoreManager.GET_BOOSTER1_SAVED () <= 0) {
								coins_avail = coins_avail - COLOR_BOMB;
								StoreManager.SET_BOOSTER1 (3);
				StoreManager.SaveCoins(coins_avail);
								TargetBoard.obj.BS_PlusImg1.SetActive (false);
								TargetBoard.obj.Booster1_plustext.SetActive (true);
								// The plus image gives way to text showing the new saved count.
								TargetBoard.obj.Booster1_plustext.GetComponent<TextMesh> ().text = StoreManager.GET_BOOSTER1_SAVED ().ToString ();
								obj.HidePanel (true, false);
						} else {
				print ("NEED TO SHOW STORE.. " + StoreManager.GET_BOOSTER1_SAVED ());
				obj.HidePanel (false, true);
								TargetBoard.obj.HideTarget ();
				Invoke("Showstore",1f);
								
						}
				}
				if (selectedButton == "HR_Power") {
						if (coins_avail >= HORIZONTAL && StoreManager.GET_BOOSTER3_SAVED () <= 0) {
								coins_avail = coins_avail - HORIZONTAL;
								StoreManager.SET_BOOSTER3 (3);
				StoreManager.SaveCoins(coins_avail);
								// HR_Power fills UI slot 2 but reads its count from booster3.
								TargetBoard.obj.BS_PlusImg2.SetActive (false);
								TargetBoard.obj.Booster2_plustext.SetActive (true);
								TargetBoard.obj.Booster2_plustext.GetComponent<TextMesh> ().text = StoreManager.GET_BOOSTER3_SAVED ().ToString ();
								obj.HidePanel (true, false);
						} else {
								print ("NEED TO SHOW STORE..");
								obj.HidePanel (false, true);
								TargetBoard.obj.HideTarget ();
				Invoke("Showstore",1f);
						}
				}
				if (selectedButton == "VR_Power") {
						if (coins_avail >= VERTICAL && StoreManager.GET_BOOSTER2_SAVED () <= 0) {
								coins_avail = coins_avail - VERTICAL;
								StoreManager.SET_BOOSTER2 (3);
				StoreManager.SaveCoins(coins_avail);
								// VR_Power fills UI slot 3 but reads its count from booster2.
								TargetBoard.obj.BS_PlusImg3.SetActive (false);
								TargetBoard.obj.Booster3_plustext.SetActive (true);
								TargetBoard.obj.Booster3_plustext.GetComponent<TextMesh> ().text = StoreManager.GET_BOOSTER2_SAVED ().ToString ();
								obj.HidePanel (true, false);
						} else {
								print ("NEED TO SHOW STORE..");
								obj.HidePanel (false, true);
								TargetBoard.obj.HideTarget ();
				Invoke("Showstore",1f);
						}
				}
				// The coin label is refreshed from PlayerPrefs on every path, bought or not.
				if (TotalCoins) {
						TotalCoins.GetComponent<TextMesh> ().text = PlayerPrefs.GetInt (StoreManager.KEY_COINS).ToString ();
				}
		}

		public void HideSelectBooster ()
		{
				TargetBoard.obj.HideBlackImage ();
				LController.isEnabled = true;
		}

	
		/// <summary>
		/// If the booster is already saved, a tap toggles it on or off according to its
		/// isBoosterN_selected flag. If it is not, the target board moves away and the panel opens
		/// 0.5 s later with that booster's price and title. Scrolling stays off until showpopup
		/// turns it back on.
		/// </summary>
		public void DisplayBooster (string BoosterName)
		{
			isShowing=true;
				
				selectedButton = string.Empty;
				booster1.SetActive (false);
				booster2.SetActive (false);
				booster3.SetActive (false);
				selectedButton = BoosterName;

			
				
				if (BoosterName == "ColorBomb") {
						if (StoreManager.GET_BOOSTER1_SAVED () >= 1) {
							if(StoreManager.isBooster1_selected>=1)
							{ SelectedBoosterAnim.obj.DeslectColorBooster();}
							else
							{	SelectedBoosterAnim.obj.ShowColorBooster();}
							
						} else {
								TargetBoard.obj.MoveTarget ();
								// The delayed activation triggers OnEnable, which plays Open.
								Invoke ("ActivateIt", 0.5f);
								booster1.SetActive (true);
								PriceText.text = COLOR_BOMB.ToString ();
								booster2.SetActive (false);
								booster3.SetActive (false);
								boostername_title.GetComponent<TextMesh> ().text = languageSetup.langObj.getNsetText ("power_b");

				if (SliderControlHorizontal.mee) {
					SliderControlHorizontal.mee.IsScrollCameraActive = false;
				}

						}
				}

			if (BoosterName == "HR_Power") {
						if (StoreManager.GET_BOOSTER3_SAVED () >= 1) {
							if(StoreManager.isBooster3_selected>=1)
							{ SelectedBoosterAnim.obj.DeselectHorizontalPower();}
							else
							{	SelectedBoosterAnim.obj.ShowHorizontalPower();}
							
						} else {
								TargetBoard.obj.MoveTarget ();
								Invoke ("ActivateIt", 0.5f);
								booster1.SetActive (false);
								booster2.SetActive (true);
								PriceText.text = HORIZONTAL.ToString ();

				booster3.SetActive (false);
				boostername_title.GetComponent<TextMesh> ().text = languageSetup.langObj.getTxtFromXml ("power_f");
				if (SliderControlHorizontal.mee) {
					SliderControlHorizontal.mee.IsScrollCameraActive = false;
				}
						}

				}
				if (BoosterName == "VR_Power") {
						if (StoreManager.GET_BOOSTER2_SAVED () >= 1) {
							if(StoreManager.isBooster2_selected>=1)
							{ SelectedBoosterAnim.obj.DeselectVerticlePower();}
							else
							{	SelectedBoosterAnim.obj.ShowVerticlePower();}
							
						} else {
								TargetBoard.obj.MoveTarget ();
								Invoke ("ActivateIt", 0.5f);
								booster1.SetActive (false);
								booster2.SetActive (false);
								booster3.SetActive (true);
								PriceText.text = VERTICAL.ToString ();
								boostername_title.GetComponent<TextMesh> ().text = languageSetup.langObj.getTxtFromXml ("power_g");

				if (SliderControlHorizontal.mee) {
					SliderControlHorizontal.mee.IsScrollCameraActive = false;
				}
						}

				}
				if (TotalCoins) {
						TotalCoins.GetComponent<TextMesh> ().text = PlayerPrefs.GetInt (StoreManager.KEY_COINS).ToString ();
				}
		}

		void ActivateIt ()
		{
				this.gameObject.SetActive (true);
		}

		/// <summary>
		/// Clears all three selection flags, so no booster starts selected after Awake.
		/// </summary>
		public void ResetValues ()
		{
				StoreManager.isBooster1_selected = 0;
				StoreManager.isBooster2_selected = 0;
				StoreManager.isBooster3_selected = 0;
		}
		
		/// <summary>
		/// The panel deactivates itself at the end, so each later activation through ShowPanel or
		/// ActivateIt fires OnEnable and the opening animation.
		/// </summary>
		void Awake ()
		{
				if (TotalCoins) {
					TotalCoins.GetComponent<TextMesh> ().text = PlayerPrefs.GetInt (StoreManager.KEY_COINS).ToString ();
		}
		obj = this;
		ResetValues ();
		Initialzepage ();
		this.gameObject.SetActive (false);
		isShowing=false;
	}

	public void checkBackButton()
	{
		onMouseDownFun.obj.hideBoosterPanel ();
	}


	/// <summary>
	/// HidePanel with isOpenedBuyCoins true schedules no follow-up, so going back simply closes the
	/// panel.
	/// </summary>
	public override void backClose ()
	{
		Close(true);
		HidePanel(false, true);
	}
	/// <summary>
	/// Each activation plays the Open animation from PageAnimationBase.
	/// </summary>
	void OnEnable ()
	{
		Open (true,false);
	}
}
