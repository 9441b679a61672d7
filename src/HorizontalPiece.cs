/*
 * Marked special in Awake, so destroyBox runs its power, which force-clears the whole row through
 * clearBoards and then settles the board.
 */
using System.Collections.Generic;

/// <summary>Formed by a line of four in a row; clears its row.</summary>
public class HorizontalPiece : PieceDefinition
{
	public static HorizontalPiece mee;

	void Awake()
	{
		mee = this;
		isSpecial = true;
	}

	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR)
	{
		// Exactly four across qualifies; a line of five does not, and neither does a crossing
		// column of three or more.
		return linkedCubesX.Count == 4 && linkedCubesY.Count < 3;
	}

	public override bool performPower(int[] arrayRef)
	{
		doHorizontalPower(arrayRef);
		return true;
	}

	public void doHorizontalPower(int[] arrayRef)
	{
		gm.clearBoards(gm.rect(0, arrayRef[1], gm.boardWidth - 1, arrayRef[1]));
	}
}
