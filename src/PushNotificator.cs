/*
 * Connects the game to the OneSignal push service. Start registers HandleNotification as the
 * receive callback and asks for this device's player ID. IdsAvailable keeps that ID in
 * PlayerPrefs, in PushTag and on the logged-in Parse user. When a notification carries extra data
 * and isActive is false, HandleNotification copies its reward, purchase, level and lives fields
 * into static members of this class and of other game classes, which other screens then read. Tags
 * sent to OneSignal mark the device for targeting. sendPush and sendPushCrossed post a
 * notification straight to one other player's ID, skipping the player's own ID.
 */
using Facebook.MiniJSON;
using Parse;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using UnityEngine;

public class PushNotificator : MonoBehaviour
{
    private string notificationText = "Pushwoosh is not initialized";
    /// <summary>
    /// Holds this device's OneSignal user ID once IdsAvailable runs, not a tag, and is empty until
    /// then; sendPush and sendPushCrossed compare against it so a player is never messaged about
    /// themselves.
    /// </summary>
    public static string PushTag = string.Empty;
    /// <summary>
    /// HandleNotification fills these from a reward notification's extra data for other code to
    /// read; isPushReward marks that a reward arrived and nothing here resets it.
    /// </summary>
    public static string PushHeading = string.Empty;
    public static string PushDesc = string.Empty;
    public static int pushtype = 0;
    public static bool isPushReward = false;
    public static int PushCoins = 0;
    public static string pushShareDesc = string.Empty;
    private static int wklyNotificationID;
    /// <summary>
    /// Set in Start to the live component, so static code can reach the instance.
    /// </summary>
    public static PushNotificator mee;
    public static List<ParseUser> forcrossedLevelList;

    private static string localNotifText = "Lives full - Come back to Pastry Mania..!";
    private static string[] localNotifList = new string[] { "Yummy, Tasty, Delicious Pastries awaits you!",
                                                            "Come back to Pastry Mania and play the next level!",
                                                            "We miss you @ Pastry Mania",
                                                            "Get ready to conquer Pastry World! Play Now!"};

    #region PushNotifyWork

    private void Start()
    {
        mee = this;

        // Registers HandleNotification to run for each received notification.
        OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", new OneSignal.NotificationReceived(HandleNotification));
        // Call this if you would like to see in app alert notifications.
        OneSignal.EnableInAppAlertNotification(true);
        OneSignal.EnableVibrate(false);
        // The IDs arrive later through the IdsAvailable callback, not as a return value.
        getPushPlayerID();


    }

    /// <summary>
    /// Tags the device with tester set to "1" or "0", so notifications can be aimed at testers or
    /// away from them.
    /// </summary>
    private void imtester(bool iam)
    {
        if (iam)
        {
            Debug.Log("I'm tester..");
            setPushTag("tester", "1");
        }
        else
        {
            Debug.Log("I'm Not tester..");
            setPushTag("tester", "0");
        }
    }

    /// <summary>
    /// Works only when extra data is present and isActive is false. The key checks are separate
    /// ifs, so one payload can trigger several branches, for example both a reward and full lives.
    /// </summary>
    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        print("GameControllerExample:HandleNotification:message" + message);

        if ((additionalData != null) && !isActive)
        {
            if (additionalData.ContainsKey("reward"))
            {
                isPushReward = true;
                // Reward payloads must also carry type, coins, heading and desc. A missing key, or
                // a type or coins value that is not an integer, throws here and stops the rest of
                // the handler.
                PushNotificator.pushtype = int.Parse(additionalData["type"].ToString());
                Debug.Log("reward Push got type= " + PushNotificator.pushtype);
                // Tags the device with C plus the type, for example C2 for type 2, so later
                // campaigns can target it.
                PushNotificator.setPushTag("C" + PushNotificator.pushtype, "1");
                PushNotificator.PushCoins = int.Parse(additionalData["coins"].ToString());
                PushNotificator.PushHeading = additionalData["heading"].ToString();
                PushNotificator.PushDesc = additionalData["desc"].ToString();
                // Underscores in desc become line breaks: "Claim now_Ends soon" gives "Claim
                // now\nEnds soon". With no underscore texts has one entry, the loop does not run,
                // and desc stays as it was.
                string[] texts = PushNotificator.PushDesc.Split('_');
                if (texts.Length > 1)
                {
                    PushNotificator.PushDesc = texts[0];
                }
                for (int i = 1; i < texts.Length; i++)
                {
                    PushNotificator.PushDesc += "\n" + texts[i];
                }
                if (additionalData.ContainsKey("sharemsg"))
                {
                    PushNotificator.pushShareDesc = additionalData["sharemsg"].ToString();
                }

                if (GameConfigs2015.myPurchases != null)
                {
                    // Counts this push type on the player's purchase record under a key such as
                    // Push2 and saves in the background; skipped when no record is loaded.
                    GameConfigs2015.myPurchases.Increment("Push" + PushNotificator.pushtype);
                    GameConfigs2015.myPurchases.SaveAsync();
                }
            }

            if (additionalData.ContainsKey("inappproductid"))
            {
                Debug.Log("Inapp Push got");
                // In-app purchase offers always use the tag C3, whatever type they carry.
                PushNotificator.setPushTag("C" + 3, "1");
                GameConfigs2015.PushNotifInappProductID = additionalData["inappproductid"].ToString();
                GameConfigs2015.PushNotifInappCoins = int.Parse(additionalData["coins"].ToString());
                gameConfigs.mee.showCustomPopup(additionalData["inappmsg"].ToString(), "Buy Now", "No",
                                                "Congratulations..!", 3.ToString());

                if (GameConfigs2015.myPurchases != null)
                {
                    GameConfigs2015.myPurchases.Increment("PushInappstart");
                    GameConfigs2015.myPurchases.SaveAsync();
                }
            }

            if (additionalData.ContainsKey("onDemandLevel") == true)
            {
                // The flags are set before the scene load starts, so the loaded scene can tell it
                // came from a push with an on-demand level.
                gameConfigs.LoadedNextScene = true;
                TargetBoard.fromPush = true;
                MironoLevelParserXML.xmlDoc_OnDemand = new XmlDocument();
                // With no resolver, external resources referenced from the level XML are not
                // fetched while it is parsed.
                MironoLevelParserXML.xmlDoc_OnDemand.XmlResolver = null;
                Debug.Log("onDemandLevel = " + additionalData["onDemandLevel"].ToString());
                MironoLevelParserXML.xmlDoc_OnDemand.LoadXml(additionalData["onDemandLevel"].ToString());
                MironoLevelParserXML.OnDemandLevelCode = MironoLevelParserXML.getOnDemandLevelCodeForPush();
                // The level code taken from the parsed XML must be numeric, or int.Parse throws
                // and the scene is never loaded.
                MironoLevelParserXML.currentLevel = int.Parse(MironoLevelParserXML.OnDemandLevelCode);
                TargetBoard.isOnDemandLevel = true;
                // The async load of LevelSelection is kept on ImageLoader.mee.
                ImageLoader.mee.AsyncOperationObj = Application.LoadLevelAsync("LevelSelection");
            }
            if (additionalData.ContainsKey("fulllives"))
            {
                Debug.Log("Give Unlimited lifes from Push");
                // Stores the grant time as local-time text under GivenLives.
                PlayerPrefs.SetString("GivenLives", DateTime.Now.ToString());
                GameConfigs2015.mee.GotUnlimitedLives = true;
            }
            if (additionalData.ContainsKey("inappdiscount"))
            {
                GameConfigs2015.mee.DiscountPush = true;
            }
        }
        else
        {
            // Notifications with no extra data, or handled while isActive is true, only reach this
            // log.
            Debug.Log("Push Opened=additiondataw=" + additionalData + " isActive=" + isActive);
        }
    }
    public static void setPushTag(string key, string value)
    {
        OneSignal.SendTag(key, value);
    }
    public static void getPushTags()
    {
        // The tags arrive later in TagsReceived, which only prints them.
        OneSignal.GetTags(TagsReceived);
    }
    private static void TagsReceived(Dictionary<string, object> tags)
    {
        foreach (KeyValuePair<string, object> keyValue in tags)
        {
            print("PushTag=" + keyValue.Key + ":" + keyValue.Value);
        }
    }
    public static void getPushPlayerID()
    {
        OneSignal.GetIdsAvailable(IdsAvailable);
    }
    /// <summary>
    /// Keeps the user ID in three places: PlayerPrefs under pnid, PushTag, and the current Parse
    /// user's pnid field, which is saved in the background when someone is logged in. The push
    /// token is only printed.
    /// </summary>
    private static void IdsAvailable(string userID, string pushToken)
    {
        print("Push UserID:" + userID);
        print("pushToken:" + pushToken);
        PlayerPrefs.SetString("pnid", userID);
        PushTag = userID;
        if (ParseUser.CurrentUser != null)
        {
            ParseUser.CurrentUser["pnid"] = userID;
            ParseUser.CurrentUser.SaveAsync();
        }
    }

    public static void ShowwklylNotification(int seconds)
    {
        // Random.Range with int bounds excludes the upper bound, so with four messages rndx is 0
        // to 3.
        int rndx = UnityEngine.Random.Range(0, PushNotificator.localNotifList.Length);
        Debug.Log("----wklyNotification rnd::" + rndx);
        if (PlayerPrefs.HasKey("wklyNotificationID"))
        {
            wklyNotificationID = PlayerPrefs.GetInt("wklyNotificationID");
        }
        int nid = PlayerPrefs.GetInt("wklyNotificationID", wklyNotificationID);
    }

    /// <summary>
    /// Sends one player a beaten-score notice; with hisscore 1200 and hislevel 5 the body reads
    /// "got score 1200 in Level 5". Returns without sending when the target is this device's own ID
    /// or when gameConfigs.needPushFBCrossBeat is 0.
    /// </summary>
    public void sendPush(string histoken, string hisname, string hisscore, string hislevel)
    {
        if ((histoken == PushNotificator.PushTag) || (gameConfigs.needPushFBCrossBeat == 0))
        {
            return;
        }
        Debug.Log("sending sendPush beat " + histoken + " hisname=" + hisname);
        // Goes only to the IDs in include_player_ids, with English text only; both callbacks just
        // log the response as JSON.
        OneSignal.PostNotification(new Dictionary<string, object>()
    {
        {"contents", new Dictionary<string, string>() {{"en", "got score " + hisscore + " in Level " + hislevel}, }},
        {"headings", new Dictionary<string, string>() {{"en", hisname + " Beated you!"}, }},
          {"include_player_ids", new List<string>() {histoken}},
    },
                               (Dictionary<string, object> responseSuccess) =>
                               {
                                   Debug.Log("Push beat Notification posted successful! in-app alert.\n" + Json.Serialize(responseSuccess));
                               },
                               (Dictionary<string, object> responseFailure) =>
                               {
                                   Debug.Log("Push beat Notification failed to post:\n" + Json.Serialize(responseFailure));
                               });
    }

    /// <summary>
    /// Same early exit as sendPush. The heading names the sender, not the recipient, because
    /// hisname is overwritten with the current user's name.
    /// </summary>
    public void sendPushCrossed(string histoken, string hisname, string hislevel)
    {
        if ((histoken == PushNotificator.PushTag) || (gameConfigs.needPushFBCrossBeat == 0))
        {
            return;
        }

        // Needs a logged-in Parse user; the myname field wins, and GameStateManager.Username is
        // the fallback when it is absent.
        if (ParseUser.CurrentUser.ContainsKey("myname"))
        {
            hisname = ParseUser.CurrentUser["myname"].ToString();
        }
        else
        {
            hisname = GameStateManager.Username;
        }

        Debug.Log("sending sendPushCrossed " + histoken + " hisname=" + hisname);
        OneSignal.PostNotification(new Dictionary<string, object>()
    {
        {"contents", new Dictionary<string, string>() {{"en", "Crossed in Level " + hislevel}, }},
        {"headings", new Dictionary<string, string>() {{"en", hisname + " Crossed you!"}, }},
          {"include_player_ids", new List<string>() {histoken}},
    },
                               (Dictionary<string, object> responseSuccess) =>
                               {
                                   Debug.Log("Push Cross Notification posted successful! in-app alert.\n" + Json.Serialize(responseSuccess));
                               },
                               (Dictionary<string, object> responseFailure) =>
                               {
                                   Debug.Log("Push Cross Notification failed to post:\n" + Json.Serialize(responseFailure));
                               });
    }
    #endregion
}
