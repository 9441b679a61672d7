/*
 * A score-level version of the character controller. Start stores a heading 90 degrees from the
 * start yaw and, after 2 s, starts a coroutine that only waits a second and restarts itself.
 * IdleAnim fires "idle1" on every branch, and HappyAnim fires a random happy trigger. Celebrate
 * fires "celebrate1" and "walk" and starts walkAway, which after 3 s clears charIsIdle; Update
 * then eases the angles toward the stored heading and moves the character forward.
 * CheckCharacterState only logs the score target.
 */
using UnityEngine;
using System.Collections;

public class CharacterStateScoreLevel : MonoBehaviour 

{
	private bool charIsIdle;
	private Animator anim;
	int count;
	Vector3 posAngle;

	int randomIdle;
	int randomHappy;
	int randomCelebrate;

	void Start() {
		posAngle = new Vector3(transform.eulerAngles.x ,transform.eulerAngles.y + 90, transform.eulerAngles.z);	
		charIsIdle = true;
		print("====================== start called ");
		anim = GetComponent<Animator>();
		Invoke("StartAnimations", 2);
	}


	void Update() {
		if(!charIsIdle) {
			// Lerps the Euler angles component by component, e.g. yaw 0 toward 90 with t = 0.1
			// becomes 9 that frame.
			gameObject.transform.eulerAngles = (Vector3.Lerp(transform.eulerAngles, posAngle, Time.deltaTime * 5));
			transform.Translate(Vector3.forward * Time.deltaTime * 5);
		}
	}

	void StartAnimations () {
		if(!gameObject.activeInHierarchy){
			return;
		} else {
			StartCoroutine(StartAnimation());
		}
	}
	/// <summary>
	/// Sets no triggers; it only keeps restarting itself while the object is active.
	/// </summary>
	IEnumerator StartAnimation() {

		yield return new WaitForSeconds(1);
		StartCoroutine(StartAnimation());
	}
	public void IdleAnim(){
		if(charIsIdle)	{
			randomIdle = Random.Range(1, 4);
			if(randomIdle == 1){
				anim.SetTrigger("idle1");
			}
			else if(randomIdle ==2)	{
				anim.SetTrigger("idle1");
			}
			else if(randomIdle == 3) {
				anim.SetTrigger("idle1");
			}
			else{
				anim.SetTrigger("idle1");
			}
		}
	}
	
	public void HappyAnim(){
		if(charIsIdle){
			// Integer Random.Range excludes 4, so this gives 1 to 3.
			randomHappy = Random.Range(1, 4);
			Debug.Log("random animation :" + randomHappy);
			count = 0;
			if(randomHappy == 1){
				anim.SetTrigger("happy1");
			}
			else if(randomHappy ==2)	{
				anim.SetTrigger("happy2");
			}
			else if(randomHappy == 3) {
				anim.SetTrigger("happy3");
			}
			else{
				anim.SetTrigger("happy4");
			}

		}
	}
	
	public void Celebrate(){
		if(charIsIdle){
			count = 0;
			// Every branch sets "celebrate1" and then "walk"; the random number changes only when
			// walkAway is started relative to the triggers.
			randomCelebrate = Random.Range(1,4);
			if(randomCelebrate == 1){	
				StartCoroutine("walkAway");
				anim.SetTrigger("celebrate1");
				AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
				AnimatorClipInfo[] info = anim.GetCurrentAnimatorClipInfo(0);
				float seconds = info[0].clip.length * state.normalizedTime;
				Debug.Log("my time " + seconds);
				anim.SetTrigger("walk");
			}
			else if(randomCelebrate == 2){

			anim.SetTrigger("celebrate1");
				StartCoroutine("walkAway");
				anim.SetTrigger("walk");
			}
			else if (randomCelebrate == 3){

				anim.SetTrigger("celebrate1");
				StartCoroutine("walkAway");
				anim.SetTrigger("walk");
			}
			else{

				anim.SetTrigger("celebrate1");
				StartCoroutine("walkAway");
				anim.SetTrigger("walk");
			}
		}
	}
	public void CheckCharacterState(){

		Debug.Log ("call 3 match animation here");
		print ("score to reach " + WinningConditions.obj.scoreToReach);
	}

	/// <summary>
	/// After this, every method guarded by charIsIdle does nothing.
	/// </summary>
	IEnumerator walkAway () {
		yield return new WaitForSeconds(3);
		charIsIdle = false;
		print ("character state " + charIsIdle);
	}
}
