/*
 * Shows the lives count and the countdown to the next life on a set of text objects, using either
 * GUIText or TextMesh as isGUIText chooses. Awake makes CountTimer load its saved state and start
 * polling. Start caches the text components, and the handlers, subscribed while enabled, rewrite
 * the texts whenever CountTimer raises an event.
 */
using UnityEngine;
using System;

public class UpdateLives : MonoBehaviour {

	public GameObject[] TimerTexts, LivesTexts;
	public DateTime CustomSetup;
	GUIText[] setGUITexts, SetGUILivesTexts;
	TextMesh[] setTextMeshes, SetLivesTextMeshes;
	public bool isGUIText;

	void Awake ()
	{
		// Runs in Awake so lives are credited and polling starts before any display is refreshed.
		CountTimer.Instance.SetDefaults ();
	}

	void Start () {
		if (isGUIText) {
			// Only the arrays for the chosen text type are filled, and the handlers read only
			// those.
			setGUITexts = new GUIText[TimerTexts.Length];
			SetGUILivesTexts = new GUIText[LivesTexts.Length];
			for(int i=0; i<TimerTexts.Length; i++)
				setGUITexts[i] = TimerTexts[i].GetComponent<GUIText>();
			for(int i=0; i<LivesTexts.Length; i++)
				SetGUILivesTexts[i] = LivesTexts[i].GetComponent<GUIText>();
		}
		else {
			setTextMeshes = new TextMesh[TimerTexts.Length];
			SetLivesTextMeshes = new TextMesh[LivesTexts.Length];
			for(int i=0; i<TimerTexts.Length; i++)
				setTextMeshes[i] = TimerTexts[i].GetComponent<TextMesh>();
			for(int i=0; i<LivesTexts.Length; i++)
				SetLivesTextMeshes[i] = LivesTexts[i].GetComponent<TextMesh>();
		}
	}

	void OnEnable()
	{
		CountTimer.UpdateTimerTextsEvent += UpdateTimerTextsEventHandler;
		CountTimer.UpdateLivesTextEvent += HandleUpdateLivesTextEvent;
	}
	void OnDisable()
	{
		CountTimer.UpdateTimerTextsEvent -= UpdateTimerTextsEventHandler;
		CountTimer.UpdateLivesTextEvent -= HandleUpdateLivesTextEvent;
	}

	void HandleUpdateLivesTextEvent (int lives)
	{
		if (!isGUIText) {
			for(int i=0; i<SetLivesTextMeshes.Length; i++) {
				// The "full" choice reads the shared count rather than the passed value.
				if (StoreManager.NoOfLives >= CountTimer.MAX_NO_OF_LIVES) {
					SetLivesTextMeshes[i].text = languageSetup.langObj.getNsetText("full");
				}
				else {
					SetLivesTextMeshes[i].text = lives.ToString ();
				}
			}
		}
		else {
			for(int i=0; i<SetGUILivesTexts.Length; i++) {
				if (StoreManager.NoOfLives >= CountTimer.MAX_NO_OF_LIVES) {
					SetGUILivesTexts[i].text = languageSetup.langObj.getNsetText("full");
				}
				else {
					SetGUILivesTexts[i].text = lives.ToString ();
				}
			}
		}
	}

	void UpdateTimerTextsEventHandler (int totalseconds)
	{

		// For example, 754 seconds gives 12 minutes and 34 seconds, shown as "12 : 34".
		int minutes = totalseconds / 60;
		
		int seconds = totalseconds % 60;
		
		string timerText = minutes.ToString ().PadLeft (2, '0') + " : " + seconds.ToString ().PadLeft (2, '0');
		// At full lives, when a language object exists, the localized "full" text replaces the
		// countdown; otherwise an all-zero countdown leaves every text unchanged.
		if (StoreManager.NoOfLives >= CountTimer.MAX_NO_OF_LIVES && languageSetup.langObj) {
			timerText = languageSetup.langObj.getNsetText("full");
		}
		else if (minutes == 0 && seconds == 0) {
			return;
		}

		if (!isGUIText) {
			for(int i=0; i<setTextMeshes.Length; i++)
				setTextMeshes[i].text = timerText;
			for(int i=0; i<SetLivesTextMeshes.Length; i++) {
				// Only the TextMesh branch shows "full" while a "GivenLives" key exists.
				if (PlayerPrefs.HasKey("GivenLives")) {
					SetLivesTextMeshes[i].text =languageSetup.langObj.getNsetText("full");
				}
				else if (StoreManager.NoOfLives > CountTimer.MAX_NO_OF_LIVES-1) {
					SetLivesTextMeshes[i].text = languageSetup.langObj.getNsetText("full");
				}
				else {
					SetLivesTextMeshes[i].text = StoreManager.NoOfLives.ToString ();
				}
			}
		}
		else {
			for(int i=0; i<setGUITexts.Length; i++)
				setGUITexts[i].text = timerText;
			for(int i=0; i<SetGUILivesTexts.Length; i++) {
				if (StoreManager.NoOfLives > CountTimer.MAX_NO_OF_LIVES-1) {
					SetGUILivesTexts[i].text = languageSetup.langObj.getNsetText("full");
				}
				else {

					SetGUILivesTexts[i].text = StoreManager.NoOfLives.ToString ();
				}
			}
		}
	}
}
