/// <summary>A locked kind of panel.</summary>
public class LockedPanel : PanelDefinition
{
}
