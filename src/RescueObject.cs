/*
 * RescueEnd pauses this object's Animator, and PlayAfter turns it back on two seconds later.
 */
using UnityEngine;

public class RescueObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void RescueEnd()
    {
        this.GetComponent<Animator>().enabled = false;
        Invoke("PlayAfter",2.0f);
    }

    void PlayAfter()
    {
        this.GetComponent<Animator>().enabled = true;
    }
}
