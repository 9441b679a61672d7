/*
 * Vertical drag scroller with inertia. On enable it hides storeCam and holds its own position for
 * 1 second, then shows the camera and starts reading the mouse. While the button is held, Slider
 * moves each frame by the vertical mouse movement scaled by 0.0053. After release the offset
 * decays by 5% per frame. Past maxTop or maxBottom, Slider is pulled back toward the limit with a
 * lerp. Mee exposes the instance statically.
 */
using UnityEngine;

public class SliderControllerNew : MonoBehaviour
{
	public static SliderControllerNew Mee;

	public Vector3 orignalPos;
	public GameObject storeCam;

	public bool isReady = false;
	public GameObject Slider;
	private float ydiff;
	private float initY;
	private float offset = 0;

	private float Maxlimit;
	private float Minlimit;

	public bool onpress = false;
	public bool isMoving = false;

	public int maxBottom;
	public float maxTop;
	void Awake()
	{	
		Mee = this;
		orignalPos = transform.localPosition;

	}

	void OnEnable()
	{
		storeCam.SetActive(false);
		isReady = false;
		Invoke("makeScrolerReady",1f);
	}

	void makeScrolerReady()
	{
		isReady = true;
		// Positions this object, not Slider, so the scroll position Slider keeps is unaffected.
		transform.localPosition = orignalPos;
		storeCam.SetActive(true);
	}

	void Update()
	{
		if(!isReady)
		{
			// Until ready, input is ignored and the position is re-pinned every frame.
			transform.localPosition = orignalPos;
			return;
		}
			
		if(Input.GetMouseButtonDown(0))
		{
			initY = Input.mousePosition.y;
			onpress = true;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			onpress = false;
		}

		if (onpress)
		{
			ydiff = Input.mousePosition.y - initY;
			initY = Input.mousePosition.y;
			// Example: a 100 pixel drag in one frame moves Slider by 0.53 units.
			offset = ydiff * 0.0053f;
		}
		else {
			// The decay is per frame, so it depends on frame rate: 0.53 falls to about 0.29 after
			// 12 frames.
			offset = offset *0.95f;
		}

		Slider.transform.localPosition = new Vector3(Slider.transform.localPosition.x, offset + Slider.transform.localPosition.y, Slider.transform.localPosition.z);
		// Each frame closes 10 * deltaTime of the gap to the limit, about a sixth at 60 fps. The
		// offset is still added first, so a continuing drag works against the pull.
		if (Slider.transform.localPosition.y >= maxTop) {
			Slider.transform.localPosition = Vector3.Lerp (Slider.transform.localPosition, new Vector3 (Slider.transform.localPosition.x, maxTop, Slider.transform.localPosition.z),  10f * Time.deltaTime);
		}
		
		if (Slider.transform.localPosition.y <= maxBottom) {
			Slider.transform.localPosition = Vector3.Lerp (Slider.transform.localPosition, new Vector3 (Slider.transform.localPosition.x, maxBottom, Slider.transform.localPosition.z),  10f * Time.deltaTime);
		}
	}

	/// <summary>
	/// Clearing isReady here makes the next enable wait the full second again.
	/// </summary>
	void OnDisable()
	{
		Slider.transform.localPosition = orignalPos;
		isMoving = false;
		onpress = false;
		isReady = false;
	}

}
