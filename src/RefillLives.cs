/*
 * Buys a refill of lives with coins when this object is clicked, but only while the stored life
 * count is below 5. After a 0.2 s delay, AfterClick takes 75 coins for type2 or 375 coins for
 * type1. Both add 5 lives through CountTimer and show an alert 0.5 s later. The 375-coin path also
 * stores an unlimited-lives value and the purchase time. If payment fails, the lives popup is
 * closed and the store page opens 0.5 s later.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;


public class RefillLives : MonoBehaviour
{
    private int totalgoldcoins;
    private int neededgoldcoins;

    public enum RefillType
    {
		type1,
		type2
	}
    public RefillType thisType;
	// Use this for initialization
	void Start()
	{
	}

	void AfterClick()
	{

        // Stored lives of 5 or more skip every coin check and only show the full-lives alert.
        if (PlayerPrefs.GetInt("GameLifes") < 5)
        {
			
			if (thisType == RefillType.type2)
            {
                // A true result is treated as a completed 75-coin payment; false sends the player
                // to the buy-coins path instead.
                if (StoreManager.CHECK_COINS_AND_DEDUCT(75))
                {

                    CountTimer.Instance.AddLives(5);
                    BackNavController.BackNavigationCheck();
                    Invoke("ShowAlert", 0.5f);
                    LController.isEnabled = true;
                }
                else
                {
                    // Any Closeit in the scene is flagged before it closes the lives popup; the
                    // store still opens if none is found.
                    Closeit c = (Closeit)FindObjectOfType(typeof(Closeit));
                    if (c)
                    {
                        c.ShowingBuyCoins = true;
                        c.CloseLifesPop();
                    }
                    Invoke("ShowBuyCoins", 0.5f);
                }
					
            }
            else
            {
                if (StoreManager.CHECK_COINS_AND_DEDUCT(375))
                {
                    // Saves 6 under the unlimited-lives key and the current local time as
                    // culture-formatted text under the purchase key.
                    PlayerPrefs.SetInt(StoreManager.timeForUnlimitedLives, 6);
                    PlayerPrefs.SetString(StoreManager.PURCHASE_UNLIMITEDLIVES, DateTime.Now.ToString());
                    CountTimer.Instance.AddLives(5);
                    BackNavController.BackNavigationCheck();
                    Invoke("ShowAlert", 0.5f);
                    LController.isEnabled = true;
                }
                else
                {
                    Closeit c = (Closeit)FindObjectOfType(typeof(Closeit));
                    if (c)
                    {
                        c.ShowingBuyCoins = true;
                        c.CloseLifesPop();
                    }
                    Invoke("ShowBuyCoins", 0.5f);
                }
            }
        }
        else
        {
            Ingamealert.Showalertpage("Lifes Aleady full", string.Empty);
        }
    }


    void OnMouseDown()
    {

    }

    void OnMouseUp()
    {
        // AfterClick runs 0.2 s after the release rather than inside the mouse event.
        Invoke("AfterClick", 0.2f);
    }
   
	private void ShowBuyCoins()
	{
        TargetBoard.obj.ShowStorepage();
    }

    private void ShowAlert()
    {
        Ingamealert.Showalertpage("Lives Added", string.Empty);
    }

    private void Showpageagain()
    {
        GetMoreLifeAnim.obj.ShowLifePage();
    }
	void Update()
	{

	}
}
