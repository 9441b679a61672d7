/// <summary>
/// Path kinds of PerabolicPath.FollowTarget.
/// </summary>
public enum MovePath
{
	Linear,
	Perabolic
}
