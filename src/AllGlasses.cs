/*
 * Holds the row of glass slots and publishes itself as AllGlasses.mee so every ActiveJuiceGlass
 * can share currentCharacterNum. In the "InGame" scene it stays active only for get-types games
 * that are not animal-rescue games. Start collects the child ActiveJuiceGlass components, resets
 * the counter, and 0.02 s later TarRef turns on as many glasses as
 * WinningConditions.isGetTypesGame_Count, asks them to pick their types and shifts the row to fit.
 * MoveChar walks one slot's character toward another slot, and IdlePosi settles it there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AllGlasses : MonoBehaviour
{
    public GameObject[] allGlasses;
    public int activeObjectNum;

    GameManager gm;
    WinningConditions wc;
    public static AllGlasses mee;

    public Component[] comp;
    public int currentCharacterNum;
    public GameObject[] FruitPosi;

    void Awake()
    {
        mee = this;

        // Outside "InGame" gm and wc stay unset, and TarRef reads wc.
        if (Application.loadedLevelName == "InGame")
        {
            if (GameObject.Find("GameManagerPanel"))
            {
                gm = GameObject.Find("GameManagerPanel").GetComponent<GameManager>();
                wc = GameObject.Find("GameManagerPanel").GetComponent<WinningConditions>();
            }

            if (wc.isGetTypesGame && !MironoLevelParserXML.isanimalRescueGame)
            {
                gameObject.SetActive(true);
            }
            else
            {
                // Deactivating in Awake keeps Start from running, so TarRef is never scheduled.
                gameObject.SetActive(false);
            }

        }
	}
	
	void TarRef() {
		if(wc.isGetTypesGame){
		for(int i =0; i < allGlasses.Length; i++){
			allGlasses[i].SetActive(false);
		}
	
		print ("active object " + wc.TargetRef.Count);
		// Only the first isGetTypesGame_Count glasses are turned on. Glasses that are also in comp
		// get CheckForActiveObjects again below, and each call schedules its own activateObj.
		for(int k = 0; k < WinningConditions.isGetTypesGame_Count; k ++){
			allGlasses[k].SetActive(true);
			allGlasses[k].GetComponent<ActiveJuiceGlass>().CheckForActiveObjects ();
		}
		
		foreach (ActiveJuiceGlass glass in comp) {
			glass.CheckForActiveObjects ();
		}

		// Local x by count: 1 gives 7.08, 2 gives 6.45, 3 gives 3.73; any other count leaves the
		// position as it is.
		if(WinningConditions.isGetTypesGame_Count == 1){
			gameObject.transform.localPosition = new Vector3(7.08f,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z);
			print ("in 1");
		} else if(WinningConditions.isGetTypesGame_Count == 2){
			gameObject.transform.localPosition = new Vector3(6.45f,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z);
			print ("in 2");
		} else if(WinningConditions.isGetTypesGame_Count == 3){
			gameObject.transform.localPosition = new Vector3(3.73f,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z);
			print ("in 3");
		}
		}
	}
	// Use this for initialization
	void Start () {
		comp = gameObject.GetComponentsInChildren<ActiveJuiceGlass> ();
		currentCharacterNum = 0;
		Invoke ("TarRef", 0.02f);
    }

    public void MoveChar(int FromIndex, int ToIndex)
    {
        allGlasses[FromIndex].gameObject.GetComponentInChildren<CharacterState>().MoveChar();
        // The move lasts 15 s after a 4 s delay, but IdlePosi stops it at 12 s, 8 s into the move,
        // and snaps the slot to the target position.
        iTween.MoveTo(allGlasses[FromIndex].gameObject, iTween.Hash("x", allGlasses[ToIndex].transform.position.x, "time", 15, "delay", 4));
        StartCoroutine(IdlePosi(FromIndex, ToIndex));
    }

    IEnumerator IdlePosi(int FromIndex, int ToIndex)
    {
        Debug.Log("wait for idle.....");
        yield return new WaitForSeconds(12);
        iTween.Stop(allGlasses[FromIndex].gameObject);
        allGlasses[FromIndex].transform.position = allGlasses[ToIndex].transform.position;
        // Returns the character to its idle facing, then shows the glass that HideGlass hid.
        allGlasses[FromIndex].gameObject.GetComponentInChildren<CharacterState>().IdleChar();
        allGlasses[FromIndex].gameObject.GetComponentInChildren<ActiveJuiceGlass>().ShowGlass();

    }
}
