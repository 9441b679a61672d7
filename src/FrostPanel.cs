/// <summary>A frost kind of panel.</summary>
public class FrostPanel : PanelDefinition
{
}
