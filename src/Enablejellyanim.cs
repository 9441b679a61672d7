/*
 * Plays a staggered entrance for a fixed set of objects. Start slides Allobjs[2] to local x 0 and
 * then starts one coroutine per object. Each coroutine waits that object's Alltimers entry and
 * then hands the object to its JellyScaleLoop and Animator. Showmenu then activates objects 0 to 6
 * and has each pop in from zero scale, followed by a punch. Allobjs needs at least seven entries,
 * and Alltimers needs at least as many entries as Allobjs.
 */
using UnityEngine;
using System.Collections;

public class Enablejellyanim : MonoBehaviour
{
	public GameObject[] Allobjs;
	public float[] Alltimers;

	void Start ()
	{
		// Index 2 starts sliding at 0.5s and finishes at 0.65s, while its scale-in from zero runs
		// from 0.9s (see Showmenu).
		iTween.MoveTo(Allobjs[2],iTween.Hash("x",0,"time",0.15,"delay",0.5,"islocal",true));
		// Alltimers is read with the same index as Allobjs, so a shorter Alltimers throws
		// IndexOutOfRangeException partway through the loop.
		for(int i=0;i<Allobjs.Length;i++)
		{
			StartCoroutine(Playnow(Allobjs[i],Alltimers[i]));
		}
		Showmenu();

	}

	/// <summary>
	/// Each punch starts 0.5s after its scale-in begins, which is when the 0.5s scale-in ends. For
	/// example, object 1 grows from 0.7s to 1.2s and punches from 1.2s. Object 0 punches with 0.15
	/// instead of 0.5.
	/// </summary>
	void Showmenu()
	{
		Allobjs[0].SetActive(true);
		iTween.ScaleFrom(Allobjs[0].gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5,"delay",0.5,"easetype","easeoutback"));
		iTween.PunchScale(Allobjs[0],iTween.Hash("x",0.15,"y",-0.15,"time",0.5,"delay",1,"islocal",true,"easetype","easeoutback"));

		Allobjs[1].SetActive(true);
		iTween.ScaleFrom(Allobjs[1].gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5,"delay",0.7,"easetype","easeoutback"));
		iTween.PunchScale(Allobjs[1],iTween.Hash("x",0.5,"y",-0.5,"time",0.5,"delay",1.2,"islocal",true,"easetype","easeoutback"));
		
		Allobjs[2].SetActive(true);
		iTween.ScaleFrom(Allobjs[2].gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5,"delay",0.9,"easetype","easeoutback"));
		iTween.PunchScale(Allobjs[2],iTween.Hash("x",0.5,"y",-0.5,"time",0.5,"delay",1.4,"islocal",true,"easetype","easeoutback"));
		
		Allobjs[3].SetActive(true);
		iTween.ScaleFrom(Allobjs[3].gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5,"delay",1.25,"easetype","easeoutback"));
		iTween.PunchScale(Allobjs[3],iTween.Hash("x",0.5,"y",-0.5,"time",0.5,"delay",1.75,"islocal",true,"easetype","easeoutback"));
		
		Allobjs[4].SetActive(true);
		iTween.ScaleFrom(Allobjs[4].gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5,"delay",1.3,"easetype","easeoutback"));
		iTween.PunchScale(Allobjs[4],iTween.Hash("x",0.5,"y",-0.5,"time",0.5,"delay",1.8,"islocal",true,"easetype","easeoutback"));
		
		Allobjs[5].SetActive(true);
		iTween.ScaleFrom(Allobjs[5].gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5,"delay",1.35,"easetype","easeoutback"));
		iTween.PunchScale(Allobjs[5],iTween.Hash("x",0.5,"y",-0.5,"time",0.5,"delay",1.9,"islocal",true,"easetype","easeoutback"));
		
		Allobjs[6].SetActive(true);
		iTween.ScaleFrom(Allobjs[6].gameObject,iTween.Hash("scale",Vector3.zero,"time",0.5,"delay",1.4,"easetype","easeoutback"));
		iTween.PunchScale(Allobjs[6],iTween.Hash("x",0.5,"y",-0.5,"time",0.5,"delay",1.9,"islocal",true,"easetype","easeoutback"));
	}

	/// <summary>
	/// Checkscalevalues runs before loopIt, so the scale stored in JellyScaleLoop is whatever the
	/// object has at the end of the wait. Objects without a JellyScaleLoop or an Animator skip that
	/// step.
	/// </summary>
	IEnumerator Playnow(GameObject obj,float sec)
	{
		yield return new WaitForSeconds(sec);
		if(obj.GetComponent<JellyScaleLoop>())
		{
			obj.GetComponent<JellyScaleLoop>().Checkscalevalues();
			obj.GetComponent<JellyScaleLoop>().loopIt();
		}
		if(obj.GetComponent<Animator>())
		obj.GetComponent<Animator>().enabled=true;

	}
}
