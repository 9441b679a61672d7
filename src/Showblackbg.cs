/*
 * Gives static access to one dimming sprite. Awake stores its object and renderer and hides it.
 * Showimagenow moves the sprite to z = Depthvalue and shows it, and Closeimagenow stops its tweens
 * and hides it. Calling either before Awake hits null statics.
 */
using UnityEngine;

public class Showblackbg : MonoBehaviour
{
	public static Showblackbg obj;
	public static GameObject thisobj;
	public static SpriteRenderer thisRend;
	/// <summary>
	/// Absolute world z applied on every show, with x and y left unchanged.
	/// </summary>
	public static int Depthvalue=-48;

	void Awake ()
	{
		thisRend= GetComponent<SpriteRenderer>();
		obj = this;
		thisobj = gameObject;
		thisRend.enabled=false;
	}

	public static void Showimagenow()
	{
		Vector3 pos = thisobj.transform.position;
		pos.z=Depthvalue;
		thisobj.transform.position=pos;
		thisRend.enabled= true;
	}
	
	public static void Closeimagenow()
	{
		iTween.Stop(thisobj);
		thisRend.enabled= false;
	}
}
