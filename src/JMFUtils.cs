/// <summary>The scene's GameManager and WinningConditions, set in their Awake.</summary>
public class JMFUtils
{
	public static GameManager gm;
	public static WinningConditions wc;
}
