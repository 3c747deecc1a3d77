/*
 * Drives one shop cell's display from its type index. It sets whether the buy overlay shows and
 * what the price text says; in ballData it also sets the name text and whether the choose button
 * can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置物品cell
/// </summary>
public class BallShareCell : MonoBehaviour
{
    public int type;
    public GameObject buyBg;
    public int ballPrice;
    public Text priceText;
    public Image Ball;
    public Image img_selected;
    public Text NameText;
    public bool isMore;
    public Button chooseBtn;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 改变cell状态
    /// </summary>
    /// <param name="iStatus"></param>
    public void ChangeCellStatus(int iStatus)
    {
        // 当前选中 
        if (iStatus == ShopPanelController.STATUS_CURR_SELECTED)
        {
        }
        // 已有 
        else if (iStatus == ShopPanelController.STATUS_HAVE)
        {
            // 关闭购买界面
            buyBg.SetActive(false);

            if (GameManager.BALL_TYPE == type)
            {

            }
        }
        // 没有 变为可购买状态
        else if (iStatus == ShopPanelController.STATUS_NO_HAVE)
        {
            // 打开购买状态
            buyBg.SetActive(true);

            // 价格
            ballPrice = GameDataController.Instance.BallList[type];
            // ballPrice is stored as well as shown, because BallPanelController reads this field
            // as the cost of a purchase.
            priceText.text = ballPrice.ToString();
        }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void ballData()
    {
        // The button is re-enabled first; below, it is disabled again only for the owned ball that
        // is currently selected.
        chooseBtn.GetComponent<Button>().interactable = true;

        if (isMore)
        {
            // A more cell shows the localized text for the key more and hides both the buy overlay
            // and the ball image.
            NameText.text = LocalizationService.Instance.GetTextByKey("more");

            buyBg.SetActive(false);
            Ball.gameObject.SetActive(false);
        }
        else
        {
            NameText.gameObject.SetActive(false);
            // Ownership is read from GameManager.list_ball, where 1 means owned; any other value
            // shows the price.
            if (GameManager.list_ball[type] == 1)
            {
                buyBg.SetActive(false);

                // 判断当前小球样式是否相同
                if (GameManager.BALL_TYPE == type)
                {
                    chooseBtn.GetComponent<Button>().interactable = false;
                }
            }
            else
            {
                buyBg.SetActive(true);
                ballPrice = GameDataController.Instance.BallList[type];
                priceText.text = ballPrice.ToString();
            }
        }
    }
}
