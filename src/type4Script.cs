using UnityEngine;

/// <summary>
/// Cycles five sprites every half second.
/// </summary>
public class type4Script : MonoBehaviour {
	public Sprite[] type4SpirteList;
	int textureCount;
	// Use this for initialization
	void Start () {
		textureCount = 1;
		Invoke("changeTexture",0.5f);
	}


	public void changeTexture(){
		transform.gameObject.GetComponent<SpriteRenderer>().sprite = type4SpirteList[textureCount];
		// Indices run 1 to 4, then 0, so the list needs at least five sprites.
		if(textureCount<4){
			textureCount+=1;	
		}else{
			textureCount =0;
		}
		Invoke("changeTexture",0.5f);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
