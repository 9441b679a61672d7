/*
 * Finds a border's four corner curves, four straight edges and a box child by name, hides them all
 * and moves itself under GameManager.mee's transform. Callers then turn single pieces on with the
 * show methods and off with the remove methods. Start runs after Awake, so the box's BoarderPannel
 * setup runs while the box is inactive.
 */
using UnityEngine;

public class BorderController : MonoBehaviour
{
	GameObject top_left_curve;
	GameObject top_right_curve;
	GameObject bottom_left_curve;
	GameObject bottom_right_curve;

	GameObject boader_top;
	GameObject boader_right;
	GameObject boader_down;
	GameObject boader_left;

	GameObject BoarderBox;
	//-------Start_Awake()
	void Awake ()
	{
		// Each named child must exist, because a failed lookup returns null and reading
		// .gameObject then throws.
		top_left_curve = transform.FindChild("BORDER_top_left").gameObject;
		top_right_curve = transform.FindChild("BORDER_top_right").gameObject;
		bottom_left_curve = transform.FindChild("BORDER_bottom_left").gameObject;
		bottom_right_curve = transform.FindChild("BORDER_bottom_right").gameObject;
		
		boader_top = transform.FindChild("Border_top").gameObject;
		boader_right = transform.FindChild("Border_right").gameObject;
		boader_down = transform.FindChild("Border_down").gameObject;
		boader_left = transform.FindChild("Border_left").gameObject;
		
		BoarderBox = transform.FindChild("Border").gameObject;
		
		hideAll();
	}
	
	void Start(){
		// After Awake this check passes whenever the child was found; the child must also carry a
		// BoarderPannel component.
		if(BoarderBox)
		{BoarderBox.GetComponent<BoarderPannel>().SetBorderPannel();}
	}
	//-------End_Awake()

	
	public void hideAll()
	{
		top_left_curve.SetActive(false);
		top_right_curve.SetActive(false);
		bottom_left_curve.SetActive(false);
		bottom_right_curve.SetActive(false);
		
		boader_top.SetActive(false);
		boader_right.SetActive(false);
		boader_down.SetActive(false);
		boader_left.SetActive(false);
		
		BoarderBox.SetActive(false);

		// hideAll also reparents this object, so every call needs GameManager.mee to be set,
		// including the first call from Awake.
		gameObject.transform.parent = GameManager.mee.gameObject.transform;
	}

	public void showTopLeftCurve(){top_left_curve.gameObject.SetActive(true);}
	public void showTopRightCurve(){top_right_curve.gameObject.SetActive(true);}
	public void showBottomLeftCurve(){bottom_left_curve.gameObject.SetActive(true);}
	public void showBottomRightCurve(){bottom_right_curve.gameObject.SetActive(true);}

	//--------------------------------Start Show Image from this
	public void ShowTop(){boader_top.SetActive(true);}
	public void ShowRight(){boader_right.SetActive(true);}
	public void ShowDown(){boader_down.SetActive(true);}
	public void ShowLeft(){boader_left.SetActive(true);}
	//--------------------------------End Show Image from this
	
	public void RemoveUp(){boader_top.SetActive(false);}
	/// <summary>
	/// The remove methods only cover the straight edges; the corners and the box are turned off
	/// only by hideAll.
	/// </summary>
	public void RemoveDown(){boader_down.SetActive(false);}
	public void RemoveLeft(){boader_left.SetActive(false);}
	public void RemoveRight(){boader_right.SetActive(false);}

	public void ShowBox()
	{
		BoarderBox.SetActive(true);
	}
}
