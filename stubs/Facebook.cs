// Stand-in for the Facebook SDK for Unity 7.x (Facebook.Unity): logged out (no access token) until the host or a
// test calls FB.HostLogIn; nothing is sent.
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void HostLogIn(string userId)
		{
			AccessToken.CurrentAccessToken = new AccessToken { UserId = userId, TokenString = "token-" + userId, ExpirationTime = DateTime.Now.AddDays(60) };
		}

		public static void HostLogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; internal set; }
		public string TokenString { get; internal set; }
		public DateTime ExpirationTime { get; internal set; }
	}
}
