/*
 * Inspector-editable record of a GameObject, transform property, direction and bounded multiplier.
 */
using UnityEngine;

[System.Serializable]
public class ObjectCustom
{
	public GameObject MainObject;
	public TransformProperty transformPropery; 
	public  Direction direction;
	[Range(-10f, 10f)]
	public float Multiply;
}
