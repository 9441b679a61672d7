/// <summary>
/// Kind of ObjectCustom.direction; src/ names no value.
/// </summary>
public enum Direction
{
}
