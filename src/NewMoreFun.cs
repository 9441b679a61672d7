/*
 * A page that OpenMgPage shows by activating it. Each enable runs the base Open, and backClose
 * re-enables LController before closing. Awake registers the page as mee and then hides it.
 */
using UnityEngine;

public class NewMoreFun : PageAnimationBase {


	public GameObject[] New_MoreGames;
	public GameObject OpenPage;

	public static NewMoreFun mee = null;
	public static bool isShowing;

	void Awake()
	{
		mee = this;
		// Initialzepage runs while active, so it finds the jelly buttons.
		Initialzepage ();
		gameObject.SetActive (false);

	}

	void OnEnable()
	{
		Open (true,false);

	}
	
	public void OpenMgPage()
	{
		
		Debug.Log("----- OpenMGPage");
		gameObject.SetActive(true);


	}

	public void RandomImager(){

			// Integer range 0 to 4 picks one of the first five entries to show.
			for(int i = 0; i < 5; i ++){
			New_MoreGames[i].gameObject.SetActive(false);
			}
			
			int randNum = Random.Range(0,5);
			New_MoreGames[randNum].gameObject.SetActive(true);
	}

	public void checkBackButton() {
	}
	

	public override void backClose()
	{
		LController.isEnabled = true;
		
		Close (true);
	}
}
