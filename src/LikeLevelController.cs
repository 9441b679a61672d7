/*
 * Shows and sets the like and dislike state of the current level. Sprites 0 and 1 are the plain
 * like and dislike images, and 2 and 3 are their selected versions. PlayerPrefs "Liked" plus the
 * level number holds 1 for liked and -1 for disliked; any other value shows both plain.
 */
using UnityEngine;

public class LikeLevelController : MonoBehaviour
{

    public Sprite[] btnsImgs;
    public SpriteRenderer[] btns;
    public bool isLikeBtn;


    // Use this for initialization
    void Start()
    {
        btns[0].sprite = btnsImgs[0];
        btns[1].sprite = btnsImgs[1];
        if (PlayerPrefs.GetInt("Liked" + MironoLevelParserXML.currentLevel) == 1)
        {
            btns[0].sprite = btnsImgs[2];
        }
        else if (PlayerPrefs.GetInt("Liked" + MironoLevelParserXML.currentLevel) == -1)
        {
            btns[1].sprite = btnsImgs[3];
        }
    }

    void OnMouseDown()
    {
        // Clicking selects this button, resets the other one and reports the choice through
        // MironoLevelParserXML.mee.
        if (isLikeBtn)
        {
            btns[1].sprite = btnsImgs[1];
            btns[0].sprite = btnsImgs[2];
            MironoLevelParserXML.mee.likeThisLevel();
        }
        else
        {
            btns[0].sprite = btnsImgs[0];
            btns[1].sprite = btnsImgs[3];
            MironoLevelParserXML.mee.DisLikeThisLevel();
        }
    }

}
