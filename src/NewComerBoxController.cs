using UnityEngine;
#if UNITY_IOS
#endif
using UnityEngine.UI;

public class NewComerBoxController : MonoBehaviour {

    /// <summary>
    /// 黑色背景
    /// </summary>
    public GUIAnim m_BlackBg;
    /// <summary>
    /// 面板群
    /// </summary>
    public GUIAnim m_PanelGroup;

    /// <summary>
    /// 道具數量文字
    /// </summary>
    public Text txtGoldText;
    /// <summary>
    /// 價格文字
    /// </summary>
    public Text txtPrice;
    /// <summary>
    /// 標題文字
    /// </summary>
    public Text txtTitle;
    /// <summary>
    /// 金幣圖示
    /// </summary>
    public Image imgGoldIcon;

    public GameObject obj_NewComer;
    public GameObject obj_LimitSale;
    public GameObject obj_LeftObject;
    public GameObject obj_CoinObject;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        if (!ADSController.Instance.IsNoAdsInAppPurchased())
        { txtTitle.text = LocalizationService.Instance.GetTextByKey("NewComer");
            obj_NewComer.SetActive(true);
            obj_LimitSale.SetActive( false );
        }
        else
        {
            txtTitle.text = LocalizationService.Instance.GetTextByKey("TimeLimit");
            obj_NewComer.SetActive(false);
            obj_LimitSale.SetActive( true );
        }
        TSUIController.Instance.UpdateThemeDisplay();
        m_BlackBg.MoveIn(GUIAnimSystem.eGUIMove.Self);
        m_PanelGroup.MoveIn(GUIAnimSystem.eGUIMove.Self);
    }

    void OnDisable()
    {
    }

    public void CloseBtnClick()
    {
        m_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
        m_PanelGroup.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }

    public void ClosePanel()
    {
        this.gameObject.SetActive(false);
    }
    public void NewerBuyBtnClick()
    {
        IAPController.Instance.Purchase("special299");
    }
    public void DailyBuyBtnClick()
    {
        IAPController.Instance.Purchase("sales499");
    }
}
