// Stand-in for the OneSignal push SDK for Unity (1.x API): keeps sent tags in Tags, hands out DeviceId and a push token
// to the IdsAvailable callback, records posted notifications in PostedNotifications (reported as posted; nothing is
// sent), and HostOpenNotification passes a notification the host opens to the handler given to Init.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal : MonoBehaviour
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
	public delegate void IdsAvailable(string playerID, string pushToken);
	public delegate void TagsReceived(Dictionary<string, object> tags);
	public delegate void OnPostNotificationSuccess(Dictionary<string, object> response);
	public delegate void OnPostNotificationFailure(Dictionary<string, object> response);

	public static string DeviceId = "onesignal-player-1";
	public static readonly Dictionary<string, object> Tags = new Dictionary<string, object>();
	public static readonly List<Dictionary<string, object>> PostedNotifications = new List<Dictionary<string, object>>();
	static NotificationReceived notificationDelegate;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		notificationDelegate = inNotificationDelegate;
	}

	public static void EnableInAppAlertNotification(bool enable)
	{
	}

	public static void EnableVibrate(bool enable)
	{
	}

	public static void SendTag(string tagName, string tagValue)
	{
		Tags[tagName] = tagValue;
	}

	public static void GetTags(TagsReceived inTagsReceivedDelegate)
	{
		inTagsReceivedDelegate(new Dictionary<string, object>(Tags));
	}

	public static void GetIdsAvailable(IdsAvailable inIdsAvailableDelegate)
	{
		inIdsAvailableDelegate(DeviceId, "push-token-1");
	}

	public static void PostNotification(Dictionary<string, object> data, OnPostNotificationSuccess inOnPostNotificationSuccess, OnPostNotificationFailure inOnPostNotificationFailure)
	{
		PostedNotifications.Add(data);
		if (inOnPostNotificationSuccess != null)
			inOnPostNotificationSuccess(new Dictionary<string, object> { { "id", "notification-" + PostedNotifications.Count }, { "recipients", 1 } });
	}

	public static void HostOpenNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{
		if (notificationDelegate != null)
			notificationDelegate(message, additionalData, isActive);
	}
}
