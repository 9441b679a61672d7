/*
 * Shows the level's goal before play starts: each time the board is enabled, it reads the current
 * level data, picks one goal type in a fixed priority order and sets a sprite and caption for it.
 * The goal index 0 to 7 selects both an AllImg sprite and an AllText caption. The score goal, 7,
 * hides the image and appends the target score to its caption.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreGameBoard : MonoBehaviour {

    private GameManager gm;
    private float Xpos = 1f;
    private GameObject img;
    public GameObject parent;
    private TextMesh[] hintTargetText = new TextMesh[20];
    private TextMesh mergetext2;
    public GameObject textHolder;
    public GameObject textHolder2;
    private TextMesh collectTargetTxt;
    public TextMesh ChocolateCountText;
    public int numOfTreasures = 3, numOfSecondTreasures = 3, numOfChar = 3;
    public int treasuresCollected, secondtreasuresCollected;
    private int charToCome = 0;
    public static bool isTreasureGame, isCharGame, ismergeGame, isClearShadedGame,isTimerGame;

    /// <summary>
    /// Caption for each goal index, matched by position to AllImg and to the numbers ShowHintTarget
    /// passes.
    /// </summary>
    string[] AllText = { "Grab the Fruits", "Pick the Acorn", "Match the Worms", "Find the Hippo", "Fill the Cream", "Feed the Hungry Monkey", "Remove all Blocks", "Reach Goal" }; 
    public Sprite[] AllImg;
    public SpriteRenderer Showimg;
    public TextMesh Showstring;
    Vector3 defaultPos;
    public static PreGameBoard Instance;
    void Awake()
    {
        // Saved so Showtargetnow can reposition the caption while keeping its original y and z.
        defaultPos = Showstring.transform.localPosition;
        Instance = this;
    }
    void OnEnable()
    {
        Debug.Log("show hint Target....");
        ShowHintTarget();
    }
    public static int[] numToGet = new int[9];
    public void ShowHintTarget()
    {
        Showimg.gameObject.SetActive(true);
        Debug.Log("isGetTypesGame:=" + MironoLevelParserXML.currentLevelVo);

        // With no level loaded, the image is left showing and the caption is left unchanged.
        if (MironoLevelParserXML.currentLevelVo == null)
            return;
        // The first matching goal wins. Example: a level with collect targets and jelly shows goal
        // 0.
        if (MironoLevelParserXML.currentLevelVo.collectTargets.Count > 0)
        {
            Showtargetnow(0);
        }
            else if (MironoLevelParserXML.currentLevelVo.treasuresCount[0] > 0 || MironoLevelParserXML.currentLevelVo.treasuresCount[1] > 0)
        {
            Showtargetnow(1);
        }
        else if (MironoLevelParserXML.currentLevelVo.CharCount > 0)
        {
            Showtargetnow(2);
        }
        else if (MironoLevelParserXML.currentLevelVo.HiddenCandiesCount > 0)
        {
            Showtargetnow(3);
        }
        else if (MironoLevelParserXML.currentLevelVo.JellyCount > 0)
        {
            Showtargetnow(4);
        }
        else if (MironoLevelParserXML.isanimalRescueGame)
        {
            Showtargetnow(5);
        }
        else if (MironoLevelParserXML.currentLevelVo.rockCount > 0 || MironoLevelParserXML.currentLevelVo.lockCount > 0 || MironoLevelParserXML.currentLevelVo.FrozenCount > 0 || MironoLevelParserXML.currentLevelVo.ShaddedpanelCount > 0)
        {
            Showtargetnow(6);
        }
        else if (MironoLevelParserXML.currentLevelVo.score > 0)
        {
            Showtargetnow(7);
            Showimg.gameObject.SetActive(false);
        }
    }

    void Showtargetnow(int number)
    {
        Debug.Log("NUmber:=" + number);
        // Keeps the previous sprite for goal 7, for a null entry, or when AllImg has fewer entries
        // than the index.
        for (int i = 0; i < AllImg.Length; i++)
        {
            if (i == number && number != 7 && AllImg[i] != null)
            {
                Showimg.sprite = AllImg[i];
            }
        }
        for (int i = 0; i < AllText.Length; i++)
        {
            if (i == number && AllText[i] != null)
            {
                Showstring.text = "" + AllText[i];
                if(i == 7)
                {
                    // Example: a score target of 5000 gives "Reach Goal 5000".
                    Showstring.text = AllText[i] + " " + MironoLevelParserXML.currentLevelVo.score;
                }
            }
        }

        if (number != 7)
        {
            // The caption is centred at local x 0.05, keeping the y and z saved in Awake.
            Showstring.transform.localPosition = new Vector3(0.05f, defaultPos.y, defaultPos.z);
            Showstring.anchor = TextAnchor.MiddleCenter;
        }
        else
        {
            Showstring.transform.localPosition = new Vector3(0.05f, defaultPos.y, defaultPos.z);
            Showstring.anchor = TextAnchor.MiddleCenter;
        }

    }
}
