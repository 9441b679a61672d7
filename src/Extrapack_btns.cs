/*
 * Each booster button is named after a StoreManager booster constant. A click toggles that
 * booster's selection, or opens the purchase confirmation when none are owned. Static state is
 * shared by all buttons: selectedPowerIs names the booster picked last, and clickcount marks which
 * one is highlighted. clickcount uses the same slot order as ExtraPack.powerPacks, from 0 for
 * LOLYPOP to 7 for COLORCHANGER. ConformPurchasesBooster reads selectedPowerIs to decide which
 * slot a confirmed purchase fills, then saves the counts and clears the selection.
 */
using UnityEngine;

public class Extrapack_btns : MonoBehaviour
{
	public static string selectedPowerIs = "None";

	public static string powerOnpanel = "None";

	/// <summary>
	/// One flag per booster slot: 1 means that booster's button is highlighted, 0 means it is not.
	/// </summary>
	private static int[] clickcount;

	private void Start()
	{
		// Every button's Start replaces the shared array, so all flags begin at zero when the
		// scene loads.
		clickcount = new int[8];
		selectedPowerIs = "None";
	}

	private void addCakes()
	{
		Debug.Log("Add color cakes " + gameConfigs.AddColorCakes);
		// Added color cakes go to slot 1, capped at 5. The buy-status event is sent only when the
		// cap is reached, and the pending amount is always zeroed.
		if (gameConfigs.AddColorCakes != 0)
		{
			ExtraPack.powerPacks[1] += gameConfigs.AddColorCakes;
			if (ExtraPack.powerPacks[1] >= 5)
			{
				ExtraPack.powerPacks[1] = 5;
				ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.MAGICBALL);
			}
		}
		gameConfigs.AddColorCakes = 0;
	}

	public static void ClearPurchases()
	{
		selectedPowerIs = "None";
	}

	public static void clearSelections()
	{
		BoosterStrip.obj.HiLightDownToNorm();
		// Zeroing every flag makes the next click on any booster count as a first click.
		for (int i = 0; i < clickcount.Length; i++)
		{
			clickcount[i] = 0;
		}
	}

	private void commonCodeForPowerUps()
	{
		// HiLightDownToNorm runs here and again inside clearSelections; the text refresh picks up
		// any changed counts.
		BoosterStrip.obj.HiLightDownToNorm();
		ExtraPack.mee.updatePowerpackText();
		clearSelections();
	}

	public static void ConformPurchasesBooster(int _num)
	{
		// For the selected booster, the GET_ check decides the outcome. Success adds _num to its
		// slot and sends the buy-status event; failure opens the purchase page. The confirmation
		// is hidden either way. When selectedPowerIs is "None", no branch matches and only the
		// save and reset below run.
		if (selectedPowerIs == StoreManager.LOLYPOP)
		{
			if (StoreManager.GET_LOLYPOP())
			{
				ExtraPack.powerPacks[0] += _num;
				ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.LOLYPOP);
			}
			else
			{
				PopUpNavigator.obj.ShowPurchasePage();
			}
			BoosterStrip.obj.HidePurchaseConform();
		}
		if (selectedPowerIs == StoreManager.MAGICBALL)
		{
			if (StoreManager.GET_MAGICALBALL())
			{
				ExtraPack.powerPacks[1] += _num;
				ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.MAGICBALL);
			}
			else
			{
				PopUpNavigator.obj.ShowPurchasePage();
			}
			BoosterStrip.obj.HidePurchaseConform();
		}
		if (selectedPowerIs == StoreManager.ROCKET_H)
		{
			if (StoreManager.GETROWCLEAR_BOOSTER())
			{
				ExtraPack.powerPacks[2] += _num;
				ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.ROCKET_H);
			}
			else
			{
				PopUpNavigator.obj.ShowPurchasePage();
			}
			BoosterStrip.obj.HidePurchaseConform();
		}
		if (selectedPowerIs == StoreManager.ROCKET_V)
		{
			if (StoreManager.GETCOLUMNCLEAR_BOOSTER())
			{
				ExtraPack.powerPacks[3] += _num;
				ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.ROCKET_V);
			}
			else
			{
				PopUpNavigator.obj.ShowPurchasePage();
			}
			BoosterStrip.obj.HidePurchaseConform();
		}
		if (selectedPowerIs == StoreManager.CHOCO_PLUS_PWR)
		{
			if (StoreManager.GET_CHOCOPLUSPOWER())
			{
				ExtraPack.powerPacks[4] += _num;
				ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.CHOCO_PLUS_PWR);
			}
			else
			{
				PopUpNavigator.obj.ShowPurchasePage();
			}
			BoosterStrip.obj.HidePurchaseConform();
		}
		if (selectedPowerIs == StoreManager.FREESWITCH)
		{
			if (StoreManager.GET_FREESWITCH())
			{
				ExtraPack.powerPacks[5] += _num;
				ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.FREESWITCH);
			}
			else
			{
				PopUpNavigator.obj.ShowPurchasePage();
			}
			BoosterStrip.obj.HidePurchaseConform();
		}
		if (selectedPowerIs == StoreManager.CHOCOGRID)
		{
			if (StoreManager.GET_CHOCOGRID())
			{
				ExtraPack.powerPacks[6] += _num;
				ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.CHOCOGRID);
			}
			else
			{
				PopUpNavigator.obj.ShowPurchasePage();
			}
			BoosterStrip.obj.HidePurchaseConform();
		}
		if (selectedPowerIs == StoreManager.COLORCHANGER)
		{
			if (StoreManager.GET_COLORCHANGER())
			{
				ExtraPack.powerPacks[7] += _num;
				ListenerClass.sendEventTypeOf(M3MEvents.POWERUP_BUY_STATUS, StoreManager.COLORCHANGER);
			}
			else
			{
				PopUpNavigator.obj.ShowPurchasePage();
			}
			BoosterStrip.obj.HidePurchaseConform();
		}
		// The counts are saved on every call, even when nothing changed. Resetting the selection
		// makes the next confirm do nothing until another booster is picked.
		StoreManager.saveBoosterArray(ExtraPack.powerPacks);
		ClearPurchases();
	}

	private void OnMouseUpAsButton()
	{
		// Clicks are ignored once the game is over.
		if (!WinningConditions.obj.isGameOver)
		{
			// The name stays selected even when no branch below changes it, so a purchase
			// confirmation opened here knows which booster to credit.
			selectedPowerIs = name;
			if (selectedPowerIs == StoreManager.LOLYPOP)
			{
				if (BoosterStrip.LolyPopEnabled)
				{
					if (ExtraPack.powerPacks[0] > 0)
					{
						// Example: with 3 lollipops, the first tap finds flag 0, clears other
						// highlights, sets flag 1 and highlights the icon. The second tap finds
						// flag 1, so it clears the highlight and deselects.
						if (clickcount[0] <= 0)
						{
							clearSelections();
							clickcount[0] = 1;
							BoosterStrip.obj.HiLightIcon(selectedPowerIs);
						}
						else
						{
							clearSelections();
							selectedPowerIs = "None";
						}
					}
					else
					{
						// With none owned, the confirmation opens with a per-booster argument: 1
						// here, then 2, 8, 8, 3, 4, 5 and 8 for the other boosters.
						// commonCodeForPowerUps then resets highlights while selectedPowerIs still
						// names this booster.
						BoosterStrip.obj.ShowPurchaseConform(1);
						commonCodeForPowerUps();
					}
				}
				else
				{
					// A locked booster shows the lock popup instead. ROCKET_H, ROCKET_V and
					// COLORCHANGER have no lock branch, so a click on one of them while locked
					// does nothing.
					BoosterLockPopup.Obj.ShowBoosterLockpopup(0, "Fruit Slash", 0);
				}
			}
			// These are separate ifs rather than else-ifs; once a deselect has set "None", none of
			// the later checks match.
			if (selectedPowerIs == StoreManager.MAGICBALL)
			{
				if (BoosterStrip.MagicStickEnabled)
				{
					if (ExtraPack.powerPacks[1] > 0)
					{
						if (clickcount[1] <= 0)
						{
							clearSelections();
							clickcount[1] = 1;
							BoosterStrip.obj.HiLightIcon(selectedPowerIs);
						}
						else
						{
							selectedPowerIs = "None";
							clearSelections();
						}
					}
					else
					{
						BoosterStrip.obj.ShowPurchaseConform(2);
						commonCodeForPowerUps();
					}
				}
				else
				{
					BoosterLockPopup.Obj.ShowBoosterLockpopup(3, "Fruit Blast", 9);
				}
			}
			if (selectedPowerIs == StoreManager.ROCKET_H && BoosterStrip.RocketHEnabled)
			{
				if (ExtraPack.powerPacks[2] > 0)
				{
					if (clickcount[2] <= 0)
					{
						clearSelections();
						clickcount[2] = 1;
						BoosterStrip.obj.HiLightIcon(selectedPowerIs);
					}
					else
					{
						selectedPowerIs = "None";
						clearSelections();
					}
				}
				else
				{
					BoosterStrip.obj.ShowPurchaseConform(8);
					commonCodeForPowerUps();
				}
			}
			if (selectedPowerIs == StoreManager.ROCKET_V && BoosterStrip.RocketVEnabled)
			{
				if (ExtraPack.powerPacks[3] > 0)
				{
					if (clickcount[3] <= 0)
					{
						clearSelections();
						clickcount[3] = 1;
						BoosterStrip.obj.HiLightIcon(selectedPowerIs);
					}
					else
					{
						selectedPowerIs = "None";
						clearSelections();
					}
				}
				else
				{
					BoosterStrip.obj.ShowPurchaseConform(8);
					commonCodeForPowerUps();
				}
			}
			if (selectedPowerIs == StoreManager.CHOCO_PLUS_PWR)
			{
				if (BoosterStrip.ChacoPlusEnabled)
				{
					if (ExtraPack.powerPacks[4] > 0)
					{
						if (clickcount[4] <= 0)
						{
							clearSelections();
							clickcount[4] = 1;
							BoosterStrip.obj.HiLightIcon(selectedPowerIs);
						}
						else
						{
							selectedPowerIs = "None";
							clearSelections();
						}
					}
					else
					{
						BoosterStrip.obj.ShowPurchaseConform(3);
						commonCodeForPowerUps();
					}
				}
				else
				{
					BoosterLockPopup.Obj.ShowBoosterLockpopup(1, "Fruit Cross", 5);
				}
			}
			if (selectedPowerIs == StoreManager.FREESWITCH)
			{
				if (BoosterStrip.FreeSwitchEnabled)
				{
					if (ExtraPack.powerPacks[5] > 0)
					{
						if (clickcount[5] <= 0)
						{
							clearSelections();
							clickcount[5] = 1;
							BoosterStrip.obj.HiLightIcon(selectedPowerIs);
						}
						else
						{
							selectedPowerIs = "None";
							clearSelections();
							// Deselecting free switch also turns off ExtraPack.Switchfreely.
							ExtraPack.Switchfreely = false;
							Debug.Log("Free Switch Deactivated..");
						}
					}
					else
					{
						BoosterStrip.obj.ShowPurchaseConform(4);
						commonCodeForPowerUps();
					}
				}
				else
				{
					BoosterLockPopup.Obj.ShowBoosterLockpopup(4, "Free Move", 0);
				}
			}
			if (selectedPowerIs == StoreManager.CHOCOGRID)
			{
				if (BoosterStrip.ChacoGridEnabled)
				{
					if (ExtraPack.powerPacks[6] > 0)
					{
						if (clickcount[6] <= 0)
						{
							clearSelections();
							clickcount[6] = 1;
							BoosterStrip.obj.HiLightIcon(selectedPowerIs);
						}
						else
						{
							selectedPowerIs = "None";
							clearSelections();
						}
					}
					else
					{
						BoosterStrip.obj.ShowPurchaseConform(5);
						commonCodeForPowerUps();
					}
				}
				else
				{
					BoosterLockPopup.Obj.ShowBoosterLockpopup(2, "Juice Splash", 7);
				}
			}
			// The last booster uses an early return: any other name, or a locked color changer,
			// ends the method here.
			if (selectedPowerIs != StoreManager.COLORCHANGER || !BoosterStrip.ColorChangerEnabled)
			{
				return;
			}
			if (ExtraPack.powerPacks[7] > 0)
			{
				if (clickcount[7] <= 0)
				{
					clearSelections();
					clickcount[7] = 1;
					BoosterStrip.obj.HiLightIcon(selectedPowerIs);
				}
				else
				{
					selectedPowerIs = "None";
					clearSelections();
				}
			}
			else
			{
				BoosterStrip.obj.ShowPurchaseConform(8);
				commonCodeForPowerUps();
			}
		}
	}
}
