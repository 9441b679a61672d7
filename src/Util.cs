/// <summary>
/// Facebook helpers.
/// </summary>
public class Util
{
	public static string GetPictureURL(string facebookID)
	{
		return "https://graph.facebook.com/" + facebookID + "/picture?width=128&height=128";
	}
}
