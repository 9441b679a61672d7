/*
 * Drives one character's Animator in a glass slot. After a random 0 to 2 second wait, a coroutine
 * ticks once a second: it fires a random idle trigger on each tick and "sad" on the 60th tick
 * while the character is idle. HappyAnim, DrinkJuice and Celebrate restart that tick count.
 * DrinkJuice leads to Celebrate 4.167 s later, which fires a celebrate trigger and "walk".
 * walkAway then clears charIsIdle three seconds on, so Update turns the character and moves it
 * away. MoveChar and IdleChar set the facing used while AllGlasses walks the character between
 * slots.
 */
using UnityEngine;
using System.Collections;

public class CharacterState : MonoBehaviour 
	
{
	    bool charIsIdle;
		public Animator anim;
		int count;
		Vector3 posAngle;
		Vector3 initAngle;
		int animStartTime;
		
		int randomIdle;
		int randomHappy;
		int randomCelebrate;
		
		void Start() {
			initAngle = new Vector3(transform.eulerAngles.x ,transform.eulerAngles.y, transform.eulerAngles.z);
			// Heading the character turns toward once it stops being idle: its start yaw plus 90
			// degrees.
			posAngle = new Vector3(transform.eulerAngles.x ,transform.eulerAngles.y + 90, transform.eulerAngles.z);	
			charIsIdle = true;
			anim = GetComponent<Animator>();
			animStartTime = Random.Range(0,3);
			Invoke("StartAnimations", animStartTime);
		}


		void Update() {
			if(!charIsIdle) {
				// Lerp with t = deltaTime * 5, about 0.083 at 60 frames a second, closes part of
				// the gap each frame; Translate moves 5 units a second along the character's own
				// forward axis.
				gameObject.transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(posAngle), Time.deltaTime * 5);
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
		IEnumerator StartAnimation() {
			count ++;
			// Fires only when count equals exactly 60, so "sad" plays once per 60 idle ticks after
			// each reset.
			if(count == 60 && charIsIdle){
				anim.SetTrigger("sad");
			}
			yield return new WaitForSeconds(1);
			IdleAnim();
			// Each tick starts the next one after its wait, so the ticks keep going while the
			// object stays active.
			StartCoroutine(StartAnimation());
		}

		public void IdleAnim(){
			if(charIsIdle){
				// Integer Random.Range excludes the upper bound, so this gives 1, 2 or 3.
				randomIdle = Random.Range(1, 4);
				if(randomIdle == 1){
					anim.SetTrigger("idle1");
				}
				else if(randomIdle ==2)	{
					anim.SetTrigger("idle2");
				}
				else if(randomIdle == 3) {
					anim.SetTrigger("idle3");
				}
				else{
					anim.SetTrigger("idle1");
				}
			}
		}
		
		public void HappyAnim(){
			if(charIsIdle){
				// Gives 1 to 4, one value per happy trigger.
				randomHappy = Random.Range(1, 5);
				count = 0;
				print("random happy is " + randomHappy);
				if(randomHappy == 1){
					anim.SetTrigger("happy1");
				}
				else if(randomHappy ==2)	{
					anim.SetTrigger("happy2");
				}
				else if(randomHappy == 3) {
					anim.SetTrigger("happy3");
				}
				else if(randomHappy == 4) {
					anim.SetTrigger("happy4");
				}
				else{
					anim.SetTrigger("happy1");
				}
			}
		}
		
		public void DrinkJuice() {
			if(charIsIdle){
				count = 0;
				anim.SetTrigger("Drink");
				// Invoke by name after 4.167 s; Celebrate checks charIsIdle again when it runs.
				Invoke("Celebrate",4.167f);
			}
		}
	
		public void Celebrate(){
			if(charIsIdle){
			count = 0;
			randomCelebrate = Random.Range(1,5);

				if(randomCelebrate == 1){
					StartCoroutine("walkAway");
					anim.SetTrigger("celebrate1");
					AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
					AnimatorClipInfo[] info = anim.GetCurrentAnimatorClipInfo(0);
					float seconds = info[0].clip.length * state.normalizedTime;
					anim.SetTrigger("walk");
				}
				else if(randomCelebrate == 2){
					anim.SetTrigger("celebrate2");
					StartCoroutine("walkAway");
					anim.SetTrigger("walk");
				}else if(randomCelebrate == 3){
					anim.SetTrigger("celebrate3");
					StartCoroutine("walkAway");
					anim.SetTrigger("walk");
				} else if(randomCelebrate == 4){
					anim.SetTrigger("celebrate4");
					StartCoroutine("walkAway");
					anim.SetTrigger("walk");
				} else if(randomCelebrate == 5){
					anim.SetTrigger("celebrate5");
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
	
		/// <summary>
		/// Once charIsIdle is false, IdleAnim, HappyAnim, DrinkJuice and Celebrate do nothing, and
		/// "sad" no longer fires.
		/// </summary>
		IEnumerator walkAway () {
			yield return new WaitForSeconds(3);
			charIsIdle = false;
		}
		
	public void MoveChar()
    {
        gameObject.transform.eulerAngles = new Vector3(0,-90 ,0);
        Debug.Log("Char rotation:=" + gameObject.transform.rotation);
        if (anim != null)
        {

            anim.SetTrigger("walk");
        }
    }

    public void IdleChar()
    {
        gameObject.transform.eulerAngles = new Vector3(0, -180, 0);
        Debug.Log("Char rotation 111 :=" + gameObject.transform.rotation);
        anim.SetTrigger("idle3");
    }
	}
