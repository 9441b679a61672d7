/// <summary>
/// Screen positions for the design resolution. Nothing is drawn here, so a design x is used as it
/// is.
/// </summary>
public class UIResolutionSet
{
	public static float newPosX (float x)
	{
		return x;
	}
}
