// Stand-in for the Parse SDK for Unity 1.x (namespace Parse), with the server kept in memory in this process:
// users sign up and log in (or log in through a linked Facebook id), objects save, fetch and increment, a user query
// finds saved users by equal values, analytics events are taken and dropped. Every call does
// its work at once and returns a finished Task; its ContinueWith runs the continuation at once on the caller's thread
// (an exception there is kept in the returned task, as the TPL does).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseTask : Task
	{
		public ParseTask(Action action) : base(action)
		{
			RunSynchronously();
		}

		public new Task ContinueWith(Action<Task> continuationAction)
		{
			return Continue<Task>(this, continuationAction);
		}

		internal static Task Continue<T>(T task, Action<T> continuationAction)
		{
			try
			{
				continuationAction(task);
				return CompletedTask;
			}
			catch (Exception e)
			{
				return FromException(e);
			}
		}
	}

	public class ParseTask<T> : Task<T>
	{
		public ParseTask(Func<T> function) : base(function)
		{
			RunSynchronously();
		}

		public new Task ContinueWith(Action<Task<T>> continuationAction)
		{
			return ParseTask.Continue<Task<T>>(this, continuationAction);
		}
	}

	class ParseRow
	{
		public string ClassName, Password, FacebookId;
		public DateTime UpdatedAt;
		public Dictionary<string, object> Data = new Dictionary<string, object>();
	}

	public class ParseObject
	{
		internal static readonly Dictionary<string, ParseRow> Rows = new Dictionary<string, ParseRow>();
		static int lastId;
		internal Dictionary<string, object> data = new Dictionary<string, object>();
		readonly Dictionary<string, long> increments = new Dictionary<string, long>();

		public ParseObject(string className)
		{
			ClassName = className;
		}

		internal string ClassName { get; private set; }
		internal string ObjectId { get; set; }
		public DateTime? UpdatedAt { get; internal set; }

		public object this[string key]
		{
			get { return data[key]; }
			set { data[key] = value; increments.Remove(key); }
		}

		public bool ContainsKey(string key)
		{
			return data.ContainsKey(key);
		}

		public T Get<T>(string key)
		{
			object v = data[key];
			return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
		}

		public void Increment(string key)
		{
			long d;
			data[key] = (data.ContainsKey(key) ? Convert.ToInt64(data[key]) : 0L) + 1L;
			increments[key] = (increments.TryGetValue(key, out d) ? d : 0L) + 1L;
		}

		public ParseTask SaveAsync()
		{
			return new ParseTask(() => { Save(); });
		}

		internal ParseRow Row
		{
			get { ParseRow row; return ObjectId != null && Rows.TryGetValue(ObjectId, out row) ? row : null; }
		}

		internal ParseRow Save()
		{
			ParseRow row = Row;
			if (row == null)
			{
				row = new ParseRow { ClassName = ClassName };
				ObjectId = "obj" + (++lastId);
				Rows[ObjectId] = row;
			}
			foreach (string key in new List<string>(data.Keys))
			{
				long d;
				if (increments.TryGetValue(key, out d) && row.Data.ContainsKey(key))
					data[key] = Convert.ToInt64(row.Data[key]) + d;
				row.Data[key] = data[key];
			}
			increments.Clear();
			// DateTime.Now gives local time here, while the Parse server stamps updatedAt in UTC.
			UpdatedAt = row.UpdatedAt = DateTime.Now;
			return row;
		}

		internal void Fetch()
		{
			ParseRow row = Row;
			if (row == null) throw new InvalidOperationException("The object was never saved.");
			foreach (KeyValuePair<string, object> kv in row.Data) data[kv.Key] = kv.Value;
			increments.Clear();
			UpdatedAt = row.UpdatedAt;
		}

		internal static ParseObject FromRow(string id, ParseRow row)
		{
			ParseObject o = row.ClassName == "_User" ? new ParseUser() : new ParseObject(row.ClassName);
			o.ObjectId = id;
			o.Fetch();
			return o;
		}
	}

	public class ParseUser : ParseObject
	{
		string password;

		public ParseUser() : base("_User")
		{
		}

		public static ParseUser CurrentUser { get; internal set; }

		public static ParseQuery<ParseUser> Query
		{
			get { return new ParseQuery<ParseUser>("_User"); }
		}

		public string Username
		{
			get { return data.ContainsKey("username") ? (string)data["username"] : null; }
			set { data["username"] = value; }
		}

		public string Password
		{
			set { password = value; }
		}

		public ParseTask SignUpAsync()
		{
			return new ParseTask(() =>
			{
				if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(password)) throw new InvalidOperationException("Username and password are needed to sign up.");
				// A taken name throws InvalidOperationException in this stub; the Parse SDK fails
				// the task with a ParseException whose code is UsernameTaken.
				if (FindUser("username", Username) != null) throw new InvalidOperationException("Username " + Username + " is already taken.");
				Save().Password = password;
				CurrentUser = this;
			});
		}

		public static ParseTask<ParseUser> LogInAsync(string username, string password)
		{
			return new ParseTask<ParseUser>(() =>
			{
				string id = FindUser("username", username);
				// A failed login throws InvalidOperationException in this stub; the Parse SDK
				// reports it as a ParseException with code ObjectNotFound.
				if (id == null || Rows[id].Password != password) throw new InvalidOperationException("Invalid login parameters.");
				return CurrentUser = (ParseUser)FromRow(id, Rows[id]);
			});
		}

		internal static string FindUser(string key, string value)
		{
			foreach (KeyValuePair<string, ParseRow> kv in Rows)
			{
				object v;
				if (kv.Value.ClassName != "_User") continue;
				if (key == "facebook" ? kv.Value.FacebookId == value : kv.Value.Data.TryGetValue(key, out v) && Equals(v, value)) return kv.Key;
			}
			return null;
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly List<KeyValuePair<string, object>> where = new List<KeyValuePair<string, object>>();

		internal ParseQuery(string className)
		{
			this.className = className;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			ParseQuery<T> q = new ParseQuery<T>(className);
			q.where.AddRange(where);
			q.where.Add(new KeyValuePair<string, object>(key, value));
			return q;
		}

		public ParseTask<IEnumerable<T>> FindAsync()
		{
			return new ParseTask<IEnumerable<T>>(() =>
			{
				List<T> found = new List<T>();
				foreach (KeyValuePair<string, ParseRow> kv in ParseObject.Rows)
				{
					if (kv.Value.ClassName != className) continue;
					bool match = true;
					foreach (KeyValuePair<string, object> w in where)
					{
						object v;
						match &= kv.Value.Data.TryGetValue(w.Key, out v) && Equals(v, w.Value);
					}
					if (match) found.Add((T)ParseObject.FromRow(kv.Key, kv.Value));
				}
				return found;
			});
		}
	}

	public static class ParseExtensions
	{
		public static ParseTask<T> FetchAsync<T>(this T obj) where T : ParseObject
		{
			return new ParseTask<T>(() =>
			{
				obj.Fetch();
				return obj;
			});
		}
	}

	public static class ParseFacebookUtils
	{
		public static bool IsLinked(ParseUser user)
		{
			return user.Row != null && user.Row.FacebookId != null;
		}

		public static ParseTask LinkAsync(ParseUser user, string facebookId, string accessToken, DateTime tokenExpiration)
		{
			return new ParseTask(() =>
			{
				string other = ParseUser.FindUser("facebook", facebookId);
				if (other != null && other != user.ObjectId) throw new InvalidOperationException("This Facebook account is already linked to another user.");
				user.Save().FacebookId = facebookId;
			});
		}

		public static ParseTask<ParseUser> LogInAsync(string facebookId, string accessToken, DateTime tokenExpiration)
		{
			return new ParseTask<ParseUser>(() =>
			{
				string id = ParseUser.FindUser("facebook", facebookId);
				if (id != null) return ParseUser.CurrentUser = (ParseUser)ParseObject.FromRow(id, ParseObject.Rows[id]);
				ParseUser user = new ParseUser { Username = Guid.NewGuid().ToString("N") };
				user.Save().FacebookId = facebookId;
				return ParseUser.CurrentUser = user;
			});
		}
	}

	public static class ParseAnalytics
	{
		public static ParseTask TrackEventAsync(string name, IDictionary<string, string> dimensions)
		{
			return new ParseTask(() => { });
		}
	}
}
