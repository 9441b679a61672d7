/// <summary>
/// Set when the skip-level button is on offer.
/// </summary>
public class BribeviaLogoAnim
{
	public static bool isSkipLeelbtn;
}
