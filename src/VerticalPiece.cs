/*
 * Marked special in Awake, so destroyBox runs its power, which force-clears the whole column
 * through clearBoards and then settles the board.
 */
using System.Collections.Generic;

/// <summary>Formed by a line of four in a column; clears its column.</summary>
public class VerticalPiece : PieceDefinition
{
	public static VerticalPiece mee;

	void Awake()
	{
		mee = this;
		isSpecial = true;
	}

	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR)
	{
		// Exactly four down qualifies; a line of five does not, and neither does a crossing row of
		// three or more.
		return linkedCubesY.Count == 4 && linkedCubesX.Count < 3;
	}

	public override bool performPower(int[] arrayRef)
	{
		doVerticalPower(arrayRef);
		return true;
	}

	public void doVerticalPower(int[] arrayRef)
	{
		gm.clearBoards(gm.rect(arrayRef[0], 0, arrayRef[0], gm.boardHeight - 1));
	}
}
