/*
 * Plays one endlessly repeating iTween animation on this GameObject when it starts, using
 * inspector flags and values, and can stop it again. Start runs at most one kind: scale, rotate or
 * punch. They share the same Time and Delay fields. StopTween halts every tween on the object and
 * puts its rotation and scale back to the defaults.
 */
using UnityEngine;

public class All_LS_Animations : MonoBehaviour
{
    public bool isScale;
    public float ScaleX;
    public float ScaleY;
    public float ScaleZ;

    public bool isRotate;
    public float RotateX;
    public float RotateY;
    public float RotateZ;

    public bool isPunch;
    public float PunchX;
    public float PunchY;
    public float PunchZ;

    public string StartScale = "Give Scale values Here...";
    public string StartRotae = "Give Rotation values Here...";
    public string StartBloom = "Give Punch values Here...";

    public string TimeNDelay = "Give Time N Delay  values Here...";
    public float Time = 1.0f;
    public float Delay = 0.5f;



    // Use this for initialization
    void Start()
    {
        // Flags are checked in the order scale, rotate, punch, so if several are set only the
        // first one runs.
        if (isScale)
        {
            OnScale();
        }
        else if (isRotate)
        {
            OnRotate();
        }
        else if (isPunch)
        {
            OnPunch();
        }
    }
 

    void OnScale()
    {
        // ScaleBy multiplies the current local scale by the factors and pingPong plays the change
        // forward and back forever; for example, ScaleX 1.2 grows x by 20% and then shrinks it
        // back.
        iTween.ScaleBy(gameObject, iTween.Hash("x", ScaleX, "y", ScaleY, "z", ScaleZ, "time", Time, "delay", Delay, "easeType", iTween.EaseType.easeInOutSine, "islocal", true, "loopType", iTween.LoopType.pingPong));
    }
    public void OnRotate()
    {
        // Starting at the negated angles makes the ping-pong swing evenly around zero; for
        // example, RotateZ 15 swings between -15 and 15 degrees.
        gameObject.transform.eulerAngles = new Vector3 (-RotateX,-RotateY, -RotateZ);
        iTween.RotateTo(gameObject, iTween.Hash("x", RotateX, "y", RotateY, "z", RotateZ, "time", Time, "delay", Delay, "easeType", iTween.EaseType.easeInOutSine, "islocal", true, "loopType", iTween.LoopType.pingPong));
    }
    void OnPunch()
    {
        // Only the y punch value is passed, and loop repeats the punch after each pass.
        iTween.PunchScale (gameObject,iTween.Hash("y", PunchY, "time", Time, "delay", Delay,"islocal", true, "loopType", iTween.LoopType.loop));
    }


    public void StopTween()
    {
        // Rotation is reset to zero and scale to one, whatever the object started with.
        iTween.Stop(gameObject);
        gameObject.transform.eulerAngles = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
    }
       
  

}
