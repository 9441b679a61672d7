using UnityEngine;
using System.Collections.Generic;

/// <summary>One cell of the GameManager board: its piece, its panel and its neighbours.</summary>
public class Board
{
	public static bool IsShuffling;

	public GameManager gm;
	public int[] arrayRef;
	public GamePiece piece;
	public BoardPanel panel = new BoardPanel();
	public List<Board> allNeighbourBoards = new List<Board>();

	public PieceDefinition pd { get { return piece == null ? null : piece.pd; } }

	public Board(GameManager gm, int x, int y)
	{
		this.gm = gm;
		arrayRef = new int[] { x, y };
	}

	public Vector3 position { get { return new Vector3(arrayRef[0], arrayRef[1], 0); } }

	/// <summary>Destroys the piece whatever it is, then the board refills.</summary>
	public void forceDestroyBox()
	{
		if (piece == null)
			return;
		gm.destroyBox(this, true, piece.pd.scorePerCube);
		gm.settle();
	}

	/// <summary>A hit on the panel makes it a plain one.</summary>
	public void panelHit()
	{
		panel.pnd = null;
	}
}
