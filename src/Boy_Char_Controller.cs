/*
 * Plays boy animations through Animator triggers, either one named trigger or a random pick. Awake
 * sets the static obj, and Start replaces the assigned animator with one on the same object if
 * there is one.
 */
using UnityEngine;

public class Boy_Char_Controller : MonoBehaviour { 
	
	bool isAnimating = false;
	
	public Animator animator;
	public AnimName SelectAnimation ;
	
	public static Boy_Char_Controller obj;
	void Awake(){
		obj = this;
	}
	
	void Start () {
		if(gameObject.GetComponent<Animator>()) { animator = gameObject.GetComponent<Animator>();}
	}
	
	public void ShowBoyAnimation(string Anim ="Anim",bool rand = false) {
		// Nothing plays without an animator or on a fox level, and WillycharAnim.obj must be set.
		// Random.Range(0,5) gives 0 to 4, so each of the five triggers has a 1 in 5 chance.
		if((animator && ! WillycharAnim.obj.isFoxLevel) && !rand)  {
			animator.SetTrigger(Anim);
		}
		else if ( animator && ! WillycharAnim.obj.isFoxLevel && rand) {
			int i = Random.Range(0,5);
			if(i==0) {
				animator.SetTrigger("Thinking");
			}else  if(i==1) {
				animator.SetTrigger("HappyDance2");
			}else  if(i==2) {
				animator.SetTrigger("Hello");
			}else  if(i==3) {
				animator.SetTrigger("HappyDance");
			}else {
				animator.SetTrigger("Clap");
			}
		}
	}
	
	void DoingAnim() {
		isAnimating = true;
	}
	
	void AfterAnim() {
		isAnimating = false;
	}
	
	void ResetPosi(){
		AfterAnim();
	}
	
	
	public enum AnimName {
		Idle,HappyDnace,HappyDance2,Hello
	};
}
