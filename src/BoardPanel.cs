/// <summary>The panel under a board cell; pnd null is a plain panel.</summary>
public class BoardPanel
{
	public PanelDefinition pnd;
}
