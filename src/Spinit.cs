/*
 * Runs a betting spin wheel. A click on the wheel charges betAmount from the coin total, counts
 * the spin in PlayerPrefs and starts the spin. Update drives spinState. Speed rises by 0.175 per
 * frame until it reaches 14, then falls by 0.0552 per frame until it hits zero. At that point
 * Calc.obj.getvalues supplies a multiplier, and the payout is added and saved through
 * StoreManager. Each frame Update also re-reads SpinCount, either to show Free or to clamp the bet
 * between 5 and 20.
 */
using UnityEngine;
using System;




/// <summary>
/// spinState is the wheel state: 0 speeding up, 1 slowing down, 2 idle and ready. A stored
/// SpinCount of 0 means the next spin is free.
/// </summary>
public class Spinit : MonoBehaviour
{
	/// <summary>
	/// Mirrors the saved SpinCount: initall and Update copy it from PlayerPrefs, and OnMouseDown
	/// raises it.
	/// </summary>
	public static int spincount;
	private float speed;
	private int spinAngle;
	private int totalmoney;
	private int spinState;
	public GameObject SpinWheel;
	public GameObject BetAmount;
	public GameObject TotalMoney;
	public GameObject GetNo;
	public GameObject GetCoins;
	public static Spinit mee;
	/// <summary>
	/// Cleared when a spin is paid for and set again by changebet 0.5 s after the wheel stops.
	/// </summary>
	static public bool raisemoney;
	private int anglemin;
	private int anglemax;
	private float multimoney;
	private int partnum;
	private int angll;
	private int maxparts=8;
	private int maxbetamt=20;
	private int minbetamt=5;
	static public int betAmount;
	static public int betIncrement;

	void Start ()
	{
		initall();
	}

	void initall()
	{
		raisemoney = true;
		totalmoney = StoreManager.SHOWCOINS();
		betAmount = 0;
		spinAngle = 0;
		betIncrement = 5;
		PlayerPrefs.GetInt ("SpinCount", spincount);
		speed = 0.005f+ UnityEngine.Random.Range (4f, 8f);
		SpinWheel.transform.rotation = Quaternion.identity;
		// A saved count of 0 or less, or a missing key while spincount is 0, labels the bet Free.
		if ((PlayerPrefs.GetInt ("SpinCount", spincount) <= 0))
		{
			BetAmount.GetComponent<TextMesh> ().text = "Free";
		} 
		else
		{
			spincount = PlayerPrefs.GetInt ("SpinCount", spincount);
			BetAmount.GetComponent<TextMesh> ().text = betAmount.ToString ();
		}

		TotalMoney.GetComponent<TextMesh> ().text = totalmoney.ToString ();
		GetNo.GetComponent<TextMesh> ().text = "?";
		spinState = 2;
	}

	void OnEnable()
	{
		initall();
	}

	void checkhours()
		{
			PlayerPrefs.SetInt ("SpinCount", 0);
		}

	void OnMouseDown ()
	{
		if (spincount == 0)
		{
			transform.parent.gameObject.SendMessage ("NewAcheivement");
		}

		if (spinState == 2)
		{
			// A bet of 0 always passes this check, so a free spin deducts nothing.
			if (totalmoney >= betAmount)
			{
				totalmoney -= betAmount;
				StoreManager.SaveCoins (totalmoney);
				raisemoney = false;
				spincount++;
				// Reads compare it only with 0 and 1, so capping at 10 keeps the saved value small.
				if (spincount >= 10)
				{
					spincount = 10;
				}
				PlayerPrefs.SetInt ("SpinCount", spincount);
				BetAmount.GetComponent<TextMesh> ().text = betAmount.ToString ();
				// The start speed is 5 to 9, so at 0.175 per frame it reaches 14 in about 29 to 52
				// frames.
				speed = 1f + UnityEngine.Random.Range (4f, 8f);
				spinState = 0;
			} else
			{
				print ("no moneyy  go to store pageee");
			}
		}
		TotalMoney.GetComponent<TextMesh> ().text = totalmoney.ToString ();
		GetNo.GetComponent<TextMesh> ().text = "?";
		GetCoins.GetComponent<TextMesh> ().text = " ??";
	}

	int getangle(int part)
	{



		// Integer steps of 360/8 = 45 degrees, so part 3 gives 135.
		angll = 360 / maxparts * part;
		return angll;
	}

	/// <summary>
	/// The far edge of the same 45-degree sector, so part 3 gives 180.
	/// </summary>
	int getangle2(int part)
	{
		angll = 360 / maxparts * (part + 1);
		return angll;
	}

	void changebet()
	{
		raisemoney = true;
	}


	// Update is called once per frame
	void Update ()
	{

		if ((PlayerPrefs.GetInt ("SpinCount", spincount) <= 0))
		{
			spincount = 0;
			BetAmount.GetComponent<TextMesh> ().text = "Free";
		} 
		else
		{
			spincount = PlayerPrefs.GetInt ("SpinCount", spincount);
			if (betAmount <= 0 && spincount == 0)
			{
				betAmount = 0;
				BetAmount.GetComponent<TextMesh> ().text = "Free";
			} else
			{
				if (betAmount >= maxbetamt)
				{
					betAmount = maxbetamt;
				}
				// Once any spin has been counted, bets are held between 5 and 20; for example, a
				// bet of 25 shows as 20.
				if (betAmount <= minbetamt && spincount > 0)
				{
					betAmount = minbetamt;
				}
				TotalMoney.GetComponent<TextMesh> ().text = totalmoney.ToString ();
				BetAmount.GetComponent<TextMesh> ().text = betAmount.ToString ();
			}
		}
		if (spinState == 0)
		{
			SpinWheel.transform.Rotate (0, 0, -speed);
			speed += 0.175f;
			if (speed >= 14)
			{
				spinState = 1;
			}
		}
		if (spinState == 1)
		{
			SpinWheel.transform.Rotate (0, 0, -speed);
			speed -= 0.0552f;
		}
		// spinState != 2 makes the payout happen only once per spin.
		if (speed <= 0 && spinState != 2)
		{
			print ("kkkkkkkkkkkkkkk");
			speed = 0;
			spinState = 2;
			// With a count of 1 or less, a nonzero bet is reset to 5 before the payout is
			// computed.
			if (spincount <= 1 && betAmount != 0)
			{
				betAmount = minbetamt;
			}
			multimoney = Calc.obj.getvalues ();
			// The cast truncates and the whole coins added are shown: a bet of 5 times 1.5 adds 7.
			totalmoney += (int)(betAmount * multimoney);
			GetCoins.GetComponent<TextMesh>().text=" "+((int)(betAmount*multimoney)).ToString();
			// A zero product, as on a free spin with betAmount 0, shows 000 instead of 0.
			if (betAmount * multimoney == 0f)
			{
				GetCoins.GetComponent<TextMesh>().text="000";
			}
			GetNo.GetComponent<TextMesh> ().text = multimoney.ToString ();
			TotalMoney.GetComponent<TextMesh> ().text = totalmoney.ToString ();
			StoreManager.SaveCoins (totalmoney);
			// raisemoney returns to true half a second after the payout.
			Invoke ("changebet", 0.5f);
			return;
		}
	}
}
