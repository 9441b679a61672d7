/*
 * Shows a self-closing toast. The single instance stores itself in the static thisobj, hides
 * itself in Awake and subscribes to gameConfigs.ShowToastEvent. Showalertpage or ShowToast first
 * set the static text, then switch the object off and on so that OnEnable copies the text into the
 * TextMeshes and slides in. Two seconds later Closepage slides it further away and disables it
 * once that 0.3s move ends. OnDestroy unsubscribes and clears thisobj, so later calls do nothing.
 */
using UnityEngine;
using System.Collections;

public class Ingamealert : MonoBehaviour
{
	public TextMesh Alerttext;
	public TextMesh Title;
	/// <summary>
	/// Static so the static Showalertpage can reach the instance. It is null before Awake and after
	/// OnDestroy, and both show methods check it first.
	/// </summary>
	public static GameObject thisobj;
	public static string Alerttobdisplay=string.Empty;
	public static string TitleToShow=string.Empty;

	public Vector3 bgPos;
	/// <summary>
	/// Used as a local y offset: Open moves from y = val and Close moves to y = val * 2. With -5,
	/// the toast rises from y -5 and leaves toward y -10.
	/// </summary>
	public int val = -5;

	void Awake ()
	{
		thisobj=gameObject;
		gameObject.SetActive(false);
        // The subscription is made before the object hides itself, so toast events still reach it
        // while it is inactive.
        gameConfigs.ShowToastEvent += ShowToast;
	}
	
	void OnEnable ()
	{
		Alerttext.text=Alerttobdisplay;
		Title.text = TitleToShow;
		Open();
		// Drops any Closepage still pending from an earlier show, so a new message gets a full 2
		// seconds instead of closing early.
		CancelInvoke();
		Invoke("Closepage",2f);
	}

    void OnDestroy() {
        gameConfigs.ShowToastEvent -= ShowToast;
        thisobj = null;
    }

	void Closepage()
	{
		Close();
	}



	void Open ( )
		{
            ResetPosesAndScales();
            Hashtable hashTab4=new Hashtable();
            hashTab4.Clear();
            hashTab4.Add("y",val);
            hashTab4.Add("time", 0.5f);
            hashTab4.Add("delay", 0);
            hashTab4.Add("isLocal", true);
            hashTab4.Add("easeType", iTween.EaseType.springnew);
            iTween.MoveFrom ( gameObject,hashTab4 );
		}

	public void DisableIt()
	{
		iTween.Stop(gameObject);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The disable delay is the table's delay plus its time, 0 + 0.3 = 0.3s, so DisableIt runs just
	/// as the slide-out ends.
	/// </summary>
	void Close ()
	{
		Hashtable hashTab2=new Hashtable();
		hashTab2.Clear();
		hashTab2.Add("y",val*2);
		Debug.Log("hashTab2 "+hashTab2.Values);
		hashTab2.Add("time", 0.3f);
		hashTab2.Add("delay", 0);
		hashTab2.Add("isLocal", true);
		hashTab2.Add("easeType", iTween.EaseType.springnewout);
		
		iTween.MoveTo ( gameObject ,hashTab2);
		float totalTime2=0f;
		if ( hashTab2.ContainsKey("delay") ) {
			totalTime2+=float.Parse(hashTab2["delay"].ToString());
		}
		if ( hashTab2.ContainsKey("time") ) {
			totalTime2+=float.Parse(hashTab2["time"].ToString());
		}
		Invoke("DisableIt",totalTime2);
	}

	/// <summary>
	/// bgPos is never captured in this class; it must be set in the Inspector. Open restores it so
	/// MoveFrom always ends at the same resting place, even when a close was interrupted.
	/// </summary>
	void ResetPosesAndScales ( )
		{
		transform.localPosition = bgPos;
		iTween.Stop ( gameObject );
		}

	public static void Showalertpage(string Alertmsg="", string title = "")
	{

		if (thisobj) {
			Alerttobdisplay = Alertmsg;
            TitleToShow = title;
			// Hidden first, so a visible toast runs OnEnable again with the new text.
			thisobj.SetActive (false);
			thisobj.SetActive (true);
		}
	}
	
	/// <summary>
	/// Unlike Showalertpage, this leaves TitleToShow unchanged, so the title from the last
	/// Showalertpage call is shown again.
	/// </summary>
	public void ShowToast(string message) {
        if (thisobj) {
            Alerttobdisplay = message;
            thisobj.SetActive(false);
            thisobj.SetActive(true);
        }
    }
}
