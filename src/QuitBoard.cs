/*
 * A quit dialog page built on PageAnimationBase. It hides itself on Awake, plays its open
 * animation whenever it is activated, and pauses the game while shown. It can also show the
 * level-fail animation after a half-second delay, which closing the board cancels.
 */
using UnityEngine;

public class QuitBoard : PageAnimationBase
{
    public static QuitBoard obj;

    private void Awake()
    {
        // Stored so that other code, and backClose, can reach the board.
        obj = this;
        this.Initialzepage();
        gameObject.SetActive(false);
    }

    public void CancelLFInvoke()
    {
        // The name must match the Shownow method exactly, or the pending call is not cancelled.
        CancelInvoke("Shownow");
    }

    public void HideQuitBoard()
    {
        this.Close(true);
        gameConfigs.ismoreGamesShowing = false;
        GameManager.gamePaused = false;
    }

    private void OnDisable()
    {
        Debug.Log(" disabling at " + gameObject.name);
    }

    private void OnEnable()
    {
        this.Open(true, false);
    }

    private void Shownow()
    {
        if (LFAnim.obj)
        {
            LFAnim.obj.gameObject.SetActive(true);
        }
    }

    private void Start()
    {
    }

    public void ShowQuitBoard()
    {
        gameObject.SetActive(true);
        gameConfigs.ismoreGamesShowing = true;
        GameManager.gamePaused = true;
    }

    public void Showlevelfail()
    {
        Invoke("Shownow", 0.5f);
    }

    public override void backClose()
    {
        this.Close(true);
        GameManager.gamePaused = false;
        obj.HideQuitBoard();
        obj.CancelLFInvoke();
        GameManager.gamePaused = false;
    }
}
