/*
 * Keeps the device's Parse account and its Facebook link in step with local PlayerPrefs progress.
 * Start creates or reuses a device user ID and password, then signs up and logs in.
 * LinkFacebookUser links the account to the Facebook token and raises FacebookLinkParse from task
 * continuations. Update polls that flag to merge levels and stars and to store the push tag and
 * Facebook ID. saveUserDataToParse is the shared write path.
 */
using UnityEngine;
using System.Collections;
using Parse;
using System.Collections.Generic;

public class InitializeParseUser : MonoBehaviour
{
	public  ParseUser user;

	[HideInInspector]
	public  string userId;	
	public static bool isTester_Parse = false;

	/// <summary>
	/// Raised inside Parse task continuations and reset by Update when it handles it.
	/// </summary>
	bool FacebookLinkParse = false;
	int outValue;
	public static string xmlText;
	static string[] splitterr;

	static ParseObject todayDateObj;

	public static InitializeParseUser mee = null;
	void Start () 
	{	
		mee = this;

		string uID = PlayerPrefs.GetString("userID",string.Empty);
		if(uID.Length == 0)
		{
			uID = (Analytics.gua.clientID);
			// The stored ID is 'T' followed by the client ID, cut to 15 characters, so clientID
			// must have at least 14 characters for Substring to succeed.
			PlayerPrefs.SetString("userID",("T"+uID).Substring(0,15));
			PlayerPrefs.SetString("userPass",System.Guid.NewGuid().ToString("N"));
		}
		userId = PlayerPrefs.GetString("userID");
		// The password is a random secret kept on the device; players who signed up before it was kept log in as before.
		string userPass = PlayerPrefs.GetString("userPass",userId);
		Debug.Log("Renlatia Parse userId="+userId);
		user = new ParseUser() {
			Username = userId,
			Password = userPass
		};

		// The sum of three draws of 0 to 99 gives 0 to 297, weighted toward the middle.
		int rnds = UnityEngine.Random.Range(0,100)+UnityEngine.Random.Range(0,100)+UnityEngine.Random.Range(0,100);
		// Login runs in the continuation whether or not sign-up succeeded, so a device whose name
		// is already registered still logs in.
		user.SignUpAsync().ContinueWith(t =>
        {
			ParseUser.LogInAsync(userId, userPass).ContinueWith(tt => {
				if(tt.IsFaulted)
				{
					Debug.Log("Parse login failed: "+tt.Exception);
					return;
				}
				if(!ParseUser.CurrentUser.ContainsKey("myname"))
					ParseUser.CurrentUser["myname"] = userId;

				// Fields are only set on the object here; they reach the server when
				// saveUserDataToParse or a later call saves the user.
				ParseUser.CurrentUser["rndm"] = rnds;

				if(PushNotificator.PushTag.Length > 4)
				{
					saveUserDataToParse("pnid", PushNotificator.PushTag);
				}
			});
        });
	}
	
	void Update () 
	{		
		
		// The follow-up runs here once for each time the flag is raised.
		if(FacebookLinkParse)
		{
			FacebookLinkParse = false;
			SetUnlockedLevels();

			if(TargetBoard.obj && TargetBoard.obj.GetSaved_Notificationtatus() && mee &&
			   !string.IsNullOrEmpty(PushNotificator.PushTag) && PushNotificator.PushTag.Length > 2)
			{
				ParseUser.CurrentUser["pnid"] = PushNotificator.PushTag;
				if(FBMainMenu.FBPlayerName != string.Empty)
					ParseUser.CurrentUser["myname"] = FBMainMenu.FBPlayerName;
				ParseUser.CurrentUser.SaveAsync();
			}

			saveUserDataToParse("FBUserID", Facebook.Unity.AccessToken.CurrentAccessToken.UserId);

			if(FBMainMenu.ShoouldShowScores)
			{
				FBMainMenu.ShoouldShowScores = false;
				if(Application.loadedLevelName == "InGame")
					SliderControlHorizontal.ScoreScrollerY = -3;
				else SliderControlHorizontal.ScoreScrollerY = -3;
				parseScoreLoaderScript.obj.getAllScoresFromParse(TargetBoard.obj.LevelNo);
			}

			Invoke("setMyNameAgain",15.0f);
		}

	}

	void setMyNameAgain()
	{
		Debug.Log("setmyfbname = "+FBMainMenu.FBPlayerName);
		if(ParseUser.CurrentUser != null && FBMainMenu.FBPlayerName != string.Empty)
			ParseUser.CurrentUser["myname"] = FBMainMenu.FBPlayerName;
		if(ParseUser.CurrentUser != null)
			ParseUser.CurrentUser.SaveAsync();
	}

	/// <summary>
	/// Merges the star strings, one digit per level. For each of LController.totallevels it keeps
	/// the larger digit, takes the digit from whichever side has one, and uses '0' when neither
	/// does. Example: totallevels 5, local '3102', remote '21' gives 3, 1, 0, 2, 0, so '31020'.
	/// Every character must be a digit for int.Parse.
	/// </summary>
	public void SetStarsFromParse()
	{
		char [] LocalCha = (PlayerPrefs.GetString(StoreManager.levelstarsStr,string.Empty).ToCharArray());
		if(ParseUser.CurrentUser.ContainsKey(StoreManager.levelstarsStr))
		{
			string tempUpdate = string.Empty;
			char [] parseCha = (ParseUser.CurrentUser.Get<string> (StoreManager.levelstarsStr).ToCharArray());
			for(int i=0;i<LController.totallevels;i++)
			{
				if(LocalCha.Length >= parseCha.Length)
				{
					if(i < parseCha.Length)
					{
						if(int.Parse(LocalCha[i].ToString()) < int.Parse(parseCha[i].ToString()))
						{
							tempUpdate+=parseCha[i];
						}
						else
						{
							tempUpdate+=LocalCha[i];
						}
					}
					else if(i < LocalCha.Length)
						tempUpdate+=LocalCha[i];
					else tempUpdate+= "0";
				}
				else
				{
					if(i < LocalCha.Length)
					{
						if(int.Parse(LocalCha[i].ToString()) < int.Parse(parseCha[i].ToString()))
						{
							tempUpdate+=parseCha[i];
						}
						else
						{
							tempUpdate+=LocalCha[i];
						}
					}
					else if(i < parseCha.Length)
						tempUpdate+= parseCha[i];
					else tempUpdate+= "0";
				}
			}
			PlayerPrefs.SetString(StoreManager.levelstarsStr,tempUpdate);
			if(Application.loadedLevelName == "LevelSelection")
			{
				LController.obj.unlockLvlsWithFB = true;
			}
			saveUserDataToParse(StoreManager.levelstarsStr,tempUpdate);
		}
		else
		{
			saveUserDataToParse(StoreManager.levelstarsStr,PlayerPrefs.GetString(StoreManager.levelstarsStr,string.Empty));
		}
	}

	/// <summary>
	/// Keeps the higher unlocked count. A larger remote value is adopted locally and clears
	/// WinningConditions.Maxlevelplayed; otherwise the local value only sets the field. The star
	/// merge that follows saves the user, which sends both fields.
	/// </summary>
	void SetUnlockedLevels()
	{
		int LocalValue =  PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr,1);
		Debug.Log("----- Set unlocked : " + LocalValue);
		if(ParseUser.CurrentUser.ContainsKey(StoreManager.levelsUnlockedStr))
		{
			int parsInt = ParseUser.CurrentUser.Get<int>(StoreManager.levelsUnlockedStr);
			Debug.Log("---------- Set unlocked from parse : " + parsInt);
			if(parsInt > LocalValue)
			{
				PlayerPrefs.SetInt(StoreManager.levelsUnlockedStr, parsInt);
				WinningConditions.Maxlevelplayed = false;
			}
			else saveUserDataToParse(StoreManager.levelsUnlockedStr,LocalValue);
		}
		else  
		{
			saveUserDataToParse(StoreManager.levelsUnlockedStr,LocalValue);
		}
		
		SetStarsFromParse();

		if(Application.loadedLevelName == "LevelSelection")
		{
			print("------ setUnlocked call to unlock lvlsData");
			LController.obj.unlockLvlsWithFB = true;
		}

	}

	/// <summary>
	/// Works only when Facebook is logged in. An unlinked user is linked to the access token,
	/// logged in through Facebook, and then getOldUser runs. The flag is raised after both
	/// continuations, so Update can run twice. An already linked user goes straight to getOldUser.
	/// </summary>
	public IEnumerator LinkFacebookUser(float delay)
	{
		yield return new WaitForSeconds(delay);

		if(Facebook.Unity.FB.IsLoggedIn)
		{
			if(!ParseFacebookUtils.IsLinked(user))
			{
				if(FBMainMenu.ShoouldShowScores)
				{
					parseScoreLoaderScript.obj.LoadProgress.SetActive(true);
				}
				Debug.Log("---- FBUserID::"+Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
				ParseFacebookUtils.LinkAsync(ParseUser.CurrentUser,
				                             Facebook.Unity.AccessToken.CurrentAccessToken.UserId, Facebook.Unity.AccessToken.CurrentAccessToken.TokenString, Facebook.Unity.AccessToken.CurrentAccessToken.ExpirationTime).ContinueWith(t =>
				                                                                                                                                                                                                                {
					ParseFacebookUtils.LogInAsync(Facebook.Unity.AccessToken.CurrentAccessToken.UserId, Facebook.Unity.AccessToken.CurrentAccessToken.TokenString, Facebook.Unity.AccessToken.CurrentAccessToken.ExpirationTime).ContinueWith(tt =>
					                                                                                                                                                                                                                    {
						getOldUser();


						FacebookLinkParse = true;
					});
					FacebookLinkParse = true;
				});
			}
			else
			{
				getOldUser();
			}
			
			saveUserDataToParse("FBUserID",Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
			FBMainMenu.FindNameAndSetToParse(Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
			
			Invoke ("saveFBIDnName", 6.0f);
		}
	}

	public void saveFBIDnName()
	{
		Debug.Log ("-------------- saveFBIDnName 0000");
		if(Facebook.Unity.FB.IsLoggedIn)
		{
			Debug.Log ("saveFBIDnName");
			
			Debug.Log("------------- LinkFBUser save fb id and myname::"+GameStateManager.Username);
			FBMainMenu.FindNameAndSetToParse(Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
		}
	}

	/// <summary>
	/// Finds users whose FBUserID matches the current Facebook ID and raises FacebookLinkParse once
	/// for each match; with no match the flag is left as it was.
	/// </summary>
	public void getOldUser()
	{
		ParseUser OldUser = ParseUser.CurrentUser;
		ParseQuery<ParseUser> getquery = ParseUser.Query.WhereEqualTo("FBUserID", Facebook.Unity.AccessToken.CurrentAccessToken.UserId);

		getquery.FindAsync().ContinueWith(t =>
		{
			foreach (ParseUser userr in t.Result)
			{
				OldUser = userr;
				FacebookLinkParse = true;


			}
		});
	}

	public void saveUserDataToParse(string key,object value)
	{
		if(ParseUser.CurrentUser == null)
		{
			Debug.Log("-------- Renlatia Parse User is Null");
			return;
		}
		// For a per-level score key such as 'level3' whose remote value is higher, the remote
		// score is copied into HighScore at the number after the fifth character minus one, here
		// index 2, and nothing is sent. value must be a boxed int because of the cast.
		if(key.Contains("level") && (key!= StoreManager.levelstarsStr && key!= StoreManager.levelsUnlockedStr)&&
		   (ParseUser.CurrentUser.ContainsKey(key) && int.Parse(ParseUser.CurrentUser[key].ToString()) > (int)value))
		{
			int[] otherScores = PlayerPrefsX.GetIntArray("HighScore", 0,LController.totallevels);
			otherScores[int.Parse(key.Substring(5)) - 1] = int.Parse(ParseUser.CurrentUser[key].ToString());	
			PlayerPrefsX.SetIntArray("HighScore",otherScores);
			return;
		}

		else if(key == StoreManager.levelsUnlockedStr)
		{
			int val = 0;
			if(ParseUser.CurrentUser.ContainsKey(key))
			{
				if(int.TryParse(ParseUser.CurrentUser[key].ToString(),out val))
				{
					if(val < PlayerPrefs.GetInt(key))
					{
						ParseUser.CurrentUser[key] = value;
					}
					else
					{
						if(Facebook.Unity.FB.IsLoggedIn)
							PlayerPrefs.SetInt(key,int.Parse(ParseUser.CurrentUser[key].ToString()));
					}
				}
				else
				{
					ParseUser.CurrentUser[key] = value;
				}
			}
			else
			{
				ParseUser.CurrentUser[key] = value;
			}
			return;
		}
		else ParseUser.CurrentUser[key] = value;
		// After the save, the user is fetched again to refresh its fields from the server.
		ParseUser.CurrentUser.SaveAsync().ContinueWith(t =>
        {
			ParseUser.CurrentUser.FetchAsync();
        });
		if(Facebook.Unity.FB.IsLoggedIn)
		{
			parseScoreLoaderScript.GetPlayersIDWithLevel();
		}
	}

	void forlocalXML()
	{
		var txtAsset = (TextAsset)Resources.Load("RunRun2LevelData");
		xmlText = txtAsset.text;
	}

	

	/// <summary>
	/// Increments a counter on GameConfigs2015.myOthers and saves it; the key NU also increments
	/// X86. Does nothing while myOthers is null.
	/// </summary>
	public static void storeAnlyticsData(string keyyy)
	{


		if(GameConfigs2015.myOthers != null)
		{
			GameConfigs2015.myOthers.Increment (keyyy);
			if(keyyy == "NU")
			{
				GameConfigs2015.myOthers.Increment ("X86");
			}

			GameConfigs2015.myOthers.SaveAsync ();
		}
		
	}
	/// <summary>
	/// No save here, so the increment is sent with the next save of myOthers.
	/// </summary>
	public void pluginAnalytics(string keyyy)
	{
		
		
		if(GameConfigs2015.myOthers != null)
		{
			GameConfigs2015.myOthers.Increment (keyyy);		
		}
		
	}
	/// <summary>
	/// Returns the second '/'-separated field of UpdatedAt's string form, which depends on the
	/// current culture's date format.
	/// </summary>
	static int getDateFromParse()
	{
		return int.Parse (ParseUser.CurrentUser.UpdatedAt.ToString().Split('/')[1]);
	}
}
