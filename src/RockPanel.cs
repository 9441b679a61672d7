/// <summary>A rock kind of panel.</summary>
public class RockPanel : PanelDefinition
{
}
