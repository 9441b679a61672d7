/*
 * Tracks which of three boosters the player has picked. Each Show/Deselect pair writes 1 or 0 into
 * a StoreManager static flag and switches the matching right mark on or off, which keeps the flag
 * and its mark in step. Start hides all three right marks, so no booster looks selected when the
 * scene opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedBoosterAnim : MonoBehaviour
{

	public GameObject WrongMark;
	public GameObject WrongMark_V;
	public GameObject WrongMark_H;
	public GameObject RightMark;
	public GameObject RightMark_V;
	public GameObject RightMark_H;
	public GameObject ColorBomb;
	public GameObject VR_Power;
	public GameObject HR_Power;
	/// <summary>
	/// Set in Awake to the latest instance, so other scripts reach the booster marks through this
	/// static.
	/// </summary>
	public static SelectedBoosterAnim  obj;
	void Awake()
	{
		obj=this;
	}
	// Use this for initialization
	void Start()
	{
		HideAllRightMarks();
	}

	void HideAllRightMarks()
	{
		RightMark.SetActive(false);
		RightMark_H.SetActive(false);
		RightMark_V.SetActive(false);
	}

	public void DeslectColorBooster()
	{
		StoreManager.isBooster1_selected=0;
		RightMark.SetActive(false);
	}

	public void ShowColorBooster()
	{
		StoreManager.isBooster1_selected=1;
		RightMark.SetActive(true);
	}

	void HideColorBooster()
	{
		
	}

	public void DeselectHorizontalPower()
	{
		StoreManager.isBooster3_selected=0;
		RightMark_H.SetActive(false);
	}

	public void ShowHorizontalPower()
	{
		StoreManager.isBooster3_selected=1;
		RightMark_H.SetActive(true);
	}

	void HideHorizontalPower()
	{
		
	}

	/// <summary>
	/// The vertical power uses flag 2 and the horizontal power uses flag 3.
	/// </summary>
	public void DeselectVerticlePower()
	{
		StoreManager.isBooster2_selected=0;
		RightMark_V.SetActive(false);
	}

	public void ShowVerticlePower()
	{
		StoreManager.isBooster2_selected=1;
		RightMark_V.SetActive(true);
	}

	void HideVerticlePower()
	{
		
	}





}
