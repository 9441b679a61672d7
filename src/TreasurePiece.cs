/// <summary>A treasure piece (tag "treasure"); it does not match, falls into the cells cleared beneath it and leaves the board from the bottom row, where WinningConditions.pieceCleared collects it.</summary>
public class TreasurePiece : PieceDefinition
{
	void Awake()
	{
		isDestructible = false;
	}

	public override void onPieceCreated(GamePiece gp)
	{
		gp.thisPiece.tag = "treasure";
		JMFUtils.wc.treasureList.Add(gp);
	}

	public override void onBoardStabilize(Board board)
	{
		if (board.arrayRef[1] == 0)
			board.forceDestroyBox();
	}
}
