/*
 * Drives a modal tip panel that slides in over a dark backdrop and runs one action when its OK
 * button is pressed. A caller binds the action with AddTipBtnClickEvent and can fill the optional
 * discount block with RefreshTipObject, both keyed by the same event-type constants. HideTip then
 * runs the matching game action and slides both images out, and MoveOutEnd deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;


public class TipPanelController : MonoBehaviour {

	public static int ADD_GOLD =1;
	public static int ADD_DICOUNT = 2;
	public static int GUIDE_THEME = 3;
    /// <summary>
    /// Not initialized, so it holds 0; any event type of 0, including a plain default argument, is
    /// treated as opening the store.
    /// </summary>
    public static int OPEN_STORE;
    public GUIAnim img_BlackBg;
    public GUIAnim img_TipPanel;

    public Text txt_TipText;
    public Image goodImg;
    public Image badimg;
    public Button btn_OK;

    public Sprite spriteHint75;
    public Sprite spriteHint50;
    public Sprite spriteHint25;

    public Image Img_discount;
    public Text Txt_discount;
    public Text Txt_discountPrice;
    public Text Txt_discountPrice_Old;
    public GameObject Obj_TipDiscount;
    static TipPanelController s_instance = null;
    /// <summary>
    /// Finds the scene's panel on first access and caches it; the lookup repeats while none is
    /// found, and may return null.
    /// </summary>
    public static TipPanelController Instance
	{
		get
		{
			if(s_instance == null)
			{
                s_instance = FindObjectOfType<TipPanelController>();
			}
			return s_instance;
		}
	}
    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();

        img_BlackBg.MoveIn(GUIAnimSystem.eGUIMove.Self);
        img_TipPanel.MoveIn(GUIAnimSystem.eGUIMove.Self);
    }

    public void HideNativeAds()
    {
        // Messages go only to result panels that are active in the hierarchy, so inactive ones are
        // never asked to hide their ads.
        if (TSUIController.Instance.losePanel.gameObject.activeInHierarchy)
        {
            TSUIController.Instance.losePanel.SendMessage("HideNativeAds");
        }
        if (TSUIController.Instance.winPanel.gameObject.activeInHierarchy)
        {
            TSUIController.Instance.winPanel.SendMessage("HideNativeAds");
        }
    }

    public void AddTipBtnClickEvent(int eventType,int discount = 0,int duringTime = 0)
    {
        // Clearing first keeps one bound action; otherwise every earlier AddTipBtnClickEvent call
        // would also fire on a single press.
        btn_OK.onClick.RemoveAllListeners();
        btn_OK.onClick.AddListener(()=>
        {
            HideTip(eventType,discount, duringTime);
        });
    }
    public void RefreshTipObject(int eventType, int discount = 0, int duringTime = 0)
    {
        if (eventType == ADD_DICOUNT)
        {
            int price = PlayerPrefs.GetInt("ForeverHintPrice", 100);
            // The old price is the permanent one, captured before the discount is applied; any
            // discount other than 75, 50 or 25 leaves the price unchanged.
            Txt_discountPrice_Old.text = price.ToString() ;
            Obj_TipDiscount.transform.localScale = Vector3.one;
            if (discount == 75)
            {
                Img_discount.sprite = spriteHint75;
                // Casting truncates, e.g. a price of 100 gives 75, 50 or 25 for the three
                // discounts.
                price = (int)(price * 0.75f);
            }
            else if (discount == 50)
            {
                Img_discount.sprite = spriteHint50;
                price = (int)(price * 0.5f);
            }
            else if (discount == 25)
            {
                Img_discount.sprite = spriteHint25;
                price = (int)(price * 0.25f);
                // The 25 percent discount has a floor, e.g. a price of 60 gives 15, raised to 25.
                if (price < 25)
                    price = 25;
            }
            // duringTime is seconds split into hours, minutes and seconds, e.g. 3725 displays as
            // 01:02:05.
            int iHour = duringTime / 3600;
            int iMinus = (duringTime - iHour * 3600  )/ 60;
            int iSecond = (duringTime - iHour*3600 - iMinus*60);
            Txt_discount.transform.localScale = Vector3.one;
            Txt_discount.text = string.Format("{0:D2}:{1:D2}:{2:D2}", iHour,iMinus,iSecond);

            Txt_discountPrice.text = price.ToString();
            // The discounted price is stored for the game to use, not just displayed.
            GameManager.Instance.i_HintPrice = price;
        }
        else
        {
            // Scaling to zero hides the discount block while leaving the object active.
            Obj_TipDiscount.transform.localScale = Vector3.zero;
        }
    }
    public void ShowGoodImg(bool bIsGood = true)
    {
        if (bIsGood)
        {
            goodImg.gameObject.SetActive(true);
            badimg.gameObject.SetActive(false);
        }
        else
        {
            goodImg.gameObject.SetActive(false);
            badimg.gameObject.SetActive(true);
        }
    }
    void OnDisable()
    {
    }

    public void MoveOutEnd()
    {
        gameObject.SetActive(false);
    }
    public void ShowTip()
    {

    }

    public void HideTip(int eventType,int discount = 0, int duringTime = 0)
    {
        // OPEN_STORE is checked first, so an event type of 0 never reaches the other branches.
        if (eventType == OPEN_STORE)
        {
            TSUIController.Instance.openShopView(0);
        }
        else if (eventType == ADD_GOLD)
        {
            GameManager.Instance.AddGoldCount(UnityEngine.Random.Range(10, 30));
        }
        else if (eventType == ADD_DICOUNT)
        {
            // add discount
            GameManager.Instance.RefreshHintTime(duringTime, 100);
        }
        else if (eventType == GUIDE_THEME)
        {
            if(TSUIController.Instance.gamePanel.activeInHierarchy)
            {
                TSUIController.Instance.gamePanel.SendMessage("CheckAndShowPausePoint");
            }
        }

        // The panel slides out for every event type, even one matching no branch.
        img_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
        img_TipPanel.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }
    void Start()
    {
    }

    void Update()
    {
    }
}
