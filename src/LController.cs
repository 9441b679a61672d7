using UnityEngine;

/// <summary>
/// The level map's controller: which levels are open (up to the one after the last level with
/// stars), their lock and star marks, friends' icons on them, and hiding the map under big pages.
/// Level buttons are named by number under the copies of LevelSelection's map piece, with
/// optional children "Lock", "Star1", "Star2", "Star3".
/// </summary>
public class LController : MonoBehaviour
{
	public static LController obj;
	public static int totallevels = MironoLevelParserXML.LevelCount();
	public static bool isEnabled = true;
	public static bool ChallengeMode, isnextClicked, lcpause;

	public LevelSelection map;
	public bool unlockLvlsWithFB;

	void Awake()
	{
		obj = this;
		isEnabled = true;
		lcpause = false;
		if (!map)
			map = FindObjectOfType<LevelSelection>();
		string stars = PlayerPrefs.GetString(StoreManager.levelstarsStr, string.Empty);
		if (stars.Length < totallevels)
			PlayerPrefs.SetString(StoreManager.levelstarsStr, stars.PadRight(totallevels, '0'));
		int open = Mathf.Max(PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr, 1), stars.TrimEnd('0').Length + 1);
		PlayerPrefs.SetInt(StoreManager.levelsUnlockedStr, Mathf.Clamp(open, 1, totallevels));
		// Marks are set in the first Update, when the map's buttons exist.
		unlockLvlsWithFB = true;
	}

	void Start()
	{
		// After "next" on a won level, the next open level's target shows at once.
		if (isnextClicked)
		{
			isnextClicked = false;
			int next = MironoLevelParserXML.currentLevel + 1;
			if (next <= PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr) && TargetBoard.obj)
				TargetBoard.obj.ShowElements(next);
		}
	}

	void Update()
	{
		if (!unlockLvlsWithFB)
			return;
		unlockLvlsWithFB = false;
		int open = PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr, 1);
		string stars = PlayerPrefs.GetString(StoreManager.levelstarsStr);
		for (int i = 1; i <= totallevels; i++)
		{
			Transform button = LevelButton(i);
			if (!button)
				continue;
			Mark(button, "Lock", i > open);
			int star = i <= stars.Length ? stars[i - 1] - '0' : 0;
			for (int s = 1; s <= 3; s++)
				Mark(button, "Star" + s, star >= s);
		}
	}

	static void Mark(Transform button, string child, bool on)
	{
		Transform t = button.Find(child);
		if (t)
			t.gameObject.SetActive(on);
	}

	Transform LevelButton(int level)
	{
		if (!map)
			return null;
		foreach (Transform piece in map.transform)
		{
			Transform button = piece.Find(level.ToString());
			if (button)
				return button;
		}
		return null;
	}

	/// <summary>
	/// Puts a friend's icon on the level's button, so it scrolls with the map.
	/// </summary>
	public void MoveIcon(GameObject icon, int level)
	{
		Transform button = LevelButton(level);
		if (!button)
			return;
		icon.transform.parent = button;
		icon.transform.localPosition = new Vector3(0f, 0.6f, -0.5f);
	}

	public void HidePieces()
	{
		SetPieces(false);
	}

	public void ShowPieces()
	{
		SetPieces(true);
	}

	void SetPieces(bool on)
	{
		if (!map)
			return;
		foreach (Transform piece in map.transform)
			piece.gameObject.SetActive(on);
	}
}
