/*
 * Holds the per-booster counts in the static powerPacks array and shows them on the booster
 * buttons, in the slot order that StoreManager.getBoosterArray returns.
 */
using UnityEngine;

public class ExtraPack : MonoBehaviour
{
	public TextMesh[] specialPacks_txt;

	public GameObject[] specialPacks_btns;

	public static ExtraPack mee;

	public GameObject colorchangerPwr;

	public static bool Switchfreely = false;

	public static int ColorPowerNumber = 0;

	private int randomcheck;

	public static int[] powerPacks = new int[0];

	private static GameManager gm => JMFUtils.gm;

	private void Start()
	{
		powerPacks = StoreManager.getBoosterArray();
		// Writes the array to PlayerPrefs only when no "powerPacks" key exists yet, so an existing
		// saved copy is left as it is.
		if (!PlayerPrefs.HasKey("powerPacks"))
		{
			PlayerPrefsX.SetIntArray("powerPacks", powerPacks);
		}
		updatePowerpackText();
	}

	private void Awake()
	{
		mee = this;
	}

	public void colorbomb()
	{
		// Integer Random.Range excludes its maximum, so the +1 makes activeCandyNums itself
		// reachable; with 5 it picks 0 to 5.
		ColorPowerNumber = Random.Range(0, MironoLevelParserXML.currentLevelVo.activeCandyNums + 1);
		colorchangerPwr.gameObject.GetComponent<SpriteRenderer>().sprite = gm.pieceTypes[0].skin[ColorPowerNumber].GetComponent<SpriteRenderer>().sprite;
	}

	public void updatePowerpackText()
	{
		for (int i = 0; i < specialPacks_txt.Length; i++)
		{
			// Counts of zero or less show "+" instead of a number.
			if (powerPacks[i] > 0)
			{
				specialPacks_txt[i].text = powerPacks[i].ToString();
			}
			else
			{
				specialPacks_txt[i].text = "+";
			}
		}
	}
}
