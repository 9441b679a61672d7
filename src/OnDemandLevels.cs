using UnityEngine;

/// <summary>
/// The page of on-demand levels; while it is open, other buttons are ignored.
/// </summary>
public class OnDemandLevels : PageAnimationBase
{
	public static OnDemandLevels Instance;
	public static bool IsOpened;

	void Awake()
	{
		Instance = this;
		IsOpened = false;
		Initialzepage();
		gameObject.SetActive(false);
	}

	public void Open()
	{
		IsOpened = true;
		LController.isEnabled = false;
		if (gameObject.activeSelf)
			return;
		gameObject.SetActive(true);
		Open(true, false);
	}

	public override void backClose()
	{
		IsOpened = false;
		Close(true);
	}
}
