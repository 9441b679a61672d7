using UnityEngine;

/// <summary>
/// The Google +1 buttons of the native plugin sample; HideButtons takes them off screen.
/// </summary>
public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;
	public GameObject[] PlusButtons = new GameObject[0];

	void Awake()
	{
		mee = this;
	}

	public void HideButtons()
	{
		for (int i = 0; i < PlusButtons.Length; i++)
		{
			if (PlusButtons[i])
				PlusButtons[i].SetActive(false);
		}
	}
}
