/*
 * Shows one character from AllChar at this spawner. The static CharNo is shared by every instance
 * and advances by one on each Start, wrapped to AllChar's length, so spawners take characters in
 * turn: with three entries and CharNo at 0, successive spawners use 1, 2, then 0. Normal spawners
 * instantiate a copy at this transform, and tree spawners activate and reparent the listed object
 * itself.
 */
using UnityEngine;

public class InstanceMiniChar : MonoBehaviour 
{
	public GameObject [] AllChar;
	public static int CharNo=0;
	public bool isTreeChar;

	public float Scaleval;
	// Use this for initialization
	void Start () 
	{
		// Every entry is hidden first, so in tree mode only the chosen object ends up active.
		for(var j = 0 ; j < AllChar.Length ; j++)
		{
			AllChar[j].SetActive(false);
		}
		CharNo++;
		if(AllChar.Length > 0)
			CharNo %= AllChar.Length;
		
		if(AllChar.Length >0 && CharNo > AllChar.Length)
		{
			int indexToInstanciate  = UnityEngine.Random.Range(0,AllChar.Length);
			if(!isTreeChar)
			{
				GameObject myChar = Instantiate(AllChar[indexToInstanciate],
				                                gameObject.transform.position,
				                                gameObject.transform.rotation) as GameObject;
				myChar.SetActive(true);
				myChar.transform.parent = transform;
				if(Scaleval != 0)
					myChar.transform.localScale = new Vector3(Scaleval,Scaleval,Scaleval);
			}
			else
			{	
				AllChar[indexToInstanciate].SetActive(true);
				if(AllChar[indexToInstanciate].GetComponent<LS_Char_Controll>())
				{
					AllChar[indexToInstanciate].GetComponent<LS_Char_Controll>().ShowTreepullAnim();
				}
				AllChar[indexToInstanciate].transform.parent = transform;
			}
		}
		else 
		if(AllChar.Length >0)
		{
			if(!isTreeChar)
			{
				GameObject myChar = Instantiate(AllChar[CharNo],
				                                gameObject.transform.position,
				                                gameObject.transform.rotation) as GameObject;
				myChar.SetActive(true);
				myChar.transform.parent = transform;
				// A Scaleval of 0 keeps the prefab's own scale.
				if(Scaleval != 0)
				myChar.transform.localScale = new Vector3(Scaleval,Scaleval,Scaleval);
			}
			else
			{	
				AllChar[CharNo].SetActive(true);
				// ShowTreepullAnim runs only when the object has an LS_Char_Controll.
				if(AllChar[CharNo].GetComponent<LS_Char_Controll>())
				{
					AllChar[CharNo].GetComponent<LS_Char_Controll>().ShowTreepullAnim();
				}
				AllChar[CharNo].transform.parent = transform;
			}
				
		}
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
