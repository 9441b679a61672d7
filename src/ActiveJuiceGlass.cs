/*
 * Shows, for one slot in a row of glasses, the glass type that matches a gem in
 * WinningConditions.TargetRef, plus one character from a shared rotation. Start hides every type
 * and character child, turns on the character picked by the shared counter
 * AllGlasses.mee.currentCharacterNum and advances that counter. When AllGlasses calls
 * CheckForActiveObjects, activateObj runs a second later: it turns on the matching type and tells
 * the child JuiceGlass its object index. A second after that, slots 3 and 4 hide their whole glass
 * group until ShowGlass turns it back on.
 */
using UnityEngine;
using System;

public class ActiveJuiceGlass : MonoBehaviour
{

	GameManager gm;
	WinningConditions wc;
	        
	public GameObject[] allTypes;
	public GameObject EmptyGlass;
	/// <summary>
	/// Index into wc.TargetRef that this slot reads; values 3 and 4 also make HideGlass and
	/// ShowGlass act.
	/// </summary>
	public int currentId;
	public GameObject[] characters; 
	public  GameObject currentCharacter;

	/// <summary>
	/// Index into allTypes of the type activateObj turned on, kept so HideGlass and ShowGlass reach
	/// the same group.
	/// </summary>
	int GlassIndex;

	int randomCharacter;
		
void Awake(){
	if(GameObject.Find("GameManagerPanel")){
	gm = GameObject.Find("GameManagerPanel").GetComponent<GameManager>();
	wc = GameObject.Find("GameManagerPanel").GetComponent<WinningConditions>();
	}
}
	// Use this for initialization
	void Start () {
		if(wc.isGetTypesGame){
		for(int i = 0; i < allTypes.Length; i++){
			allTypes[i].SetActive(false);
		}
		}

		for(int j = 0; j < characters.Length;j++){
			characters[j].SetActive(false);
		}

		Debug.Log (characters.Length +  "=:characters:=" + AllGlasses.mee.currentCharacterNum);
		// The counter is read before it is advanced, e.g. with three characters and the counter at
		// 2 this slot shows characters[2] and the counter wraps to 0 for the next slot.
		characters[AllGlasses.mee.currentCharacterNum].SetActive(true);
	                                                                               
		if(gameObject.activeInHierarchy){
		currentCharacter = characters[AllGlasses.mee.currentCharacterNum].gameObject;
		}
		AllGlasses.mee.currentCharacterNum ++;
		if(AllGlasses.mee.currentCharacterNum >= characters.Length){
			AllGlasses.mee.currentCharacterNum = 0;
		}
	}
	
public void CheckForActiveObjects(){
	// Invoke calls by name, so activateObj must keep that exact name.
	Invoke ("activateObj", 1f);
	}

	void activateObj(){
		if(wc.isGetTypesGame && gameObject.activeInHierarchy){
		print ("after all obje " + wc.TargetRef.Count);
		print ("ater all length " +  GetComponentInParent<AllGlasses>().allGlasses.Length);
		// Gem names map to allTypes indices White 0, Purple 1, Orange 2, Yellow 3, Black 4, Red 5.
		// Each currentObjId expression cancels to a fixed number whatever the count: White 0,
		// Yellow 1, Black 2, Red 3, Orange 4, Purple 5; with six targets Red gives 6 - (6 - 3) =
		// 3. If no name matches, nothing is shown and GlassIndex keeps its earlier value.
		if(wc.TargetRef[currentId].name == "White_Gem(Clone)"){
			allTypes[0].SetActive(true);
			GlassIndex = 0;
			GetComponentInChildren<JuiceGlass>().currentObjId = wc.TargetRef.Count - wc.TargetRef.Count;
		}
		else if(wc.TargetRef[currentId].name == "Yellow_Gem(Clone)"){
			allTypes[3].SetActive(true);
			GlassIndex = 3;
			GetComponentInChildren<JuiceGlass>().currentObjId = wc.TargetRef.Count - (wc.TargetRef.Count - 1);
		}
	else if(wc.TargetRef[currentId].name == "Black_Gem(Clone)"){
			allTypes[4].SetActive(true);
			GlassIndex = 4;
			GetComponentInChildren<JuiceGlass>().currentObjId = wc.TargetRef.Count - (wc.TargetRef.Count - 2);
		}
	else if(wc.TargetRef[currentId].name == "Red_Gem(Clone)"){
			allTypes[5].SetActive(true);
			GlassIndex = 5;
			GetComponentInChildren<JuiceGlass>().currentObjId = wc.TargetRef.Count - (wc.TargetRef.Count - 3);
		}
	else if(wc.TargetRef[currentId].name == "Orange_Gem(Clone)"){
			allTypes[2].SetActive(true);
			GlassIndex = 2;
			GetComponentInChildren<JuiceGlass>().currentObjId = wc.TargetRef.Count - (wc.TargetRef.Count - 4);
		}
	else if(wc.TargetRef[currentId].name == "Purple_Gem(Clone)"){
			allTypes[1].SetActive(true);
			GlassIndex = 1;
			GetComponentInChildren<JuiceGlass>().currentObjId = wc.TargetRef.Count - (wc.TargetRef.Count - 5);
		}
	
		Invoke ("HideGlass",1f);
	}
	}

	void HideGlass(){
		if(currentId == 3 || currentId ==4){
			// Hides the parent of the shown type, which takes the whole glass group out of view,
			// not only that type.
			allTypes[GlassIndex].transform.parent.gameObject.SetActive(false);
			Debug.Log("GlassIndex ..." + GlassIndex);
		}
	}
	
	public void ShowGlass (){
	
		if(currentId == 3 || currentId ==4){
			allTypes[GlassIndex].transform.parent.gameObject.SetActive(true);
		}
	}
}
