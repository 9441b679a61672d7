/// <summary>
/// Effect kinds that CustomAnimations.doAnim plays.
/// </summary>
public class animType
{
	public static int GLOBALDESTROY = 0;
	public static int ARROWH = 1;
	public static int ARROWV = 2;
	public static int BOMB = 3;
}
