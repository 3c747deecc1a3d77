/*
 * Drives one cell of a skin list. cellType indexes GameManager.list_skin, GameDataController's
 * skin name and unlock lists, and the PlayerPrefs key "SkinList" plus cellType. currentSkin
 * redraws the cell's text, colour and Mask/tryImage/m_have overlays from that shared state.
 * chooseSkin either applies and saves the skin, or passes the index to the parent
 * SkinPanelController's purchase view. A cell flagged isMore opens the shop instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinCell : MonoBehaviour {
	public int cellType;

	public bool isMore;

	public Button skinBtn;
	public Image Mask;
	// 试用
	public Image tryImage;

	public Image m_have;

	public Text SkinNameText;

	public Text SkinCostText;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only the overlays change here. STATUS_CURR_SELECTED leaves them as they are, and a value
	/// matching none of the three constants does nothing.
	/// </summary>
	public void ChangeCellStatus(int iStatus){
		
		if (iStatus == ShopPanelController.STATUS_CURR_SELECTED) {
			// 当前的皮肤
		}else if(iStatus == ShopPanelController.STATUS_HAVE) {
			//已经拥有
			Mask.gameObject.SetActive(false);
			tryImage.gameObject.SetActive(false);

		}else if(iStatus == ShopPanelController.STATUS_NO_HAVE) {
			//还没有 但可以试用
			if(GameManager.list_skin[cellType] == 1 && PlayerPrefs.GetInt("SkinList" + cellType.ToString()) == 0){
				//试用
				tryImage.gameObject.SetActive(true);
				Mask.gameObject.SetActive(false);
			}else {
				tryImage.gameObject.SetActive(false);
				Mask.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Every branch that is not isMore reads the shared lists at cellType, so the index must be
	/// valid in all of them.
	/// </summary>
	public void currentSkin(){
		if (isMore) {
			SkinNameText.text = LocalizationService.Instance.GetTextByKey ("more");
			Mask.gameObject.SetActive (false);
			tryImage.gameObject.SetActive (false);
			m_have.gameObject.SetActive (false);
		} else {
			SkinNameText.text = LocalizationService.Instance.GetTextByKey (GameDataController.Instance.SkinNameList [cellType].ToString ());
			SkinCostText.text = GameDataController.Instance.SkinUnLockList[cellType].ToString();
			if (GameManager.THEME_TYPE == cellType) {
				// The child named "Text" gets the light colour only when this cell's index equals
				// the current THEME_TYPE.
				transform.Find ("Text").gameObject.GetComponent<Text> ().color = new Color32 (234, 218, 175, 255);
			} else {
				transform.Find ("Text").gameObject.GetComponent<Text> ().color = new Color32 (49, 39, 27, 255);
			}
			m_have.gameObject.SetActive (false);
			if (PlayerPrefs.GetInt ("SkinList" + cellType.ToString ()) == 0) {
				m_have.gameObject.SetActive (false);
			}else if (cellType == 0) {
				m_have.gameObject.SetActive (false);
			} else {
				m_have.gameObject.SetActive (true);
			}
			// A list_skin value of 0 shows Mask; any other value hides it.
			if (GameManager.list_skin[cellType] == 0){
				Mask.gameObject.SetActive (true);
			} else {
				Mask.gameObject.SetActive (false);
			}
			// For example, if list_skin[3] is 1 and SkinList3 is 0, tryImage shows while m_have
			// stays hidden, because the badge needs a nonzero key.
			if(GameManager.list_skin[cellType] == 1 && PlayerPrefs.GetInt("SkinList" + cellType.ToString()) == 0){
				//试用
				tryImage.gameObject.SetActive (true);
			}else{
				tryImage.gameObject.SetActive (false);
			}
		}
	}

	public void chooseSkin(){
		if (isMore) {
			// The theme panel is closed and the static item types are set before the shop opens,
			// so the shop reads the new values.
			GetComponentInParent<ThemePanelController>().closeClick();
			ShopPanelController.itemType = 1;
			ThemePanelController.itemType = 0;
			TSUIController.Instance.ShowShop();
			ShopPanelController.m_type = 1;
		} else {
			// A value of 1 makes the skin selectable. Any other value opens the purchase view for
			// this index.
			if (GameManager.list_skin[cellType] == 1) {
				GameManager.THEME_TYPE = cellType;
				PlayerPrefs.SetInt ("ThemeType", GameManager.THEME_TYPE);
				// Choosing a skin zeroes the dark and light theme values and also writes 0 to
				// their keys, so they stay cleared on the next load.
				GameManager.THEME_TYPE_DARK = 0;
				PlayerPrefs.SetInt ("DarkTheme", GameManager.THEME_TYPE_DARK);
				GameManager.THEME_TYPE_LIGHT = 0;
				PlayerPrefs.SetInt ("LightTheme", GameManager.THEME_TYPE_LIGHT);

				// The display updates first, and then updateCell makes every cell re-read
				// THEME_TYPE and recolour.
				TSUIController.Instance.UpdateThemeDisplay();
				GetComponentInParent<SkinPanelController>().updateCell();
			} else {
				GetComponentInParent<SkinPanelController>().buySkinView(cellType);
			}
		}
	}
}
