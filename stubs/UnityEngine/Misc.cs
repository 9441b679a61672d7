// Stand-in for small parts of the Unity engine (UnityEngine): attributes, Debug, Time, WWW, and namespaces that the scripts import.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log(message); }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
	}

	// There is no network here: a request ends at once with an error.
	public sealed class WWW : YieldInstruction
	{
		public WWW(string url) { }
		public string error { get { return "No network"; } }
		public Texture2D texture { get { return null; } }
	}
}

namespace UnityEngine.UI
{
	internal static class Placeholder { }
}

namespace UnityEngine.SocialPlatforms
{
	internal static class Placeholder { }
}
