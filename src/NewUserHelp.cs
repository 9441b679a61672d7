/*
 * Starts a level's help message. Start marks TargetBoard.IsHelpShowing and stores a message number
 * in the static CurrenthelpNumber, taken from the level's showhelp value or, for showhelp 1, from
 * the level number. It then has ButtonsHandler.mee run "callnewmessage" one second later. Level 1
 * instead places the OK button, gives it a sprite and zero scale, and schedules no message. A
 * press of mouse button 0 hides the message box and OK button and clears IsHelpShowing.
 */
using UnityEngine;

public class NewUserHelp : MonoBehaviour 
{

	public Sprite[] arrowsTexture;
	public Sprite[] messageTexture;

	public GameObject[] messageObject;
	public GameObject[] message_Go;

	public GameObject arrowdirection;
	public GameObject messagebox;
	public GameObject okbtn;
	public GameObject frame1;
	public GameObject bg2;

	public static NewUserHelp mee;
	public static int CurrenthelpNumber;
	public static int helpCount = 0;

	public GameObject Skipbt;
	public Transform[] highlightobjects;

	/// <summary>
	/// Forwards to JMFUtils.gm.
	/// </summary>
	static GameManager gm{ get{ return JMFUtils.gm; } }
	void Awake() {
		mee = this;
	}
	void Start() {
		TargetBoard.IsHelpShowing = true;
		// showhelp values 2 to 6 map to messages 26, 33, 34, 35 and 36; other values skip this
		// switch.
		switch (MironoLevelParserXML.currentLevelVo.showhelp) {
		case(2):
			CurrenthelpNumber = 26;
			ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
			break;
		case(3):
			CurrenthelpNumber = 33;
			ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
			break;
		case(4):
			Debug.Log("showhelp NO:=" + MironoLevelParserXML.currentLevelVo.showhelp);
			CurrenthelpNumber = 34;
			ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
			break;
		case(5):
			CurrenthelpNumber = 35;
			ButtonsHandler.mee.Invoke ("callnewmessage", 1f);

			Debug.Log("<<<< BOMB LEVEL HELP START >>>>");
			break;
			
		
		case(6):
			CurrenthelpNumber = 36;
			ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
			
			break;

		}
		if (MironoLevelParserXML.currentLevelVo.showhelp == 1) {
			// Checked only when showhelp is 1. Unlisted levels set nothing, so CurrenthelpNumber
			// keeps whatever an earlier level stored in the static field.
			switch(LoadThisLevel.lvlnum){
			case(1):
					// Levels 1, 2, 3, 5, 7 and 10 also play clip 0; the other listed levels stay
					// silent.
					RPlayer.obj.PlayClip (0,1000);
				okbtn.transform.localPosition = new Vector3(-43.05876f, -6.76f, -1f);
				okbtn.GetComponent<SpriteRenderer>().sprite = messageTexture[25];
				// Zero scale leaves the button in place but not visible.
				okbtn.transform.localScale = new Vector3(0f,0f,0f);
			CurrenthelpNumber = 0;
				break;
			case(2):
				CurrenthelpNumber = 42;
				ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
				RPlayer.obj.PlayClip (0,1000);
				break;
			case(3):
				CurrenthelpNumber = 7;
				ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
				RPlayer.obj.PlayClip (0,1000);
				break;
			case(5):
					CurrenthelpNumber = 12;
					ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
				RPlayer.obj.PlayClip (0,1000);
			break;

			case (4):
					CurrenthelpNumber = 38;
					ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
			break;
			case(7):
				CurrenthelpNumber = 16;
				ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
				RPlayer.obj.PlayClip (0,1000);
			break;
			case(6):
					CurrenthelpNumber = 17;
					ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
			break;
			case(10):
				CurrenthelpNumber = 18;
					ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
					RPlayer.obj.PlayClip (0,1000);
			break;
			case(18):
				CurrenthelpNumber = 19;
				ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
			break;
			case(27):
				CurrenthelpNumber = 20;
				ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
			break;
        // Level 105 reuses message 36, the same number as showhelp 6.
        case(105) :
					CurrenthelpNumber = 36;
					ButtonsHandler.mee.Invoke ("callnewmessage", 1f);
			break;
			}
		}
	}

	public void WelldoneAnim(){
	}

	void PlayAnim()
	{
	}

	void Update()
	{

		// There is no hit test, so a press anywhere on screen dismisses the help.
		if(Input.GetMouseButtonDown(0))
		{
			MouseClick(Input.mousePosition);
		}

	}

	void MouseClick(Vector3 mousePos)
	{
		// A tap dismisses the help message and gives the level its buttons back.
		messagebox.SetActive (false);
		okbtn.SetActive (false);
		TargetBoard.IsHelpShowing = false;
	}
}
