/*
 * Drives a strip of eight booster icons. Each icon has an enable/disable pair that switches a
 * greyed background, shows or hides its counter text renderer, sets a matching public static flag
 * and fades the icon with iTween to 0.3 or full alpha. Awake stores the instance in the static obj
 * and disables all eight icons. It then re-enables five of them by the highest unlocked level read
 * from PlayerPrefs, or by challenge mode, and hides the highlights, the lollipop animation and the
 * purchase box. ShowPurchaseConform pauses the game, passes a booster number on to Buyboardpage
 * and opens the purchase box; HidePurchaseConform unpauses the game and closes the box.
 */
using UnityEngine;

public class BoosterStrip : MonoBehaviour
{
	public GameObject icon1_bg_disabled;
	public GameObject icon2_bg_disabled;
	public GameObject icon3_bg_disabled;
	public GameObject icon4_bg_disabled;
	public GameObject icon5_bg_disabled;
	public GameObject icon6_bg_disabled;
	public GameObject icon7_bg_disabled;
	public GameObject icon8_bg_disabled;

	public GameObject icon1_no_text;
	public GameObject icon2_no_text;
	public GameObject icon3_no_text;
	public GameObject icon4_no_text;
	public GameObject icon5_no_text;
	public GameObject icon6_no_text;
	public GameObject icon7_no_text;
	public GameObject icon8_no_text;

	public GameObject lolypop_icon;
	public GameObject magicstrip_icon;
	public GameObject rocket_h_icon;
	public GameObject rocket_v_icon;
	public GameObject chacoplus_icon;
	public GameObject freeswitch_icon;
	public GameObject chacogrid_icon;
	public GameObject colorchanger_icon;

	/// <summary>
	/// Each flag holds the state set by the last enable or disable call for its icon. They are
	/// static, so there is one value for the whole game, and Awake resets all eight to false before
	/// re-enabling some of them.
	/// </summary>
	public static bool LolyPopEnabled;
	public static bool MagicStickEnabled;
	public static bool RocketHEnabled;
	public static bool RocketVEnabled;
	public static bool ChacoPlusEnabled;
	public static bool FreeSwitchEnabled;
	public static bool ChacoGridEnabled;
	public static bool ColorChangerEnabled;

	public GameObject highlight_loly;
	public GameObject highlight_magicstick;
	public GameObject highlight_rocket_h;
	public GameObject highlight_rocket_v;
	public GameObject highlight_chacoplus;
	public GameObject hightlight_freeswitch;
	public GameObject highlight_chocogrid;
	public GameObject highlight_colorch;

	bool highlighted = false;

	public GameObject lolipopanim;
	public GameObject lolipopanimeffect;

	public GameObject buyConformBox;

	public GameObject disp_bx_loly;
	public GameObject disp_bx_magic;
	public GameObject disp_bx_chacoplus;
	public GameObject disp_bx_freeswitch;
	public GameObject disp_bx_grid;

	public TextMesh availablecoins;
	public TextMesh boostername;
	public TextMesh boostercost;
	public TextMesh Discription;

	public bool isLollyPopupAnim = false;

	/// <summary>
	/// Static flag that is set true when the purchase box opens and false in Awake and
	/// HidePurchaseConform.
	/// </summary>
	public static bool isShowing;

	/// <summary>
	/// Set in Awake to the most recently awakened strip; it stays null until one has awakened.
	/// </summary>
	public static BoosterStrip obj=null;
	
	public void ShowConformBooster(int no)
	{
		// Maps strip numbers to Checkpower indices as 1→0, 2→3, 3→1, 4→4 and 5→2, so
		// ShowConformBooster(2) calls Checkpower(3). Any other number does nothing, and nothing
		// happens while Buyboardpage.obj is null.
		if(no==1  && Buyboardpage.obj){ Buyboardpage.obj.Checkpower(0);}
		if(no==2  && Buyboardpage.obj){ Buyboardpage.obj.Checkpower(3);}
		if(no==3  && Buyboardpage.obj){ Buyboardpage.obj.Checkpower(1);}
		if(no==4  && Buyboardpage.obj){ Buyboardpage.obj.Checkpower(4);}
		if(no==5  && Buyboardpage.obj){ Buyboardpage.obj.Checkpower(2);}
	}
	public  void HideConformBoosters()
	{
		// All five display boxes must be assigned in the inspector, or SetActive throws a
		// NullReferenceException.
		disp_bx_loly.SetActive(false);
		disp_bx_magic.SetActive(false);
		disp_bx_chacoplus.SetActive(false);
		disp_bx_freeswitch.SetActive(false);
		disp_bx_grid.SetActive(false);
	}
	//---------------------------End Show & Hide Of Conform Purchace


	public void disableLolypop()
	{
		// Disabling shows the grey background and turns off only the counter's renderer, so its
		// GameObject stays active. It then clears the flag and starts an animated fade to alpha
		// 0.3 rather than an instant change.
		icon1_bg_disabled.SetActive(true);
		icon1_no_text.GetComponent<Renderer>().enabled = false;
		LolyPopEnabled = false;
		iTween.FadeTo(lolypop_icon,iTween.Hash("alpha",0.3));
	}
	
	public void enableLolypop()
	{
		// Enabling reverses each disable step and fades back to full alpha. The seven pairs below
		// repeat this pattern for icons 2 to 8.
		icon1_bg_disabled.SetActive(false);
		icon1_no_text.GetComponent<Renderer>().enabled = true;
		LolyPopEnabled = true;
		iTween.FadeTo(lolypop_icon,iTween.Hash("alpha",1));
	}
	
	public void disableMagicStick()
	{
		icon2_bg_disabled.SetActive(true);
		icon2_no_text.GetComponent<Renderer>().enabled = false;
		MagicStickEnabled = false;
		iTween.FadeTo(magicstrip_icon,iTween.Hash("alpha",0.3));
	}
	
	public void enableMagicStick()
	{
		icon2_bg_disabled.SetActive(false);
		icon2_no_text.GetComponent<Renderer>().enabled = true;
		MagicStickEnabled = true;
		iTween.FadeTo(magicstrip_icon,iTween.Hash("alpha",1));
	}
	
	public void disableRocketH()
	{
		icon3_bg_disabled.SetActive(true);
		icon3_no_text.GetComponent<Renderer>().enabled = false;
		RocketHEnabled = false;
		iTween.FadeTo(rocket_h_icon,iTween.Hash("alpha",0.3));
	}
	
	public void enableRocketH()
	{
		icon3_bg_disabled.SetActive(false);
		icon3_no_text.GetComponent<Renderer>().enabled = true;
		RocketHEnabled = true;
		iTween.FadeTo(rocket_h_icon,iTween.Hash("alpha",1));
	}
	
	public void disableRocketV()
	{
		icon4_bg_disabled.SetActive(true);
		icon4_no_text.GetComponent<Renderer>().enabled = false;
		RocketVEnabled = false;
		iTween.FadeTo(rocket_v_icon,iTween.Hash("alpha",0.3));
	}
	
	public void enableRocketV()
	{
		icon4_bg_disabled.SetActive(false);
		icon4_no_text.GetComponent<Renderer>().enabled = true;
		RocketVEnabled = true;
		iTween.FadeTo(rocket_v_icon,iTween.Hash("alpha",1));
	}
	
	public void disableChacoPlus()
	{
		icon5_bg_disabled.SetActive(true);
		icon5_no_text.GetComponent<Renderer>().enabled = false;
		ChacoPlusEnabled = false;
		iTween.FadeTo(chacoplus_icon,iTween.Hash("alpha",0.3));
	}
	
	public void enableChacoPlus()
	{
		icon5_bg_disabled.SetActive(false);
		icon5_no_text.GetComponent<Renderer>().enabled = true;
		ChacoPlusEnabled = true;
		iTween.FadeTo(chacoplus_icon,iTween.Hash("alpha",1));
	}
	
	public void disableFreeSwitch()
	{
		icon6_bg_disabled.SetActive(true);
		icon6_no_text.GetComponent<Renderer>().enabled = false;
		FreeSwitchEnabled = false;
		iTween.FadeTo(freeswitch_icon,iTween.Hash("alpha",0.3));
	}
	
	public void enableFreeSwitch()
	{
		icon6_bg_disabled.SetActive(false);
		icon6_no_text.GetComponent<Renderer>().enabled = true;
		FreeSwitchEnabled = true;
		iTween.FadeTo(freeswitch_icon,iTween.Hash("alpha",1));
	}
	
	public void disableChacoGrid()
	{
		icon7_bg_disabled.SetActive(true);
		icon7_no_text.GetComponent<Renderer>().enabled = false;
		ChacoGridEnabled = false;
		iTween.FadeTo(chacogrid_icon,iTween.Hash("alpha",0.3));
	}
	
	public void enableChacoGrid()
	{
		icon7_bg_disabled.SetActive(false);
		icon7_no_text.GetComponent<Renderer>().enabled = true;
		ChacoGridEnabled = true;
		iTween.FadeTo(chacogrid_icon,iTween.Hash("alpha",1));
	}
	
	public void disableColorChanger()
	{
		icon8_bg_disabled.SetActive(true);
		icon8_no_text.GetComponent<Renderer>().enabled = false;
		ColorChangerEnabled = false;
		iTween.FadeTo(colorchanger_icon,iTween.Hash("alpha",0.3));
	}
	
	public void enableColorChanger()
	{
		icon8_bg_disabled.SetActive(false);
		icon8_no_text.GetComponent<Renderer>().enabled = true;
		ColorChangerEnabled = true;
		iTween.FadeTo(colorchanger_icon,iTween.Hash("alpha",1));
	}

	//--------------------------------------------Start Hi light of Buyed Booster 
	public void HiLightDownToNorm()
	{
		// Clears all eight highlights. HiLightIcon only turns one on and never clears the others,
		// so call this first to leave a single icon highlighted.
		highlight_loly.SetActive(false);
		highlight_magicstick.SetActive(false);
		highlight_rocket_h.SetActive(false);
		highlight_rocket_v.SetActive(false);
		highlight_chacoplus.SetActive(false);
		highlight_colorch.SetActive(false);
		hightlight_freeswitch.SetActive(false);
		highlight_chocogrid.SetActive(false);
	}
	
	public void HiLightIcon(string pwr)
	{
		// Exact, case-sensitive string match on each key; an unknown key or null highlights
		// nothing. Each check is independent, so the order of the checks does not matter.
		if (pwr == "loly_pwr"){
            print("srirrrrrrr");
			highlight_loly.SetActive(true);
		}
		
		if (pwr == "magic_pwr"){
			// Only logs the value returned by StoreManager.GET_BOOSTER1_SAVED(); it has no effect
			// on the highlight.
			print("NEED TO SHOW STORE.. " + StoreManager.GET_BOOSTER1_SAVED());
			highlight_magicstick.SetActive(true);
		}
		
		if (pwr == "rocketH_pwr"){
			highlight_rocket_h.SetActive(true);
		}
		
		if (pwr == "rocketV_pwr"){
			highlight_rocket_v.SetActive(true);
		}
		
		if (pwr == "chocoplus_pwr"){
			highlight_chacoplus.SetActive(true);
		}
		
		if (pwr == "freeSwitch_pwr"){
			hightlight_freeswitch.SetActive(true);
		}
		
		if (pwr == "chocogrid_pwr"){
			highlight_chocogrid.SetActive(true);
		}
		
		if (pwr == "colorchanger_pwr"){
			highlight_colorch.SetActive(true);
		}

	}
	//--------------------------------------------End Hi light of Buyed Booster 


	//---------------start Main Functions
	void Awake()
	{
		// The static obj is set before anything else, so other scripts can find the strip as soon
		// as this Awake has run.
		obj = this;
		isShowing=false;
		
		//-----------Start  disabling all boosters
		disableLolypop();
		// All icons start disabled, so any booster not re-enabled below stays greyed. The two
		// rockets and the color changer have no re-enable step in this method.
		disableMagicStick();
		disableChacoPlus();
		disableFreeSwitch();
		disableChacoGrid();
		disableColorChanger();
		disableRocketH();
		disableRocketV();
		//-----------End   disabling all boosters

		int maxlevel = PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr);

		// Thresholds on the stored level count are >0 for lollipop and free switch, >5 for chaco
		// plus, >7 for grid and >9 for magic stick. For example, maxlevel 8 enables all of these
		// except magic stick. A missing key makes GetInt return 0, which unlocks nothing, and the
		// unlock keys are only ever set to 1 here, never cleared.
		if(maxlevel >0 ){
			PlayerPrefs.SetInt("IsLolipopUnlocked", 1);
			enableLolypop();
		}

		if(maxlevel >9){
			PlayerPrefs.SetInt("IsMagicUnlocked", 1);
			enableMagicStick();
		}

		if(maxlevel >5){
			PlayerPrefs.SetInt("IsChacoplusUnlocked", 1);
			enableChacoPlus();
		}

		if(maxlevel >7){
			PlayerPrefs.SetInt("IsGridUnlocked", 1);
			enableChacoGrid();
		}

		if(maxlevel >0){
			PlayerPrefs.SetInt("IsSwapUnlocked", 1);
			enableFreeSwitch();
		}


		// Challenge mode turns on the same five boosters whatever the level, without writing any
		// unlock keys.
		if(LController.ChallengeMode){
			enableLolypop();
			enableMagicStick();
			enableChacoPlus();
			enableChacoGrid();
			enableFreeSwitch();
		}
		
		lolipopanim.SetActive(false);
		HiLightDownToNorm();
		
		// These hides run after the enables, so the strip opens with no highlight and no purchase
		// box showing.
		buyConformBox.SetActive(false);
		HideConformBoosters();

		lolipopanimeffect.SetActive(false);
	}

	public void ShowPurchaseConform(int no)
	{
		// The game is paused before the box opens; the booster number goes through the mapping in
		// ShowConformBooster.
		GameManager.gamePaused = true;

		ShowConformBooster(no);
		no= Buyboardpage.Previousindex;
		buyConformBox.SetActive(true);
		isShowing=true;
	}

	public void HidePurchaseConform()
	{
		GameManager.gamePaused = false;
		// If the box has no Buyboardpage, nothing closes it here, but the game still unpauses and
		// isShowing is still cleared.
		if(buyConformBox.GetComponent<Buyboardpage>())
		{
			buyConformBox.GetComponent<Buyboardpage>().Close(true);
		}
		
		isShowing=false;
	}

	void Start () {
		// Start runs after Awake and resets the lollipop popup flag once the strip is built.
		isLollyPopupAnim = false;	
	}

	public void checkBackButton()
	{
		// The back button acts exactly like hiding the purchase box.
		HidePurchaseConform();
	}
}
