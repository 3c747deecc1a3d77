/*
 * Runs the shop panel: category tabs, prop counts and a free-coin button backed by rewarded video
 * ads. On enable it animates in and restores the last chosen tab. It then shows the no-ads offer
 * or the daily gift box, depending on whether no-ads was purchased. While free-coin uses remain,
 * it checks every second until a reward video is ready. Other classes reach it through the static
 * Instance, and its status constants are shared with the shop cells.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShopPanelController : MonoBehaviour {
    public Image img_BlackBg;
    public GameObject obj_ShopGroup;

    public Text txt_SublineCount;
    public Text txt_AccurateCount;
    public Text text_FreeCoin;
    public Text txt_FreeTimes;
    public Button btn_FreeCoin;
    public Image imgSelectedCircle;
    private bool isClose = true;
    /// <summary>
    /// Local positions of the tab pages, recorded in Start; the array has four slots, so shopType
    /// must hold at most four pages.
    /// </summary>
    public Vector3[] shopTypePos;

    /// <summary>
    /// Status codes passed to ShootCell.ChangeCellStatus.
    /// </summary>
    public static int STATUS_CURR_SELECTED = 0;
    public static int STATUS_HAVE = 1;
    public static int STATUS_NO_HAVE = 2;

    public Button[] typeBtn;
    public GameObject[] shopType;

    public static int m_type = 0;
    /// <summary>
    /// itemType is static, so the last chosen tab survives closing and reopening the panel.
    /// </summary>
    public static int itemType = 0;

    public static ShopPanelController s_instance;
    public GameObject obj_NewComer;
    public GameObject obj_DailyGiftBox;
    public GameObject obj_Noads;

    public SalePanelController script_SalePanelController;
    public static ShopPanelController Instance {
        get {
            // Found by a scene search on first use and cached after that.
            if (s_instance == null)
                s_instance = FindObjectOfType<ShopPanelController>();
            return s_instance;
        }
    }

    // Use this for initialization
    void Start() {
        shopTypePos = new Vector3[4];
        for (int i = 0; i < shopType.Length; i++) {
            shopTypePos[i] = shopType[i].transform.localPosition;
        }
    }

    // Update is called once per frame
    void Update() {

    }

    void OnEnable() {
        TSUIController.Instance.UpdateThemeDisplay();
        img_BlackBg.GetComponent<GUIAnim>().MoveIn(GUIAnimSystem.eGUIMove.Self);
        obj_ShopGroup.GetComponent<GUIAnim>().MoveIn(GUIAnimSystem.eGUIMove.Last);
        // The free-coin button starts disabled; RefreshFreeCountText and CheckAdsReady enable it
        // only when uses remain and a video is ready.
        btn_FreeCoin.interactable = false;
        chooseShop(itemType);
        RefreshPropText();
        RefreshFreeCountText();
        if (!ADSController.Instance.IsNoAdsInAppPurchased()) {
            obj_NewComer.gameObject.SetActive(true);
            obj_DailyGiftBox.gameObject.SetActive(false);
            obj_Noads.gameObject.SetActive(true);
        } else {
            obj_NewComer.gameObject.SetActive(false);
            obj_DailyGiftBox.gameObject.SetActive(true);
            obj_Noads.gameObject.SetActive(false);
        }
        // Cancelling before InvokeRepeating keeps repeated enables from running several checking
        // loops at once.
        CancelInvoke("CheckAdsReady");
        if (GameManager.Instance.GetFreeCoinTime() > 0) {
            InvokeRepeating("CheckAdsReady", 1.0f, 1.0f);
        }
    }

    void OnDisable() {
        CancelInvoke("CheckAdsReady");
    }

    void ChangeShopIndex() {
        chooseShop(itemType);
    }

    public void CloseBtnClick() {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_REVERSE);
        img_BlackBg.GetComponent<GUIAnim>().MoveOut(GUIAnimSystem.eGUIMove.Self);
        obj_ShopGroup.GetComponent<GUIAnim>().MoveOut(GUIAnimSystem.eGUIMove.Last);
    }

    void RefreshFreeCountText() {
        if (!ADSController.Instance.IsNoAdsInAppPurchased()) {
            // The remaining free-coin count is cached in GameManager.i_FreeCoinTime and shown; at
            // zero, the button text changes to the localized Tomorrow label.
            GameManager.i_FreeCoinTime = GameManager.Instance.GetFreeCoinTime();
            txt_FreeTimes.text = GameManager.i_FreeCoinTime.ToString();
            if (GameManager.i_FreeCoinTime > 0) {
                text_FreeCoin.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey("Free");
                if (ADSController.Instance.isADSRewardVideoReady()) {
                    btn_FreeCoin.interactable = true;
                } else {
                    btn_FreeCoin.interactable = false;
                }
            } else {
                text_FreeCoin.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey("Tomorrow");
                btn_FreeCoin.interactable = false;
            }
        }else {
            // With no-ads purchased, the free-coin button is hidden entirely.
            btn_FreeCoin.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restarts the readiness check after a video and refreshes the count, so the button can turn
    /// back on once the next video is ready.
    /// </summary>
    void AfterWatchVideo() {
        CancelInvoke("CheckAdsReady");
        InvokeRepeating("CheckAdsReady", 1.0f, 1.0f);
        RefreshFreeCountText();
    }

    void RefreshPropText() {
        txt_SublineCount.text = "x" + GameManager.Instance.GetPropCountByType(GameManager.PropType.PROP_SUBLINE).ToString();
        txt_AccurateCount.text = "x" + GameManager.Instance.GetPropCountByType(GameManager.PropType.PROP_ACCURATE).ToString();
    }

    public void chooseShop(int type) {
        for (int i = 0; i < typeBtn.Length; i++) {
            // Every page is collapsed to zero width and every tab enabled; then the chosen page is
            // restored to full scale and its tab disabled to mark it as current. type must be a
            // valid index into both arrays.
            shopType[i].transform.localScale = new Vector3(0, 1, 0);
            typeBtn[i].GetComponent<Button>().interactable = true;
        }
        shopType[type].transform.localScale = new Vector3(1, 1, 1);
        typeBtn[type].GetComponent<Button>().interactable = false;
        // The selection circle is reparented onto the chosen tab and centred on it.
        imgSelectedCircle.transform.parent = typeBtn[type].transform;
        imgSelectedCircle.transform.localPosition = Vector3.zero;
        imgSelectedCircle.transform.localScale = Vector3.one;
    }

    public void chooseShopClick(int type) {
        // Stored in the static itemType so that OnEnable reopens this tab.
        itemType = type;
        chooseShop(type);
    }


    IEnumerator closeSetting() {
        yield return new WaitForSeconds(1.0f);
        isClose = true;
    }

    void CheckAdsReady() {
        if (!ADSController.Instance.IsNoAdsInAppPurchased()) {
            // Checking stops as soon as a video is ready, whether or not free uses remain, and
            // also once no-ads is found purchased.
            if (ADSController.Instance.isADSRewardVideoReady()) {
                if (GameManager.Instance.GetFreeCoinTime() > 0) {
                    btn_FreeCoin.interactable = true;
                }
                CancelInvoke("CheckAdsReady");
            }
        } else {
            btn_FreeCoin.gameObject.SetActive(false);
            CancelInvoke("CheckAdsReady");
        }
    }

    public void WatchVideoBtnClick() {
        if (ADSController.Instance.isADSRewardVideoReady() && GameManager.Instance.GetFreeCoinTime() > 0) {
            // A video is shown only when one is ready and free uses remain.
            ADSController.Instance.ShowVideoAds(ADSController.TYPE_FREE_VIDEO, "watchfreevideo", 50, Vector3.zero);
        }
    }

    public void ClosePanel() {
        if (!ADSController.Instance.IsNoAdsInAppPurchased()) {
            if (ADSController.Instance.isADSRewardVideoReady()) {
                // Before closing, a reward guide is shown if ads are still active and a video is
                // ready.
                TSUIController.Instance.ShowRewardGuide();
            }
        }
        this.gameObject.SetActive(false);
    }

    public void BuyItem(string itemId) {
        // Purchase is handed to IAPController by item id.
        IAPController.Instance.Purchase(itemId);
    }
}
