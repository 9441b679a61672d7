/// <summary>A treasure piece (tag "treasure"); it does not match.</summary>
public class TreasurePiece : PieceDefinition
{
	void Awake()
	{
		isDestructible = false;
	}
}
