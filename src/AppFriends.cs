/// <summary>
/// A Facebook friend who plays, with the level that friend has unlocked.
/// </summary>
public class AppFriends
{
	public string FBUserID;
	public int CurrentLevel;
}
