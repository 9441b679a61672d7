using UnityEngine;

/// <summary>
/// The in-level character; on fox levels the boy does not animate.
/// </summary>
public class WillycharAnim : MonoBehaviour
{
	public static WillycharAnim obj;
	public bool isFoxLevel;

	void Awake ()
	{
		obj = this;
	}
}
