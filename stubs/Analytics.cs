// Stand-in for the Google Universal Analytics plugin for Unity (Strobotnik): Analytics.gua is the tracker and
// clientID this install's random id; nothing is sent.
using System;
using UnityEngine;

public class Analytics : MonoBehaviour
{
	public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}

// Stand-in for the plugin's tracker (see Analytics).
public class GoogleUniversalAnalytics
{
	public string clientID = Guid.NewGuid().ToString();
}
