/*
 * Spawns a short-lived combo banner. displayCombo picks a skin prefab from the combo size and a
 * color-bomb flag, grows the banner upward from the origin, then shrinks it back and destroys it.
 * Start stores the instance in the static obj so other code can start the coroutine through it.
 */
using UnityEngine;
using System.Collections;

public class ComboPopUp : MonoBehaviour 
{

	Vector3 oriScale;
	Vector3  newSize;
	
	TextMesh combotxt;
	
	public GameObject [] skin;

	[HideInInspector]
	public int skinIndex;
	public static ComboPopUp obj;
	public static bool IsColorBombUsed;
	// Use this for initialization
	void Start () 
	{
		obj = this;
		combotxt = gameObject.GetComponent<TextMesh>();
		newSize = Vector3.Scale (oriScale,new Vector3(2.3f,2.3f,2.3f));
	}

	/// <summary>
	/// num above 6 is checked first and leaves IsColorBombUsed set, so the flag is consumed only
	/// when num is 6 or less. Random.Range on ints excludes the upper bound, so large combos use
	/// skin 2 or 3. A combo of 4 uses skin 0 and a combo of 5 uses skin 4. Any other size with no
	/// bomb spawns nothing.
	/// </summary>
	public IEnumerator displayCombo(int num)
	{
		GameObject comboObj = null;
		if(num > 6)
		{
			skinIndex = UnityEngine.Random.Range(2,4);
			comboObj = (GameObject)  Instantiate(skin[skinIndex],transform.position, Quaternion.identity);

			skinIndex = 0;
		}
		else if(IsColorBombUsed)
		{
			IsColorBombUsed = false;
			skinIndex = 1;
			comboObj = (GameObject) Instantiate(skin[skinIndex],transform.position, Quaternion.identity);
			skinIndex = 0;
		}
		else if(num == 4)
		{
			skinIndex = 0;
			comboObj = (GameObject) Instantiate(skin[skinIndex],transform.position, Quaternion.identity);
		}
		else if(num == 5)
		{
			skinIndex = 4;
			comboObj = (GameObject) Instantiate(skin[skinIndex],transform.position, Quaternion.identity);

			

			skinIndex = 0;
		}
		if(comboObj != null)
		{
			RPlayer.obj.PlaySource5Clip(2, 1000);

			comboObj.transform.localPosition = Vector3.zero + new Vector3(0,0,27);
			comboObj.transform.localScale = Vector3.zero;
			iTween.MoveTo (comboObj, iTween.Hash("y",8f,"time",0.7f,"islocal",true,"easetype","easeOutSine"));
			iTween.ScaleTo(comboObj, iTween.Hash("x",1.5f,"y",1.5f,"time",0.7f,"islocal",true,"easetype","easeOutSine"));
		}

		if(comboObj)
		Destroy(comboObj , 3f);
		yield return new WaitForSeconds(0.0f);
		if(comboObj)
		{
			// The 2-second delay holds the banner at full size before the 0.5-second shrink back
			// to y 0.
			iTween.MoveTo (comboObj, iTween.Hash("y",0,"time",0.5,"delay",2,"islocal",true,"easetype","linear","onComplete","AfterAnim","onCompleteTarget",gameObject));
			iTween.ScaleTo(comboObj, iTween.Hash("x",0f,"y",0f,"time",0.5f,"delay",2,"islocal",true,"easetype","easeOutSine"));
		}

		if(comboObj)
			Destroy (comboObj, 2.5f);

	}

	void AfterAnim()
	{
	}
	
}
