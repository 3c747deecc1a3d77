/*
 * Drives one marquee card. InitObjData resets every child element, then configures the card for a
 * reward ID defined in MarqueeController, using the hint price saved in PlayerPrefs for the price
 * labels. MoveToPos, TurnFront and TurnFrontEnd form an iTween callback chain that slides the card
 * to a target and flips it by squashing the back face to zero width and then widening the front
 * face. RefreshPos recentres the card with its back face showing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarqueeItem : MonoBehaviour
{
    public GameObject obj_Back;
    public GameObject obj_Front;
    public GameObject obj_cellImage;
    public GameObject buttomImage;
    public GameObject HintObject;

    public Image Img_ForeverImg;
    public Text ForeverText;
    public Text HintText;
    public Text OldPrice;
    public Text NewPrice;
    public GameObject Light;
    /// <summary>
    /// marqueeCoin and marqueeDiamond are indexed 0 to 3 for the 100, 200, 500 and 1000 amounts;
    /// marqueeDiscount is read only at index 0.
    /// </summary>
    public Sprite[] marqueeCoin;
    public Sprite[] marqueeDiamond;
    public Sprite[] marqueeDiscount;
    public Sprite[] marqueeDiscountList;
    /// <summary>
    /// Index 0 colours COIN amounts and index 1 SECOND_COIN amounts, so at least two entries are
    /// needed.
    /// </summary>
    public List<Color> TextColor;
    public Color SaleColor;

    /// <summary>
    /// Index into percentsOff picked for the last limited-discount card.
    /// </summary>
    int RangeOff;

    /// <summary>
    /// Duration of each half of the flip; the whole flip takes twice this.
    /// </summary>
    float turnTime = 0.2f;
    float moveTime = 0.3f;

    /// <summary>
    /// Starts by restoring defaults so a reused card keeps nothing from its previous reward: front
    /// face at zero width ready for the flip, back face full size, hint badge, light and bottom
    /// image hidden, amount text white. An ID matching none of the branches keeps these defaults.
    /// </summary>
    public void InitObjData(int objType) {
        int HintPrice = PlayerPrefs.GetInt("ForeverHintPrice", 100);
        int[] percentsOff = new int[] { 75, 50, 25 };
        HintObject.transform.localScale = Vector3.zero;
        HintText.transform.localScale = Vector3.zero;
        Light.transform.localScale = Vector3.zero;
        this.transform.localPosition = Vector3.zero;
        obj_Back.transform.localScale = Vector3.one;
        obj_Front.transform.localScale = new Vector3(0, 1, 1);
        obj_cellImage.transform.localScale = Vector3.one;
        buttomImage.transform.localScale = Vector3.zero;
        Img_ForeverImg.transform.localScale = Vector3.zero;
        ForeverText.transform.localScale = Vector3.one;
        ForeverText.color = Color.white;
        obj_cellImage.GetComponent<Image>().color = Color.white;
        if (objType == MarqueeController.DISCOUNT_CURR)
        {
            HintObject.transform.localScale = Vector3.one;
            Light.transform.localScale = Vector3.one;
            buttomImage.transform.localScale = Vector3.one;
            HintText.gameObject.transform.localScale = Vector3.one;
            // The percentage shown is 100 minus the new price. Example: a saved price of 100 shows
            // -5%, 100 as the old price and 95 as the new; a saved price of 60 shows -45%, 60 and
            // 55. GainReward subtracts the same 5.
            HintText.text = "-" + (100 - (HintPrice - 5)).ToString() + "%";
            ForeverText.transform.localScale = Vector3.zero;
            Img_ForeverImg.transform.localScale = Vector3.one;
            OldPrice.text = HintPrice.ToString();
            NewPrice.text = (HintPrice - 5).ToString();
            obj_cellImage.GetComponent<Image>().color = SaleColor;
            obj_cellImage.GetComponent<Image>().sprite = marqueeDiscount[0];
        }
        else if (objType == MarqueeController.DISCOUNT_NEXTSTAGE)
        {
            HintObject.transform.localScale = Vector3.one;
            Light.transform.localScale = Vector3.one;
            buttomImage.transform.localScale = Vector3.one;
            ForeverText.transform.localScale = Vector3.zero;
            Img_ForeverImg.transform.localScale = Vector3.one;
            HintText.gameObject.transform.localScale = Vector3.one;
            obj_cellImage.GetComponent<Image>().sprite = marqueeDiscount[0];
            obj_cellImage.GetComponent<Image>().color = SaleColor;
            // Same layout with a step of 3: a saved price of 100 shows -3%, 100 and 97.
            HintText.text = "-" + (100 - (HintPrice - 3)).ToString() + "%";
            OldPrice.text = HintPrice.ToString();
            NewPrice.text = (HintPrice - 3).ToString();
        }
        else if (objType == MarqueeController.SECOND_COIN_MAX)
        {
            // The 1000 variants keep white text and also show buttomImage.
            ForeverText.text = "x" + 1000.ToString();
            buttomImage.transform.localScale = Vector3.one;
            obj_cellImage.GetComponent<Image>().sprite = marqueeDiamond[3];
        }
        else if (objType == MarqueeController.SECOND_COIN_MIN)
        {
            ForeverText.color = TextColor[1];
            ForeverText.text = "x" + 100.ToString();
            obj_cellImage.GetComponent<Image>().sprite = marqueeDiamond[0];
        }
        else if (objType == MarqueeController.SECOND_COIN_MIN_DOUBLE)
        {
            ForeverText.color = TextColor[1];
            ForeverText.text = "x" + 200.ToString();
            obj_cellImage.GetComponent<Image>().sprite = marqueeDiamond[1];
        }
        else if (objType == MarqueeController.SECOND_COIN_MIN_TRIPLE)
        {
            ForeverText.color = TextColor[1];
            ForeverText.text = "x" + 500.ToString();
            obj_cellImage.GetComponent<Image>().sprite = marqueeDiamond[2];
        }
        else if (objType == MarqueeController.COIN_MAX)
        {
            ForeverText.text = "x" + 1000.ToString();
            buttomImage.transform.localScale = Vector3.one;
            obj_cellImage.GetComponent<Image>().sprite = marqueeCoin[3];
        }
        else if (objType == MarqueeController.COIN_MIN)
        {
            ForeverText.color = TextColor[0];
            ForeverText.text = "x" + 100.ToString();
            obj_cellImage.GetComponent<Image>().sprite = marqueeCoin[0];
        }
        else if (objType == MarqueeController.COIN_MIN_DOUBLE)
        {
            ForeverText.color = TextColor[0];
            ForeverText.text = "x" + 200.ToString();
            obj_cellImage.GetComponent<Image>().sprite = marqueeCoin[1];
        }
        else if (objType == MarqueeController.COIN_MIN_TRIPLE)
        {
            ForeverText.color = TextColor[0];
            ForeverText.text = "x" + 500.ToString();
            obj_cellImage.GetComponent<Image>().sprite = marqueeCoin[2];
        }
        else if (objType == MarqueeController.DISCOUNT_LIMIT_DAY)
        {
            buttomImage.transform.localScale = Vector3.one;
            HintObject.transform.localScale = Vector3.one;
            HintText.gameObject.transform.localScale = Vector3.one;
            // Random.Range(0, 3) on ints gives 0, 1 or 2, so the discount is 75, 50 or 25 percent,
            // and integer division rounds the new price down. Example: price 95 at 50 off gives
            // 4750 / 100 = 47.
            RangeOff = Random.Range(0, 3);
            HintText.text = "-" + percentsOff[RangeOff].ToString() + "%";
            OldPrice.text = HintPrice.ToString();
            NewPrice.text = (HintPrice * (100 - percentsOff[RangeOff]) / 100).ToString();
            ForeverText.text = "24H";
            ForeverText.color = GameDataController.Instance.GetCurrThemeColor((int)ColorChangeListener.COLOR_INDEX.BLUE_1);
            // Limited offers hide the cell image and show the duration label instead; only the 24H
            // variant also shows buttomImage.
            obj_cellImage.transform.localScale = Vector3.zero;
        }
        else if (objType == MarqueeController.DISCOUNT_LIMIT_HOUR)
        {
            HintText.gameObject.transform.localScale = Vector3.one;
            HintObject.transform.localScale = Vector3.one;
            RangeOff = Random.Range(0, 3);
            HintText.text = "-" + percentsOff[RangeOff].ToString() + "%";
            OldPrice.text = HintPrice.ToString();
            NewPrice.text = (HintPrice * (100 - percentsOff[RangeOff]) / 100).ToString();
            ForeverText.text = "1H";
            ForeverText.color = GameDataController.Instance.GetCurrThemeColor((int)ColorChangeListener.COLOR_INDEX.BLUE_1);
            obj_cellImage.transform.localScale = Vector3.zero;
        }
        else if (objType == MarqueeController.DISCOUNT_LIMIT_QUARTER)
        {
            HintText.gameObject.transform.localScale = Vector3.one;
            HintObject.transform.localScale = Vector3.one;
            RangeOff = Random.Range(0, 3);
            HintText.text = "-" + percentsOff[RangeOff].ToString() + "%";
            OldPrice.text = HintPrice.ToString();
            NewPrice.text = (HintPrice * (100 - percentsOff[RangeOff]) / 100).ToString();
            ForeverText.text = "15M";
            ForeverText.color = GameDataController.Instance.GetCurrThemeColor((int)ColorChangeListener.COLOR_INDEX.BLUE_1);
            obj_cellImage.transform.localScale = Vector3.zero;
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Copies the target's local position, so card and target need the same parent space for the
    /// card to land on it. After fDelay plus moveTime (0.3 s), TurnFront starts the flip.
    /// </summary>
    public void MoveToPos(GameObject obj, float fDelay) {
        iTween.MoveTo(this.gameObject, iTween.Hash(new object[] { "easeType", iTween.EaseType.linear, "isLocal", true, "position", obj.transform.localPosition, "delay",fDelay, "oncomplete", "TurnFront", "oncompletetarget", this.gameObject,"time", moveTime }));
    }

    /// <summary>
    /// First half of the flip: squashes the back face to zero width, then TurnFrontEnd widens the
    /// front face that InitObjData left at zero width.
    /// </summary>
    public void TurnFront() {
        iTween.ScaleTo(obj_Back, iTween.Hash(new object[] { "local", true, "scale", new Vector3(0f, 1, 1), "time", turnTime, "oncomplete", "TurnFrontEnd", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear }));
    }

    void TurnFrontEnd() {
        iTween.ScaleTo(obj_Front, iTween.Hash(new object[] { "local", true, "scale", new Vector3(1f, 1, 1), "time", turnTime, "easetype", iTween.EaseType.linear }));
    }

    /// <summary>
    /// Recentres the card and restores the back face; the front face is left as it is, and
    /// InitObjData is what squashes it again.
    /// </summary>
    public void RefreshPos() {
        this.gameObject.transform.localPosition = new Vector3(0,0,0);
        obj_Back.transform.localScale = Vector3.one;
    }

    void Update()
    {
    }
}
