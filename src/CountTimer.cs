/*
 * Keeps a regenerating lives count, saved in PlayerPrefs under "GameLifes" and mirrored in
 * StoreManager.NoOfLives, which gains one life every 900 seconds up to five. SetDefaults must run
 * first: it credits lives earned while the app was closed and starts a half-second repeating
 * GetTimeDifference poll. That poll counts down from CounterTime, grants lives and raises
 * UpdateTimerTextsEvent. DecreaseLive spends a life through StartTimer, AddLives grants lives and
 * raises UpdateLivesTextEvent, and one instance is found or created on demand and kept across
 * scene loads.
 */
using UnityEngine;
using System;

public class CountTimer : MonoBehaviour {

	public delegate void UpdateTimerTexts(int totalSeconds);
	public static event UpdateTimerTexts UpdateTimerTextsEvent;
	
	public delegate void UpdateLivesText(int lives);
	public static event UpdateLivesText UpdateLivesTextEvent;
	
	public const int MAX_NO_OF_LIVES = 5;
	public const int TimeToGetLife = 900;
	public DateTime CounterTime;
	TimeSpan TimeDifference;

	static CountTimer _instance;
	/// <summary>
	/// Finds an existing instance in the scene first, and creates a new GameObject with this
	/// component only if none exists.
	/// </summary>
	public static CountTimer Instance {
		get {
			if (!_instance) {
				_instance = FindObjectOfType<CountTimer> ();
			}

			if (!_instance) {
				_instance = new GameObject ().AddComponent<CountTimer> ();
			}

			return _instance;
		}
	}

	void Start () {
		DontDestroyOnLoad (this);
	}

	public void AddLives ()
	{ 
		InitializeParseUser.storeAnlyticsData("claims");
		// A successful claim records an analytics entry and then grants two lives.
		AddLives (2);
	}
	void OnEnable(){
				GameConfigs2015.ClaimedSuccessEvent += AddLives;
	}
	void OnDisable(){
				GameConfigs2015.ClaimedSuccessEvent -= AddLives;
	}
	public void SetDefaults()
	{
		if (!PlayerPrefs.HasKey ("GameLifes")) {
			PlayerPrefs.SetInt ("GameLifes", MAX_NO_OF_LIVES);
		}
		StoreManager.NoOfLives = PlayerPrefs.GetInt ("GameLifes");
		// When no start time is saved, the current time is used, so nothing is credited.
		CounterTime = DateTime.Parse (PlayerPrefs.GetString ("CounterTime", DateTime.Now.ToString ()));

		if (StoreManager.NoOfLives < MAX_NO_OF_LIVES) {
			TimeDifference = DateTime.Now - CounterTime;
			// Whole periods elapsed become lives; for example, 2000 seconds since CounterTime
			// gives 2000 / 900 = 2 lives.
			int timeElapsed = (int)TimeDifference.TotalSeconds / TimeToGetLife;
			StoreManager.NoOfLives += timeElapsed;
			StoreManager.NoOfLives = Mathf.Clamp (StoreManager.NoOfLives, 0, MAX_NO_OF_LIVES);

			PlayerPrefs.SetInt ("GameLifes", StoreManager.NoOfLives);

			// The leftover seconds (200 in that example) are removed from the span, so CounterTime
			// moves forward by whole periods only (1800 seconds) and the 200 seconds already
			// waited still count toward the next life.
			timeElapsed = (int)TimeDifference.TotalSeconds % TimeToGetLife;
			TimeDifference = new TimeSpan ((int)TimeDifference.TotalDays, TimeDifference.Hours, TimeDifference.Minutes, TimeDifference.Seconds - timeElapsed, TimeDifference.Milliseconds);
			CounterTime = CounterTime.Add (TimeDifference);
			PlayerPrefs.SetString ("CounterTime", CounterTime.ToString ());
		}

		InvokeRepeating ("GetTimeDifference", 0f, 0.5f);
	}

	void StartTimer()
	{
		StoreManager.NoOfLives--;
		// Only the drop from full to four restarts the countdown from now; at lower counts the
		// running countdown continues.
		if (StoreManager.NoOfLives == (MAX_NO_OF_LIVES - 1)) {
			CounterTime = DateTime.Now;
			PlayerPrefs.SetString ("CounterTime", CounterTime.ToString ());

			InvokeRepeating ("GetTimeDifference", 0f, 0.5f);
		}

		StoreManager.NoOfLives = Mathf.Clamp (StoreManager.NoOfLives, 0, MAX_NO_OF_LIVES);
		PlayerPrefs.SetInt ("GameLifes", StoreManager.NoOfLives);
	}

	public void GetTimeDifference ()
	{
		// At full lives the last remaining time is reported and the poll is cancelled, but the
		// rest of this call still runs once.
		if (StoreManager.NoOfLives >= MAX_NO_OF_LIVES) {
			if (UpdateTimerTextsEvent != null)
				UpdateTimerTextsEvent ((int)TimeDifference.TotalSeconds);
			CancelInvoke ("GetTimeDifference");
		}
		// Seconds left until CounterTime plus 900; when this reaches zero, one life is granted and
		// the countdown restarts from now.
		TimeDifference = CounterTime.AddSeconds (TimeToGetLife).Subtract (DateTime.Now);
		if (TimeDifference.TotalSeconds <= 0) {
			StoreManager.NoOfLives++;
			StoreManager.NoOfLives = Mathf.Clamp (StoreManager.NoOfLives, 0, MAX_NO_OF_LIVES);

			PlayerPrefs.SetInt ("GameLifes", StoreManager.NoOfLives);
			CounterTime = DateTime.Now;
			PlayerPrefs.SetString ("CounterTime", CounterTime.ToString ());
			TimeDifference = CounterTime.AddSeconds (TimeToGetLife).Subtract (DateTime.Now);
		}
		if (UpdateTimerTextsEvent != null)
			UpdateTimerTextsEvent ((int)TimeDifference.TotalSeconds);
	}

	public void AddLives (int addLives)
	{
		// The result is clamped to 0 to 5, so extra lives beyond full are lost.
		StoreManager.NoOfLives += addLives;
		StoreManager.NoOfLives = Mathf.Clamp (StoreManager.NoOfLives, 0, MAX_NO_OF_LIVES);
		PlayerPrefs.SetInt ("GameLifes", StoreManager.NoOfLives);

		if (UpdateLivesTextEvent != null)
			UpdateLivesTextEvent (StoreManager.NoOfLives);
	}

	public void DecreaseLive()
	{
		if (PlayerPrefs.HasKey (StoreManager.PURCHASE_UNLIMITEDLIVES)) {
			// The stored value is a purchase time; once it is at least the stored hour count old
			// (24 by default), unlimited lives end and the life is spent normally; until then
			// lives are set to five and nothing is spent.
			if (DateTime.Now.Subtract (DateTime.Parse (PlayerPrefs.GetString (StoreManager.PURCHASE_UNLIMITEDLIVES))).TotalHours>=PlayerPrefs.GetInt(StoreManager.timeForUnlimitedLives,24))
				PlayerPrefs.DeleteKey (StoreManager.PURCHASE_UNLIMITEDLIVES);
			else {
				PlayerPrefs.SetInt ("GameLifes", 5);
				return;
			}
		}

		// While a "GivenLives" key exists, no life is spent.
		if (!PlayerPrefs.HasKey ("GivenLives")) {
			StartTimer();
			print(">>>>DecreaseLive>>>>");
			PlayerPrefs.DeleteKey (StoreManager.timeForUnlimitedLives);
		}

	}
}
