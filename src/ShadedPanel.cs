/// <summary>A shaded kind of panel.</summary>
public class ShadedPanel : PanelDefinition
{
}
