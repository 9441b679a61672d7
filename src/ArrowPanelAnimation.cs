/*
 * Scrolls the texture offset of one material on this renderer every physics step, so the surface
 * seems to slide: vertically when front is set, otherwise horizontally, with backward or ToLeft
 * reversing the direction.
 */
using UnityEngine;

public class ArrowPanelAnimation : MonoBehaviour
{
	public bool ToLeft;
	public bool StartAnimation=true;
	public bool backward;
	public bool front;
	public float AnimationSpeed = 1.0f;
	
	public float offset;
	
	public int indexValue;
	
	void FixedUpdate ()
	{
		// The offset comes from the time since start, so it grows without bound; for example,
		// speed 2 at 3 seconds gives 6.
		offset = Time.time * AnimationSpeed;
		if (front)
		{
			if (backward) {
				offset *= -1;
			}
			// Only the y component changes; x is kept from the material's current offset.
			GetComponent<Renderer>().materials[indexValue].mainTextureOffset = new Vector2(GetComponent<Renderer>().materials[indexValue].mainTextureOffset.x, offset);
			if (offset >= 10f || offset <= (-10f))
			{
				offset = 0;
			}
		}
		else
		{
			if (ToLeft) {
				offset *= -1;
			}
			GetComponent<Renderer>().materials[indexValue].mainTextureOffset = new Vector2(offset, GetComponent<Renderer>().materials[indexValue].mainTextureOffset.y);
			if (offset >= 10f || offset <= (-10f))
			{
				offset = 0;
			}
		}

	}
}
