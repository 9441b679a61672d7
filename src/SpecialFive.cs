using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>Formed by a line of five; its power clears every piece of one colour.</summary>
public class SpecialFive : PieceDefinition
{
	public static SpecialFive mee;
	public GameObject FivepowerAnim;

	void Awake()
	{
		mee = this;
		isSpecial = true;
	}

	public override bool matchConditions(int xPos, int yPos, List<Board> linkedCubesX, List<Board> linkedCubesY, List<Board> linkedCubesTRBL, List<Board> linkedCubesTLBR)
	{
		return linkedCubesX.Count >= 5 || linkedCubesY.Count >= 5;
	}

	public override bool performPower(int[] arrayRef)
	{
		StartCoroutine(performSpecialFivePower_Footer(arrayRef, arrayRef, gm.lastDestroyed, gm.lastDestroyed, 0f, gm.lastDestroyed.slotNum, "Normal"));
		return true;
	}

	/// <summary>
	/// After delay, every piece of colour slotNum is cleared; mode "Hor", "Ver", "Bomb" or "VerHor"
	/// first turns them into those pieces, so their powers run as well. The pieces at arrayRef and
	/// arrayRef2 go too.
	/// </summary>
	public IEnumerator performSpecialFivePower_Footer(int[] arrayRef, int[] arrayRef2, GamePiece piece, GamePiece piece2, float delay, int slotNum, string mode)
	{
		yield return new WaitForSeconds(delay);
		ComboPopUp.IsColorBombUsed = true;
		List<Board> hit = new List<Board>();
		foreach (Board b in gm.board)
			if (b.piece != null && b.piece.slotNum == slotNum && b.piece.pd.isDestructible)
				hit.Add(b);
		for (int i = 0; i < hit.Count; i++)
		{
			PieceDefinition to = mode == "Hor" || (mode == "VerHor" && i % 2 == 0) ? HorizontalPiece.mee
				: mode == "Ver" || mode == "VerHor" ? VerticalPiece.mee : mode == "Bomb" ? BombPiece.mee : null;
			if (to != null)
				hit[i].piece.specialMe(to);
		}
		hit.Add(gm.iBoard(arrayRef));
		hit.Add(gm.iBoard(arrayRef2));
		gm.clearBoards(hit);
	}

	public void BlastFullBoard(int[] arrayRef)
	{
		gm.clearBoards(gm.rect(0, 0, gm.boardWidth - 1, gm.boardHeight - 1));
	}

	/// <summary>After delay the piece of master takes the colour the colour changer shows (ExtraPack.ColorPowerNumber).</summary>
	public void colorChange_arjun(int[] arrayRef, Board master, int slotNum, float delay, bool checkMatch)
	{
		StartCoroutine(changeColour(master, delay, checkMatch));
	}

	IEnumerator changeColour(Board master, float delay, bool checkMatch)
	{
		yield return new WaitForSeconds(delay);
		if (master.piece != null)
		{
			master.piece.slotNum = ExtraPack.ColorPowerNumber;
			master.piece.specialMe(master.piece.pd);
			if (checkMatch)
				gm.settle();
		}
	}
}
