/*
 * One shop cell for a sight type. It shows or hides its price overlay depending on whether the
 * player owns that type, taking the price from GameDataController's SightCostList indexed by type.
 * ChangeCellStatus uses a status constant from ShopPanelController, while sightData reads
 * ownership and the current selection from GameManager directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootCell : MonoBehaviour {
    public int type;//枪类型
    public GameObject buyBg;
    public int sightPrice;
    public Text priceText;

    public Image SightImage;
    public Text NameText;
    public bool isMore;

    public Button chooseBtn;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    public void ChangeCellStatus(int iStatus) {
        if (iStatus == ShopPanelController.STATUS_CURR_SELECTED) {
        } else if (iStatus == ShopPanelController.STATUS_HAVE) {
            buyBg.SetActive(false);
            if (GameManager.SIGHT_TYPE == type) {
            }
        } else if (iStatus == ShopPanelController.STATUS_NO_HAVE) {
            buyBg.SetActive(true);
            // The price is refreshed from the cost list, so sightPrice matches what
            // ShootPanelController charges on a click.
            sightPrice = GameDataController.Instance.SightCostList[type];
            priceText.text = sightPrice.ToString();
        }
    }

    public void sightData() {
        // The button and name colour are reset first, so a cell that was selected loses that
        // styling when the selection moves.
        chooseBtn.GetComponent<Button>().interactable = true;
        NameText.color = new Color32(49, 39, 27, 255);
        // The extra "more" cell shows a localized label and never a price.
        if (isMore) {
            NameText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey("more");
            buyBg.SetActive(false);
        } else {
            if (GameManager.list_sight[type] == 1) {
                buyBg.SetActive(false);
                if (GameManager.SIGHT_TYPE == type) {
                    //状态
                    NameText.color = new Color32(234, 218, 175, 255);
                    chooseBtn.interactable = false;
                }
            } else {
                buyBg.SetActive(true);
                sightPrice = GameDataController.Instance.SightCostList[type];
                priceText.text = sightPrice.ToString();
            }
        }
    }

}
