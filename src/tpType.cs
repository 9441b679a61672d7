/// <summary>
/// Indexes of the button sounds in RPlayer's clip arrays.
/// </summary>
public class tpType
{
	public static int godfather = 0;
	public static int cookie_bar = 0;
	public static int dressUp = 1;
}
