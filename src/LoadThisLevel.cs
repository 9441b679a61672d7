using UnityEngine;

/// <summary>
/// On a level button of the map, named by its level number: a click on an open level shows that
/// level's target board.
/// </summary>
public class LoadThisLevel : MonoBehaviour
{
	public static bool isShowing;
	public static int lvlnum = 1;

	void OnMouseUpAsButton()
	{
		int level;
		if (!LController.isEnabled || LController.lcpause || !int.TryParse(name, out level))
			return;
		if (level > PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr, 1))
			return;
		TargetBoard.isOnDemandLevel = false;
		TargetBoard.LevelIconClicked = true;
		TargetBoard.obj.ShowElements(level);
	}
}
