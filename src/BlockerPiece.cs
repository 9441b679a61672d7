/// <summary>A piece that neither moves nor matches; only powers and boosters remove it.</summary>
public class BlockerPiece : PieceDefinition
{
	void Awake()
	{
		isDestructible = false;
	}
}
