/// <summary>The second kind of treasure piece; it does not match.</summary>
public class TreasurePieceSecond : PieceDefinition
{
	void Awake()
	{
		isDestructible = false;
	}
}
