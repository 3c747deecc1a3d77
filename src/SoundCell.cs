/*
 * Shows one entry of the sound list built by SoundPanelController. cellType indexes
 * GameManager.list_sound and GameDataController's sound name and unlock lists. Start fills the
 * text once and calls currentSound, which the panel's updateCell calls again on every cell after a
 * change. chooseSound applies an unlocked sound only while the parent panel's m_type is 1. An
 * isMore cell opens the shop instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundCell : MonoBehaviour {
	public int cellType;

	public bool isMore;

	public Button soundBtn;
	public Image Mask;

	public Image m_have;

	public Text SoundNameText;

	public Text SoundUnLockText;

	// Use this for initialization
	void Start () {
		// An isMore cell reads none of the indexed lists.
		if (isMore) {
			SoundNameText.text = LocalizationService.Instance.GetTextByKey ("more");
			Mask.gameObject.SetActive (false);
			m_have.gameObject.SetActive (false);
		} else {
			SoundNameText.text = LocalizationService.Instance.GetTextByKey (GameDataController.Instance.SoundNameList [cellType].ToString ());
			// The unlock text is also passed through localization as a key.
			SoundUnLockText.text = LocalizationService.Instance.GetTextByKey (GameDataController.Instance.SoundUnLockList[cellType].ToString());

			currentSound();
		}
	}


	/// <summary>
	/// Unlike the skin cell, both m_have and Mask depend only on list_sound, and index 0 never
	/// shows the badge.
	/// </summary>
	public void currentSound(){
		if (GameManager.SOUND_TYPE == cellType){
			transform.Find ("Text").gameObject.GetComponent<Text> ().color = new Color32 (234, 218, 175, 255);
		} else {
			transform.Find ("Text").gameObject.GetComponent<Text> ().color = new Color32 (49, 39, 27, 255);
		}
		m_have.gameObject.SetActive (false);
		if (GameManager.list_sound[cellType] == 0) {
			m_have.gameObject.SetActive (false);
		} else if (cellType == 0) {
			m_have.gameObject.SetActive (false);
		} else {
			m_have.gameObject.SetActive (true);
		}
		if (GameManager.list_sound[cellType] == 0){
			Mask.gameObject.SetActive (true);
		} else {
			Mask.gameObject.SetActive (false);
		}
	}

	public void chooseSound(){
		if (isMore) {
			// m_type is set to 3 before closeClick. If the panel closes, closeClick turns 3 back
			// into 1.
			GetComponentInParent<SoundPanelController>().m_type = 3;
			ShopPanelController.itemType = 3;
			GetComponentInParent<SoundPanelController>().closeClick();
			TSUIController.Instance.ShowShop();
			ShopPanelController.m_type = 1;
		} else {
			if (GameManager.list_sound[cellType] == 1) {
				// When m_type is not 1, for example 2, tapping an unlocked sound does nothing.
				// Tapping a locked one never does anything.
				if (GetComponentInParent<SoundPanelController>().m_type == 1) {
					GameManager.SOUND_TYPE = cellType;
					PlayerPrefs.SetInt ("SoundType", GameManager.SOUND_TYPE);
					TSUIController.Instance.UpdateSound();
					GetComponentInParent<SoundPanelController>().updateCell();

					GetComponentInParent<SoundPanelController>().closeClick();
				}
			} else {
				
			}
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
