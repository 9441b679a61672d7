/*
 * Shows friends' Parse scores for a level as a horizontally draggable row of tiles.
 * createStoredLevels builds one tile per distinct user in usersList and records up to three
 * friends the player's new score has beaten. It then enables the scroller collider and sets the
 * drag limits. Update moves sliderpage while a press that began on a "ParseProfile" collider is
 * held, and eases it back toward minXLimit or maxXLimit. HideMe and destroyObjects tear the row
 * down, and a scene load always hides it.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;
public class SliderControlHorizontal : MonoBehaviour
{
	
	/// <summary>
	/// While true, createStoredLevels builds nothing and ends by hiding the slider again.
	/// </summary>
	public  static bool IsForcedHide = false;
	
	public GameObject sliderpage;
	private string clickedon = string.Empty;
	public int totalButtons = 10;

	public float gapBetween = 4;  //maring between each scroller
	public float tilesShowing = 3;  //how many tiles really show to the user
	public float topLimit = 0.2f;  //the limit for the transition between tiles (uupper side)
	public float bottomLimit = 0.4f; //the limit for the transition between tiles (lower side)
	bool mousedown = false;//mouse down detected
	float inix; //first opsition
	float finx; //x opsition after mouse up
	float diff; //distance between
	Vector3 sliderpos; //the position for the slider
	float outspeed; //the out speed
	bool directclick;
	public Texture[] aa;
	public static SliderControlHorizontal mee;
	
	public	GameObject[] itemArray;	
	public	GameObject refObj;
	
	public	Texture2D RandomProfilePic;
	
	public int levelNumber;
	public IEnumerable<Parse.ParseUser> usersList;
	
	
	public bool itemsCreated;
	public Camera ScrollCamera;
	private Ray ray;
	private RaycastHit hit;
	private BoxCollider ScrollerCollider;
	
	public float maxXLimit;
	public float minXLimit;
	
	private float xdeff;
	private float initX;
	private float offset;
	
	private float Maxlimit;
	private float Minlimit;
	public bool onpress;
	public bool isMoving;
	public int maxDown;
	public float maxUp;
	private bool isDownInTouchArea = false;
	private string[] allCreatedItes = null;
	public static bool levelsCreated;
	private float yDeff = -0.09f;
	private List<string> displayedIds;
	
	void Awake()
	{
		mee = this;
		Input.multiTouchEnabled = false;
		levelsCreated = false;
		// The collider stays off until tiles exist, so presses cannot start a drag on an empty
		// row.
		ScrollerCollider = GetComponentInChildren<BoxCollider>();
		ScrollerCollider.gameObject.SetActive(false);
	}
	
	public void hideFrndsLoadingTxt(){
		if(Application.loadedLevelName == "LevelSelection")
			TargetBoard.obj.loadingFrndsTxt.SetActive(false);
		else if(Application.loadedLevelName == "InGame")
			PopUpNavigator.obj.loadingFrndsTxt.SetActive(false);
	}

	/// <summary>
	/// Clears the loading text and the score flags on parseScoreLoaderScript before destroying the
	/// tiles.
	/// </summary>
	public void HideMe()
	{
		hideFrndsLoadingTxt();
		FBMainMenu.ShoouldShowScores = false;
		IsForcedHide = true;
		parseScoreLoaderScript.obj.callSlider = false;
		parseScoreLoaderScript.obj.visibleList = false;
		parseScoreLoaderScript.obj.LoadProgress.SetActive(false);
		this.ScrollerCollider.gameObject.SetActive(false);

		destroyObjects ();
	}
	
	public bool IsScrollCameraActive
	{
		get
		{
			return this.ScrollCamera.gameObject.activeSelf;
		}
		set
		{
			this.ScrollCamera.gameObject.SetActive(value);
		}
	}
	
	void Update()
	{
		ray = ScrollCamera.ScreenPointToRay (Input.mousePosition);
		
		// A drag starts only when the press ray hits a collider tagged "ParseProfile".
		if (Input.GetMouseButtonDown (0) && !isDownInTouchArea) {
			if(Physics.Raycast(ray,out hit) && hit.collider.tag == "ParseProfile")
			{
				isDownInTouchArea = true;
				onpress = true;
				initX = Input.mousePosition.x;
			}
		}
		
		if (Input.GetMouseButtonUp (0) && isDownInTouchArea) {
			onpress = false;
			isDownInTouchArea = false;
		}
		
		
		if(onpress)
		{
			// initX is updated every frame, so xdeff holds only this frame's movement in pixels.
			xdeff = Input.mousePosition.x - initX;
			initX = Input.mousePosition.x;
			// Movement under 0.1 pixel is treated as no movement.
			if(xdeff < 0.1f && xdeff > -0.1f)
			{
				offset = 0;
			}else{
				// Doubles the scaled movement: a 100-pixel drag gives offset 0.53 and moves the
				// page 1.06 units.
				offset = xdeff * 0.0053f;
				sliderpage.transform.localPosition = new Vector3(offset*2 + sliderpage.transform.localPosition.x , sliderpage.transform.localPosition.y , sliderpage.transform.localPosition.z );
				
				// Past a limit the page is eased back by 10 times deltaTime per frame instead of
				// being clamped, so it can overshoot briefly.
				if(sliderpage.transform.localPosition.x <= minXLimit)
				{
					sliderpage.transform.localPosition = Vector3.Lerp(sliderpage.transform.localPosition , new Vector3(minXLimit , sliderpage.transform.localPosition.y , sliderpage.transform.localPosition.z ) , 10 * Time.deltaTime );
				}
				if(sliderpage.transform.localPosition.x >= maxXLimit)
				{
					sliderpage.transform.localPosition = Vector3.Lerp(sliderpage.transform.localPosition , new Vector3(maxXLimit , sliderpage.transform.localPosition.y , sliderpage.transform.localPosition.z ) , 10 * Time.deltaTime );
				}
			}
		}else{
			offset = 0;
		}
		
	}
	private int resultIndex = -1;
	
	public static bool[] locks = new bool[]{false,true,true,true,true,true,true,true,true,true,true,true,true,true,true,true};
	
	public static float ScoreScrollerY = -3f;
	public static string beatedScore = string.Empty;
	public static string beatedPersonName = string.Empty;
	public static string beatedPersonFbId = string.Empty;
	public static Texture beatedPic;
	
	public static string beatedPushtoken ="APA91bF";
	public static string beatedPicurl = string.Empty;

	public static bool CameFromLevelComplete = false;
	
	public static int CurrentPlayerLevelScore;
	public static int CurrentPlayerLevelBestScore;
	
	public static string[] beatedScore_array = new string[]{"--", "--", "--"}; 
	public static string[] beatedPersonName_array = new string[]{"--", "--", "--"};
	public Texture[] dummyTexture;
	public static Texture[] beatedPic_array;


	/// <summary>
	/// Expects totalButtons to be set beforehand, since destroyObjects leaves it at 0. itemArray is
	/// sized from totalButtons before the loop, so usersList must not hold more distinct users than
	/// that.
	/// </summary>
	public void createStoredLevels()
	{
		displayedIds = new List<string>();
		itemArray = new GameObject[totalButtons];
		resultIndex = 0;
		// The beat arrays are not reset on this path.
		if ( IsForcedHide )
			return;
		
		beatedPersonName = string.Empty;
		beatedPersonFbId = string.Empty;
		int beatCount = 0;
		beatedPersonName_array  = new string[]{"--", "--", "--"};
		beatedScore_array  = new string[]{"--", "--", "--"};
		// Starts the beaten-friend pictures from copies of dummyTexture so empty slots still show
		// something.
		beatedPic_array = (Texture[])dummyTexture.Clone();
		Debug.Log ( CurrentPlayerLevelScore + " curent and best scores" + CurrentPlayerLevelBestScore );
		foreach(Parse.ParseUser user1 in usersList)
		{
			int levelScore = user1.Get<int>("level"+levelNumber);
			string m_uname = " ";
			if(user1.ContainsKey("myname"))
				m_uname = user1.Get<string>("myname");

			string m_fbId = string.Empty;
			if(Facebook.Unity.FB.IsLoggedIn)
			{
				m_fbId = user1.Get<string>("FBUserID");
				if(m_fbId == Facebook.Unity.AccessToken.CurrentAccessToken.UserId)
					m_uname = GameStateManager.Username;
			}

			// Skips a user whose Facebook id has already been shown and shrinks totalButtons, so
			// resultIndex stays contiguous and the drag limit matches the tiles actually built.
			if(Facebook.Unity.FB.IsLoggedIn)
			{
				if(displayedIds.Contains(m_fbId))
				{
					totalButtons--;
					continue;
				}else
				displayedIds.Add(m_fbId);
			}

			// Records only the first friend whose score lies strictly between the player's old
			// best and new score, excluding the player; this also sets LcAnim.IsFBscoreBeated.
			if( CurrentPlayerLevelScore >= CurrentPlayerLevelBestScore && CurrentPlayerLevelBestScore > 0
			   && levelScore < CurrentPlayerLevelScore  && levelScore > CurrentPlayerLevelBestScore 
			    && beatedPersonName == string.Empty 
			   && Facebook.Unity.AccessToken.CurrentAccessToken.UserId != m_fbId
			)
			{
				beatedPersonName = m_uname;
				beatedScore = levelScore.ToString();
				beatedPic = FBMainMenu.Instance.GetProfilePic( m_fbId );
				
				beatedPersonFbId = m_fbId;
				if(user1.ContainsKey("pnid"))
					beatedPushtoken = user1.Get<string>("pnid");
				
				beatedPicurl = Util.GetPictureURL( m_fbId );
				LcAnim.IsFBscoreBeated = true;
			}


			// Once a beat is flagged, fills up to three slots (beatCount 0 to 2) with friends in
			// the same score band.
			if( CurrentPlayerLevelScore >= CurrentPlayerLevelBestScore
			   && CurrentPlayerLevelBestScore > 0
			   && LcAnim.IsFBscoreBeated 
			   && levelScore < CurrentPlayerLevelScore  
			   && levelScore > CurrentPlayerLevelBestScore 
			   && Facebook.Unity.AccessToken.CurrentAccessToken.UserId != m_fbId 
			   && beatCount <= 2 )
			{
				
				beatedPersonName_array[beatCount] = m_uname;
				beatedScore_array[beatCount] = levelScore.ToString();
				beatedPic_array[beatCount] = FBMainMenu.Instance.GetProfilePic( m_fbId );

				beatCount++;
			}

			itemArray[resultIndex] =  Instantiate(refObj) as GameObject;
			itemArray[resultIndex].transform.parent = sliderpage.transform;
			// Tiles sit gapBetween apart with a one-unit shift: at gap 4 the first is at x 3 and
			// the second at x 7.
			itemArray[resultIndex].transform.localPosition = new Vector3((resultIndex + 1) *gapBetween - 1 , 0.42f ,0 );
			itemArray[resultIndex].name = "Button" + resultIndex;
			if(m_uname != string.Empty)
			{
				// Names of six or more characters are cut to their first six.
				itemArray[resultIndex].GetComponent<LevelTile>()._name.text = m_uname.Length >= 6?m_uname.Substring(0,6):m_uname;
			}
			
			itemArray[resultIndex].GetComponent<LevelTile>()._serial.text = (resultIndex + 1).ToString();
			itemArray[resultIndex].GetComponent<LevelTile>()._score.text = string.Empty + levelScore;
			
			if(Facebook.Unity.FB.IsLoggedIn)
			{
				itemArray[resultIndex].GetComponent<LevelTile>()._profilePic.material.mainTexture = FBMainMenu.Instance.GetProfilePic(m_fbId);
			}else{
				// When not logged in to Facebook, about half the tiles get the placeholder
				// background picture.
				int tumb = UnityEngine.Random.Range(0, 2);
				if(tumb == 1)
					itemArray[resultIndex].GetComponent<LevelTile>()._profilePicBG.material.mainTexture  = this.RandomProfilePic;
			}
			resultIndex++;
			
		}
		
		
		Debug.LogError (beatedPic_array.Length + " > length <  " + beatedPersonName_array[0] + " -- " + beatedPersonName_array[1] + " -- " + beatedPersonName_array[2]);
		itemsCreated = true;
		ScrollerCollider.gameObject.SetActive(true);
		// With 10 tiles and gap 4, minXLimit is 4 - 7*4 = -24, which lets the last tiles be
		// dragged into view.
		if(totalButtons >= 3)
		{
			minXLimit = gapBetween - (totalButtons-3)*gapBetween;
		}else{
			minXLimit = gapBetween + 1;
		}
		maxXLimit = 2;
		
		// Positions the row at maxXLimit and at ScoreScrollerY relative to the parent's height.
		transform.position = new Vector3(maxXLimit , ScoreScrollerY + transform.parent.position.y , transform.position.z);
		
		CameFromLevelComplete = false;
		// Covers a hide requested while the tiles were being built.
		if(IsForcedHide)
			mee.HideMe();
		
	}

	/// <summary>
	/// Destroys every LevelTile child and resets the drag and layout state, including totalButtons,
	/// back to empty.
	/// </summary>
	public void destroyObjects()
	{
		LevelTile[] tiles = transform.GetComponentsInChildren<LevelTile>();
		for (int i  = 0; i < tiles.Length; i++)
		{
			Destroy(tiles[i].gameObject);
		}
		itemsCreated = false;
		itemArray = null;
		totalButtons = 0;
		mousedown = false;//mouse down detected
		inix = 0; //first opsition
		finx = 0; //x opsition after mouse up
		diff = 0; //distance between
		
		outspeed = 0; //the out speed
		
		minXLimit = 0;
		maxXLimit = 0;
		
		resultIndex = -1;
		directclick = false;
		transform.position = Vector3.zero;
	}
	/// <summary>
	/// Hides the slider on every scene load, so tiles never carry over into another scene.
	/// </summary>
	private void OnLevelWasLoaded()
	{
		HideMe();
	}

}
