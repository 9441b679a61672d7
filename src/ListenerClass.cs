/*
 * Acts as a scene-persistent event receiver. sendEventTypeOf dispatches an event through
 * SendMessage, using the method name as the event name, matching the M3MEvents strings. The coins
 * label is refreshed when this object starts and after each level load. The buy-status handlers
 * only log, while the power-up handler also updates a booster panel counter.
 */
using UnityEngine;

public class ListenerClass : MonoBehaviour
{

    /// <summary>
    /// This is static so the static sendEventTypeOf can reach the instance; before Awake runs or
    /// after the object is gone, events are dropped silently.
    /// </summary>
    private static GameObject mygobj;
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        mygobj = this.gameObject;
    }

    // The coins label of the scene that opens shows the coins before any change.
    void Start()
    {
        coinsupdatedfun();
    }

    void OnLevelWasLoaded(int level)
    {
        coinsupdatedfun();
    }

    public static void sendEventTypeOf(string eventtype, object paramsExtra)
    {
        if (mygobj)
        {
            // SendMessage with default options expects a receiver method named eventtype on this
            // object.
            mygobj.SendMessage(eventtype, paramsExtra);
        }
    }

    public void coinsupdatedfun()
    {
        // The label is found by the name "totalcoins", so scenes without it are skipped;
        // PlayerPrefs.GetInt gives 0 when the coins key is missing.
        if (GameObject.Find("totalcoins"))
        {
            GameObject.Find("totalcoins").GetComponent<TextMesh>().text = PlayerPrefs.GetInt(StoreManager.KEY_COINS).ToString();
        }
    }

    public void movesbuystatusfun(bool status)
    {
        print("***M3MEvent Fired movesbuystatusfun =" + status);
    }
    public void timebuystatusfun(bool status)
    {
        print("***M3MEvent Fired timebuystatusfun =" + status);
    }
    public void lifebuystatusfun(bool status)
    {
        print("***M3MEvent Fired lifebuystatusfun =" + status);
    }
    public void boosterbuystatusfun(bool status)
    {
        print("***M3MEvent Fired boosterbuystatusfun =" + status);
    }
    public void powerupbuystatusfun(string product_Id)
    {
       
        print("***M3MEvent Fired powerupbuystatusfun =" + product_Id);
        // Nothing changes unless a BoosterPanel object is in the scene. Each known product id maps
        // to a fixed slot 0 to 7 in both specialPacks_txt and powerPacks, and an unknown id
        // changes nothing.
        if(GameObject.Find("BoosterPanel")==null)
        {
            return;
        }
        if (product_Id == StoreManager.LOLYPOP)
        {
            ExtraPack.mee.specialPacks_txt[0].GetComponent<TextMesh>().text = ExtraPack.powerPacks[0].ToString();
        }
        if (product_Id == StoreManager.MAGICBALL)
        {
            ExtraPack.mee.specialPacks_txt[1].GetComponent<TextMesh>().text = ExtraPack.powerPacks[1].ToString();

        }
        if (product_Id == StoreManager.ROCKET_H)
        {
            ExtraPack.mee.specialPacks_txt[2].GetComponent<TextMesh>().text = ExtraPack.powerPacks[2].ToString();

        }
        if (product_Id == StoreManager.ROCKET_V)
        {
            ExtraPack.mee.specialPacks_txt[3].GetComponent<TextMesh>().text = ExtraPack.powerPacks[3].ToString();

        }
        if (product_Id == StoreManager.CHOCO_PLUS_PWR)
        {
            ExtraPack.mee.specialPacks_txt[4].GetComponent<TextMesh>().text = ExtraPack.powerPacks[4].ToString();

        }
        if (product_Id == StoreManager.FREESWITCH)
        {
            ExtraPack.mee.specialPacks_txt[5].GetComponent<TextMesh>().text = ExtraPack.powerPacks[5].ToString();

        }
        if (product_Id == StoreManager.CHOCOGRID)
        {
            ExtraPack.mee.specialPacks_txt[6].GetComponent<TextMesh>().text = ExtraPack.powerPacks[6].ToString();

        }
        if (product_Id == StoreManager.COLORCHANGER)
        {
            ExtraPack.mee.specialPacks_txt[7].GetComponent<TextMesh>().text = ExtraPack.powerPacks[7].ToString();

        }
        
    }
}
