// Stand-in for the Unity engine's Application, AsyncOperation and SceneManagement (UnityEngine): scene loads run through EngineHost.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.scene; } }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation { scene = levelName };
			Engine.loads.Add(op);
			return op;
		}

		/// <summary>
		/// Here OpenURL only records the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
		public static void Quit() { EngineHost.Quit = true; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Engine.scene }; }
	}
}
