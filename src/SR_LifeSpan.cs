/*
 * Sets StartEffect on the Animator whenever the object is enabled. The object destroys itself once
 * layer 0 enters the state named Complete.
 */
using UnityEngine;

public class SR_LifeSpan : MonoBehaviour
{
    Animator anim;

    void Awake()
    {
        anim = gameObject.GetComponent<Animator>();
    }

    void OnEnable()
    {
        anim.SetBool("StartEffect", true);
    }

    // Update is called once per frame
    void Update()
    {
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Complete"))
        {
            Destroy(gameObject);
        }
    }

    void stopAnim()
    {
        anim.SetBool("StartEffect", false);
        print("stop anim");
    }
}
