/*
 * Each time the object is enabled, it grows from zero and fades to full alpha over 0.25 s, then
 * fades out over 0.1 s.
 */
using UnityEngine;

public class ScaleOnEnable : MonoBehaviour
{

    void OnEnable()
    {
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 0.25f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.1f, "easetype", iTween.EaseType.linear, "delay", 0.25f));
    }

    void OnDisable()
    {
    }
}
