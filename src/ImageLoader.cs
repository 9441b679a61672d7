using UnityEngine;

/// <summary>
/// Keeps the scene load started from a push so it can be followed.
/// </summary>
public class ImageLoader : MonoBehaviour
{
	public static ImageLoader mee;
	public AsyncOperation AsyncOperationObj;

	void Awake()
	{
		mee = this;
	}
}
