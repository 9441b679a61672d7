using System;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's settings, read from Resources/gameconfigs.xml in Awake, and the calls that the
/// device handles itself (toast, mail, dialogs); a dialog answers through SendMessage to this
/// object (CustomPopupAnswer, PromoCodeEntered).
/// </summary>
public class gameConfigs : MonoBehaviour
{
	public class SaleVo
	{
		public string productID;
		public int coins;
		public Texture image;
	}

	public static gameConfigs mee;
	public static event Action<string> ShowToastEvent;

	public static float LfAdDelay = 1f;
	public static int needPushFBCrossBeat = 1;
	public static string gamePackageID = string.Empty;
	public static string NoAdsDone = "NoAdsDone";
	public static SaleVo currentSale_ForStore_Vo = new SaleVo(), currentSale_LS_Vo = new SaleVo(), currentSale_ManyLF_Vo = new SaleVo();
	public static bool ismoreGamesShowing, IsSubscribePopupOpened, LoadedNextScene;
	public static int AddColorCakes;

	public XmlDocument xmlDoc;
	public GameObject updatePopup;
	string feedbackMail, promoCode, customPopupType, customPopupYes;
	int promoCoins;

	void Awake()
	{
		mee = this;
		DontDestroyOnLoad(gameObject);
		xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(((TextAsset)Resources.Load("gameconfigs")).text);
		LfAdDelay = float.Parse(Value("ads", "LfAdDelay"), System.Globalization.CultureInfo.InvariantCulture);
		needPushFBCrossBeat = int.Parse(Value("push", "needPushFBCrossBeat"));
		gamePackageID = Value("game", "packageID");
		feedbackMail = Value("game", "feedbackMail");
		promoCoins = int.Parse(Value("promo", "coins"));
		currentSale_ForStore_Vo = Sale("ForStore");
		currentSale_LS_Vo = Sale("LS");
		currentSale_ManyLF_Vo = Sale("ManyLF");
		XmlNodeList games = xmlDoc.SelectNodes("gameconfigs/moregame");
		GameConfigs2015.allMoregamesImgData = new string[games.Count];
		GameConfigs2015.allMoregamesLinkData = new string[games.Count];
		for (int i = 0; i < games.Count; i++)
		{
			GameConfigs2015.allMoregamesImgData[i] = games[i].Attributes["img"].Value;
			GameConfigs2015.allMoregamesLinkData[i] = games[i].Attributes["link"].Value;
			GameConfigs2015.allMoreGameImages[GameConfigs2015.allMoregamesImgData[i]] = (Texture2D)Resources.Load(GameConfigs2015.allMoregamesImgData[i]);
		}
		if (games.Count > 0)
		{
			GameConfigs2015.DownLoadFreegameImg = GameConfigs2015.allMoregamesImgData[0];
			GameConfigs2015.DownLoadFreegameData = GameConfigs2015.allMoregamesLinkData[0];
		}
	}

	void Update()
	{
		// The device back key (Escape on Android) reaches the open pages through BackNavController.
		if (Input.GetKeyDown(KeyCode.Escape))
			BackNavController.BackNavigationCheck();
	}

	string Value(string node, string attribute)
	{
		return xmlDoc.SelectSingleNode("gameconfigs/" + node).Attributes[attribute].Value;
	}

	SaleVo Sale(string name)
	{
		XmlNode node = xmlDoc.SelectSingleNode("gameconfigs/sale[@name='" + name + "']");
		SaleVo vo = new SaleVo();
		vo.productID = node.Attributes["productID"].Value;
		vo.coins = int.Parse(node.Attributes["coins"].Value);
		vo.image = (Texture)Resources.Load(node.Attributes["img"].Value);
		return vo;
	}

	void OnLevelWasLoaded(int level)
	{
		// The new scene's objects subscribe in their Awake; the check follows once they exist.
		Invoke("CheckSkipLevel", 0.1f);
	}

	void CheckSkipLevel()
	{
		if (GameConfigs2015.CheckSkipLevelEvent != null)
			GameConfigs2015.CheckSkipLevelEvent();
	}

	public void showAsyncLoader()
	{
		if (AsyncLevelLoadingAnim.Instance)
			AsyncLevelLoadingAnim.Instance.showme();
	}

	public void jarToast(string message)
	{
		if (ShowToastEvent != null)
			ShowToastEvent(message);
	}

	public void sendGmailFeebBack(string subject, string body)
	{
		Application.OpenURL("mailto:" + feedbackMail + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
	}

	/// <summary>
	/// Asks the player for the promo code; the answer comes to PromoCodeEntered.
	/// </summary>
	public void usePromoCode(string message, string code)
	{
		promoCode = code;
		Ingamealert.Showalertpage(message, "Promo Code");
	}

	void PromoCodeEntered(string code)
	{
		if (promoCode == null || code != promoCode || PlayerPrefs.HasKey("Promo" + code))
		{
			jarToast("Invalid promo code");
			return;
		}
		PlayerPrefs.SetInt("Promo" + code, 1);
		StoreManager.AddCoins(promoCoins, true);
	}

	/// <summary>
	/// A dialog with two buttons; type "3" offers the pushed in-app product. The chosen button's
	/// text comes to CustomPopupAnswer.
	/// </summary>
	public void showCustomPopup(string message, string yes, string no, string title, string type)
	{
		customPopupType = type;
		customPopupYes = yes;
		Ingamealert.Showalertpage(message, title);
	}

	void CustomPopupAnswer(string button)
	{
		if (button == customPopupYes && customPopupType == "3" && GameConfigs2015.PushNotifEvt_ForInappStart != null)
			GameConfigs2015.PushNotifEvt_ForInappStart();
		customPopupType = null;
	}
}
