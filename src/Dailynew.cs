/*
 * Keeps a timed cooldown across sessions. The first run, or a press of the A key, stamps the
 * current time into PlayerPrefs and sets a deadline maintime hours later; later runs rebuild that
 * deadline from the saved fields. While the saved "test" flag reads "false", Update compares the
 * clock with the deadline. When the check fires, it zeroes the stored SpinCount and sets the flag
 * back to "true" in memory only.
 */
using System;
using UnityEngine;

public class Dailynew : MonoBehaviour
{
	public float maintime;

	public DateTime currenttime;

	public DateTime nexttime;

	public TimeSpan tt;

	public int hour;

	public int min;

	public int sec;

	public int msec;

	public int day;

	public int month;

	public int year;

	public string test = "true";

	public string testnew = string.Empty;

	private void Start()
	{
		// GetString returns "" for a key that was never stored, so this branch runs once per
		// install. Storing "ok" afterwards sends every later start to the restore branch below.
		if (PlayerPrefs.GetString(testnew) == string.Empty)
		{
			StartCoroutine("NewAcheivement");
			PlayerPrefs.SetString(testnew, "ok");
		}
		else
		{
			hour = PlayerPrefs.GetInt("Hour", hour);
			min = PlayerPrefs.GetInt("Minute", min);
			sec = PlayerPrefs.GetInt("Second", sec);
			msec = PlayerPrefs.GetInt("newsec", msec);
			day = PlayerPrefs.GetInt("Date", day);
			month = PlayerPrefs.GetInt("Month", month);
			year = PlayerPrefs.GetInt("Year", year);
			test = PlayerPrefs.GetString("test", test);
			// Rebuilds the stamp that NewAcheivement saved. With maintime 24, a stamp of 10:00
			// gives a deadline of 10:00 the next day.
			currenttime = new DateTime(year, month, day, hour, min, sec, msec);
			nexttime = currenttime.AddHours(maintime);
			// Turning the object off stops Update, so on restored runs this component does not
			// poll the deadline.
			gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			StartCoroutine("NewAcheivement");
		}
		if (test == "false")
		{
			tt = DateTime.Now.Subtract(nexttime);
			if (tt.Seconds > 0)
			{
				timecompleted();
			}
		}
	}

	private System.Collections.IEnumerator NewAcheivement()
	{
		currenttime = DateTime.Now;
		nexttime = currenttime.AddHours(maintime);
		hour = currenttime.Hour;
		min = currenttime.Minute;
		sec = currenttime.Second;
		msec = currenttime.Millisecond;
		day = currenttime.Day;
		month = currenttime.Month;
		year = currenttime.Year;
		PlayerPrefs.SetInt("Hour", hour);
		PlayerPrefs.SetInt("Minute", min);
		PlayerPrefs.SetInt("Second", sec);
		PlayerPrefs.SetInt("newsec", msec);
		PlayerPrefs.SetInt("Date", day);
		PlayerPrefs.SetInt("Month", month);
		PlayerPrefs.SetInt("Year", year);
		test = "false";
		PlayerPrefs.SetString("test", test);
		yield return new WaitForSeconds(0.1f);
	}

	private void timecompleted()
	{
		PlayerPrefs.SetInt("SpinCount", 0);
		test = "true";
	}
}
