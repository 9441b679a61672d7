/// <summary>
/// Help demos; the ids in HelpManager.StartHelp's list are these values plus one.
/// </summary>
public enum HelpOf
{
	THREE_MATCH,
	HORIZONTAL,
	VERTICAL,
	T_SHAPE,
	L_SHAPE,
	FIVEPOWER,
	HORIZONTAL_USE,
	VERTICAL_USE,
	TORL_USE,
	FIVEPOWER_USE,
	HORIZ_VERT_MERGE,
	HORIZ_T_MERGE,
	VERT_T_MERGE,
	FIVE_H_MERGE,
	FIVE_V_MERGE,
	FIVE_T_MERGE
}
