using UnityEngine;

/// <summary>A piece on a board: its definition, colour slot and the GameObject that shows it.</summary>
public class GamePiece
{
	public Board master;
	public PieceDefinition pd;
	public int slotNum;
	public GameObject thisPiece;

	public GamePiece(Board master, PieceDefinition pd, int slotNum)
	{
		this.master = master;
		this.pd = pd;
		this.slotNum = slotNum;
	}

	/// <summary>Creates the GameObject from the definition's skin for slotNum.</summary>
	public void spawn()
	{
		GameObject[] skins = pd.skin;
		if (skins != null && slotNum < skins.Length && skins[slotNum])
			thisPiece = Object.Instantiate(skins[slotNum]) as GameObject;
		else
			thisPiece = new GameObject("Piece" + slotNum);
		thisPiece.transform.parent = master.gm.transform;
		if (!thisPiece.GetComponent<PieceTracker>())
			thisPiece.AddComponent<PieceTracker>();
		place();
	}

	public void place()
	{
		thisPiece.transform.localPosition = master.position;
		thisPiece.GetComponent<PieceTracker>().arrayRef = master.arrayRef;
	}

	/// <summary>Turns this piece into one of another definition, keeping its colour slot.</summary>
	public void specialMe(PieceDefinition newPd)
	{
		if (thisPiece)
			Object.Destroy(thisPiece);
		pd = newPd;
		spawn();
		pd.onPieceCreated(this);
	}
}
