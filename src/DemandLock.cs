/// <summary>
/// Popup telling that on-demand levels open after level 15. It opens when activated; back closes it.
/// </summary>
public class DemandLock : Ach_unlock
{
	public static DemandLock Instance;

	protected override void Awake ()
	{
		Instance = this;
		base.Awake ();
	}
}
