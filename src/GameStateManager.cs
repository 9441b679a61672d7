using UnityEngine;

/// <summary>
/// The player's Facebook name and picture, set by FBMainMenu on log-in.
/// </summary>
public class GameStateManager
{
	public static string Username = string.Empty;
	public static Texture UserTexture;
}
