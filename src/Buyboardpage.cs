using UnityEngine;

/// <summary>
/// In-level booster purchase page (its object is named BuyBoardNew). It lists five boosters in
/// this order: lollipop, choco plus, grid, magic, free switch; Checkpower marks the one offered,
/// and Boosterbutton1..5 buy them.
/// </summary>
public class Buyboardpage : PageAnimationBase
{
	public static Buyboardpage obj;
	/// <summary>
	/// The booster number (as BoosterStrip.ShowPurchaseConform takes it) last offered, to offer it
	/// again when the store closes.
	/// </summary>
	public static int Previousindex;
	/// <summary>
	/// One highlight for each listed booster.
	/// </summary>
	public GameObject[] powerHighlights;

	static readonly int[] boosterNumbers = { 1, 3, 5, 2, 4 };

	static readonly string[] powerNames = { StoreManager.LOLYPOP, StoreManager.CHOCO_PLUS_PWR, StoreManager.CHOCOGRID, StoreManager.MAGICBALL, StoreManager.FREESWITCH };

	void Awake ()
	{
		obj = this;
		Initialzepage ();
	}

	/// <summary>
	/// BoosterStrip hides the page as the level loads, so it opens only if still shown a frame
	/// later.
	/// </summary>
	void OnEnable ()
	{
		Invoke ("OpenPage", 0f);
	}

	void OpenPage ()
	{
		if (gameObject.activeInHierarchy)
			Open (true, false);
	}

	public void Checkpower (int index)
	{
		Previousindex = boosterNumbers [index];
		for (int i = 0; i < powerHighlights.Length; i++)
			powerHighlights [i].SetActive (i == index);
	}

	/// <summary>
	/// Buys three of the listed booster with coins. Without enough coins the store opens, and this
	/// page stays on the navigation list so that closing the store offers the booster again.
	/// </summary>
	public void Purchasebooster (int index)
	{
		Extrapack_btns.selectedPowerIs = powerNames [index];
		Extrapack_btns.ConformPurchasesBooster (3);
		if (ExtraPack.mee)
			ExtraPack.mee.updatePowerpackText ();
		if (!PopUpNavigator.isShowingPurchasePage)
			BackNavController.Trimstring (name);
	}

	public override void backClose ()
	{
		Extrapack_btns.ClearPurchases ();
		BoosterStrip.obj.HidePurchaseConform ();
	}
}
