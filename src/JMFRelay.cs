/// <summary>Passes a click on a piece to its piece definition.</summary>
public class JMFRelay
{
	public static void onPieceClick(int x, int y)
	{
		Board b = JMFUtils.gm.iBoard(new int[] { x, y });
		if (b != null && b.pd != null)
			b.pd.onPlayerClick(b);
	}
}
