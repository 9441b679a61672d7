/*
 * Plays a short five-power effect. Over about three seconds, the rays scale up in 0.5 s and then
 * shrink to zero starting at 2 s. At 1.5 s the first particle effect is swapped for the second.
 * Awake stores the latest instance in Instance so other code can reach destroyMe.
 */
using UnityEngine;

public class RotateFivePower : MonoBehaviour 
{

    public GameObject specialFiveObj;
    public GameObject raysRotating;
    public GameObject specialFiveParticleEffect1;
    public GameObject specialFiveParticleEffect2;
    public static RotateFivePower Instance;
    // Use this for initialization

    void Awake()
    {
        Instance = this;
    }
	void Start ()
    {
        specialFiveParticleEffect1.gameObject.SetActive(true);
        specialFiveParticleEffect2.gameObject.SetActive(false);

        iTween.ScaleTo(raysRotating.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "islocal", true, "delay", 0));
        iTween.ScaleTo(raysRotating.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1f, "islocal", true, "delay", 2));
        Invoke("ParticleChange", 1.5f);
    }

    void ParticleChange()
    {
        specialFiveParticleEffect1.gameObject.SetActive(false);
        specialFiveParticleEffect2.gameObject.SetActive(true);    
    }

    void Update()
    {
        // The spin is a fixed 18 degrees per frame, so its speed follows the frame rate.
        specialFiveObj.transform.Rotate(0,-18,0);
    }

    public void destroyMe()
    {
        if (gameObject)
        {
            Destroy(gameObject);
        }
    }
}
