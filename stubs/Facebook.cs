// Stand-in for the Facebook SDK for Unity 7.x (Facebook.Unity): logged out (no access token) until the host or a
// test calls FB.HostLogIn; nothing is sent. The Graph call for "me" answers with the id and the name given at log-in.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		static string userName;

		public static void HostLogIn(string userId, string name = "")
		{
			AccessToken.CurrentAccessToken = new AccessToken { UserId = userId, TokenString = "token-" + userId, ExpirationTime = DateTime.Now.AddDays(60) };
			userName = name;
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			GraphResult result = new GraphResult();
			if (!IsLoggedIn)
				result.Error = "Not logged in";
			else if (method != HttpMethod.GET || query.Split('?')[0].Trim('/') != "me")
				result.Error = "Unsupported request: " + method + " " + query;
			else
				result.ResultDictionary = new Dictionary<string, object> { { "id", AccessToken.CurrentAccessToken.UserId }, { "name", userName } };
			if (callback != null)
				callback(result);
		}

		public static void HostLogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}
	}

	public enum HttpMethod { GET, POST, DELETE }

	public delegate void FacebookDelegate<T>(T result);

	public interface IGraphResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	class GraphResult : IGraphResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; internal set; }
		public string TokenString { get; internal set; }
		public DateTime ExpirationTime { get; internal set; }
	}
}
