using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A kind of piece, kept as a component beside the GameManager. The GameManager calls its virtual
/// members when a piece of this kind is created, destroyed, clicked, formed by a match, or when
/// the board is stable. pieceTypes[0] is the plain piece.
/// </summary>
public class PieceDefinition : MonoBehaviour
{
	public GameManager gm;
	public bool isDestructible = true;
	public bool isSpecial;
	public int scorePerCube = 10;
	public GameObject[] skin;

	public virtual void onPieceCreated(GamePiece gp) { }

	public virtual void onPieceDestroyed(GamePiece gp) { }

	/// <summary>Runs when a special piece of this kind is destroyed.</summary>
	public virtual bool performPower(int[] arrayRef) { return false; }

	/// <summary>True when the match through (xPos, yPos) forms a piece of this kind; the lists hold the line of equal pieces in each direction.</summary>
	public virtual bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR) { return false; }

	public virtual void onPlayerClick(Board board) { }

	public virtual void onBoardStabilize(Board board) { }
}
