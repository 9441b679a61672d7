using System.Collections.Generic;

/// <summary>Formed where a row line and a column line of three or more cross; clears the square around it.</summary>
public class BombPiece : PieceDefinition
{
	public static BombPiece mee;

	void Awake()
	{
		mee = this;
		isSpecial = true;
	}

	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR)
	{
		return linkedCubesX.Count >= 3 && linkedCubesY.Count >= 3 && linkedCubesX.Count < 5 && linkedCubesY.Count < 5;
	}

	public override bool performPower(int[] arrayRef)
	{
		doBombPower(arrayRef, 1);
		return true;
	}

	/// <summary>Clears the square of the given radius around arrayRef.</summary>
	public void doBombPower(int[] arrayRef, int radius)
	{
		gm.clearBoards(gm.rect(arrayRef[0] - radius, arrayRef[1] - radius, arrayRef[0] + radius, arrayRef[1] + radius));
	}

	/// <summary>Bomb with a line piece: clears three rows and three columns through each position.</summary>
	public void PerformWithHorizVert(int[] arrayRef, int[] arrayRef2)
	{
		List<Board> boards = new List<Board>();
		foreach (int[] r in new int[][] { arrayRef, arrayRef2 })
		{
			boards.AddRange(gm.rect(0, r[1] - 1, gm.boardWidth - 1, r[1] + 1));
			boards.AddRange(gm.rect(r[0] - 1, 0, r[0] + 1, gm.boardHeight - 1));
		}
		gm.clearBoards(boards);
	}
}
