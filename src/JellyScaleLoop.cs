/*
 * Records the object's resting scale in Awake, and Checkscalevalues can refresh it later. Each
 * time the object is enabled, any running iTween is stopped and that scale is restored. When
 * AutomaticStart is set, loopIt is then called with a 1 second delay.
 */
using UnityEngine;

public class JellyScaleLoop : MonoBehaviour
{
	public enum Type
	{
		both,
		x,
		y,
		type4
	}
	public Type ScaleAxis;

	public bool AutomaticStart;

	public float startupDelay=0.5f;
	public float time=1.3f;

	private Vector3 orgScale=Vector3.one;
	public float scaleVal=0.1f;

	void Awake()
	{
		orgScale = transform.localScale;
	}

	void OnEnable()
	{
		iTween.Stop(gameObject);
		transform.localScale = orgScale;
	
		if(AutomaticStart)
		{
			Debug.Log (" loop scale now ");
			loopIt(1f);
		}
	}
	
	void OnDisable()
	{
	}

	public void loopIt(float _delay=0)
	{
	}

	/// <summary>
	/// Callers run this just before loopIt, so later OnEnable resets restore the scale the object
	/// had at that moment.
	/// </summary>
	public void Checkscalevalues()
	{
		orgScale = transform.localScale;
	}
}
