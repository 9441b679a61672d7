/*
 * Pops a shuffle sprite up to its scene scale, holds it, and shrinks it back. It also copies the
 * config's skip setting into BribeviaLogoAnim.isSkipLeelbtn. Awake captures the scene scale before
 * hiding the sprite, which gives PlayAnim a size to grow back to. Awake also subscribes to
 * CheckSkipLevelEvent, and OnDestroy removes that subscription.
 */
using UnityEngine;
using System.Collections;

public class ShuffleAnimation : MonoBehaviour
{

    private static ShuffleAnimation _instance;
    /// <summary>
    /// Falls back from the cached instance to a scene search, and then to a new GameObject carrying
    /// this component.
    /// </summary>
    public static ShuffleAnimation Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ShuffleAnimation>();
            }

            if (_instance == null)
            {
                GameObject obj = new GameObject("ShuffleAnimation");
                _instance = obj.AddComponent<ShuffleAnimation>();
            }

            return _instance;
        }
    }
    Vector3 defaultScale;
    void Awake()
    {
        _instance = this;
        Reset(true);
        GameConfigs2015.CheckSkipLevelEvent += CheckSkipLevelButton;
    }
    public void CheckSkipLevelButton()
    {
        // Only the first skip node's On attribute is read; text that fails to parse leaves skipOn
        // at 0, which clears the flag.
        string skipOnText = gameConfigs.mee.xmlDoc.SelectNodes("gameconfigs/skip")[0].Attributes.GetNamedItem("On").Value;
        int skipOn = 0;
        int.TryParse(skipOnText, out skipOn);
        if (skipOn == 1)
        {
            BribeviaLogoAnim.isSkipLeelbtn = true;
        }
        else
        {
            BribeviaLogoAnim.isSkipLeelbtn = false;
        }
    }
    void OnDestroy()
    {
        _instance = null;
        GameConfigs2015.CheckSkipLevelEvent -= CheckSkipLevelButton;
    }

    public void Reset(bool reset)
    {
        defaultScale = transform.localScale;
        transform.localScale = Vector3.zero;
    }

    public void Reset()
    {
        transform.localScale = Vector3.zero;
     
    }

    /// <summary>
    /// If WinningConditions.obj is missing or the game is over, nothing is shown. Stopping earlier
    /// tweens first keeps a pending shrink from fighting the new grow.
    /// </summary>
    public IEnumerator PlayAnim()
    {
        if (WinningConditions.obj && !WinningConditions.obj.isGameOver)
        {
            gameObject.SetActive(true);
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
            iTween.Stop(gameObject);
            iTween.ScaleTo(gameObject, iTween.Hash("scale", defaultScale, "time", 1, "islocal", true));
            yield return new WaitForSeconds(2);
            iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 1, "islocal", true));
        }
    }
    public void hideShuffleObject()
    {
        gameObject.SetActive(false);
    }
}
