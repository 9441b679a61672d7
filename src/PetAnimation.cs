/// <summary>
/// Which border panel sprite the board uses.
/// </summary>
public class PetAnimation
{
	public static int PanelIndex;
}
