// Stand-in for the Unity engine's Resources and TextAsset (UnityEngine): loads the game's data files shipped in the Resources folder; an image file loads as a Texture2D named after it.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string full = Path.Combine(dir, path);
			string folder = Path.GetDirectoryName(full);
			if (!Directory.Exists(folder)) return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(full) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(full)) continue;
				string ext = Path.GetExtension(file).ToLowerInvariant();
				if (ext == ".xml" || ext == ".txt" || ext == ".json" || ext == ".bytes")
					return new TextAsset { name = Path.GetFileName(full), text = File.ReadAllText(file) };
				if (ext == ".png" || ext == ".jpg")
					return new Texture2D { name = Path.GetFileName(full) };
				return new Object { name = Path.GetFileName(full) };
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f }; }
	}
}
