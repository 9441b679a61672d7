/*
 * Puts friend profile icons on the level selection map while logged in to Facebook. Each friend in
 * parseScoreLoaderScript.CurrentPlayingFriends gets an icon with their profile picture, moved to
 * their current level by LController. At most one icon goes on each level. The list is read before
 * GetPlayersIDWithLevelforCrossLevelPush is called, so the friends used are those already loaded.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;
using System.Linq;

public class LsCam : MonoBehaviour
{
    public GameObject CustomProfile;
    public static LsCam Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowFriendsProfiles()
    {

        if (!FB.IsLoggedIn)
        {
            return;
        }


        List<string> _userIds = new List<string>();
        List<int> _levels = new List<int>();

        List<AppFriends> _frndsList = parseScoreLoaderScript.CurrentPlayingFriends;
		
        parseScoreLoaderScript.GetPlayersIDWithLevelforCrossLevelPush();

        if (_frndsList == null) return;

        for (int i = 0; i < _frndsList.Count; i++)
        {
            // Skipped friends are the player themself, friends on the level matching the player's
            // unlocked-levels value, and any level or user id already given an icon.
            if (_frndsList[i].FBUserID == AccessToken.CurrentAccessToken.UserId || _frndsList[i].CurrentLevel == PlayerPrefs.GetInt(StoreManager.levelsUnlockedStr) || _levels.Contains(_frndsList[i].CurrentLevel) || _userIds.Contains(_frndsList[i].FBUserID)) continue;
         

            _userIds.Add(_frndsList[i].FBUserID);
            _levels.Add(_frndsList[i].CurrentLevel);

            GameObject profileIcon = Instantiate(CustomProfile) as GameObject;
            profileIcon.name = "CustomProfile";

            profileIcon.GetComponent<FBFriendLevelSelection>().ProfilePic.material.mainTexture = FBMainMenu.Instance.GetProfilePic(_frndsList[i].FBUserID);
            LController.obj.MoveIcon(profileIcon, _frndsList[i].CurrentLevel);
        }

       
    }

}
