/// <summary>
/// Popup telling that on-demand levels are open. It opens when activated; back closes it.
/// </summary>
public class DemandUnlock : Ach_unlock
{
	public static DemandUnlock Instance;

	protected override void Awake ()
	{
		Instance = this;
		base.Awake ();
	}
}
