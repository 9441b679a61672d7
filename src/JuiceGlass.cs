using UnityEngine;

/// <summary>
/// A juice glass; currentObjId is the gem colour it collects (0 white, 1 yellow, 2 black, 3 red,
/// 4 orange, 5 purple).
/// </summary>
public class JuiceGlass : MonoBehaviour
{
	public int currentObjId;
}
