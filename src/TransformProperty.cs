/// <summary>
/// Kind of ObjectCustom.transformPropery; src/ names no value.
/// </summary>
public enum TransformProperty
{
}
