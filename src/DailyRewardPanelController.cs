/*
 * Runs a three-step daily reward panel keyed on GameManager.i_GetDailyReward, the index of the
 * next reward to claim. RefreshData draws the slots and gates the claim button, getRewardClick
 * animates the current gift with iTween, and ShowEnd, called when that move completes, grants the
 * reward, records the claim and hides the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailyRewardPanelController : MonoBehaviour {


	public GUIAnim m_BlackBg;
	public GUIAnim m_Bg;


	public GameObject[] FinishObject;
	public GameObject[] chooseKuang;
	public Text[] text1;
	public Text[] text2;
	public GameObject[] giftObject;
	public GameObject closeBtn;

	public Button ChooseBtn;

	public static DailyRewardPanelController s_instance;
	public static DailyRewardPanelController Instance{
		get{ 
			if(s_instance== null)
				s_instance	= FindObjectOfType<DailyRewardPanelController>();
			return s_instance;
		}
	}
	// Use this for initialization
	void OnEnable(){
		m_BlackBg.MoveIn();
		m_Bg.MoveIn ();
		RefreshData ();
	}
	void OnDisable(){
		m_BlackBg.MoveOut();
		m_Bg.MoveOut ();
	}
	void Start () {
		
	}
	public void RefreshData(){
		// For i_GetDailyReward 1: slot 0 is marked finished with its texts at 0.3 alpha, slot 1
		// gets the highlight frame, and slot 2 stays plain.
		for (int i = 0; i < 3; i++) {
			if (i == GameManager.i_GetDailyReward) {
				chooseKuang [i].SetActive (true);
			} else {
				chooseKuang [i].SetActive (false);
			}
			if (i < GameManager.i_GetDailyReward) {
				FinishObject [i].SetActive (true);
				Color c1 = text1 [i].color;
				c1.a = 0.3f;
				text1 [i].color = c1;
				Color c2 = text2 [i].color;
				c2.a = 0.3f;
				text2 [i].color = c2;
			} else {

				FinishObject [i].SetActive (false);
			}
			// Gift position and scale are reset here because the claim animation moves and scales
			// them.
			giftObject [i].transform.localPosition = new Vector3 (0, 0, 0);
			giftObject [i].transform.localScale = new Vector3 (1, 1, 1);
		}
		// The button is usable only while a reward is pending (i_DailyReward 1) and fewer than
		// three have been claimed.
		if (GameManager.i_DailyReward == 1 && GameManager.i_GetDailyReward < 3) {
			ChooseBtn.interactable = true;
		} else {
			ChooseBtn.interactable = false;
		}
	}
	public void showCloseBtn(bool isShow){
		closeBtn.gameObject.SetActive (isShow);
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void getRewardClick(){
		GameManager.i_DailyReward = 0;
		// TYPE1 slides the gift in local space to (-80,-521) over 1 s while shrinking it to zero
		// over 1.5 s; other types move it in world space to (0,70) and grow it to 1.5 over 0.5 s.
		if (GameManager.i_GetDailyReward == (int)TEAM_DAILYREWARD_TYPE.TYPE1) {
			Hashtable giftMoveArgs = new Hashtable ();
			giftMoveArgs.Add ("time", 1f);
			giftMoveArgs.Add ("easeType", iTween.EaseType.easeOutQuart);
			giftMoveArgs.Add ("islocal", true);
			giftMoveArgs.Add ("position", new Vector3(-80, -521));
			giftMoveArgs.Add ("oncomplete", "ShowEnd");
			giftMoveArgs.Add ("oncompleteparams", giftObject[GameManager.i_GetDailyReward]);
			giftMoveArgs.Add ("oncompletetarget", this.gameObject);

			iTween.MoveTo (giftObject[GameManager.i_GetDailyReward], giftMoveArgs);
			iTween.ScaleTo(giftObject[GameManager.i_GetDailyReward],new Vector3(0,0,0),1.5f);
		} else {
			Hashtable giftMoveArgs = new Hashtable ();
			giftMoveArgs.Add ("time", 0.5f);
			giftMoveArgs.Add ("easeType", iTween.EaseType.easeOutQuart);
			giftMoveArgs.Add ("islocal", false);
			giftMoveArgs.Add ("position", new Vector3(-0,70));
			giftMoveArgs.Add ("oncomplete", "ShowEnd");
			giftMoveArgs.Add ("oncompleteparams", giftObject[GameManager.i_GetDailyReward]);
			giftMoveArgs.Add ("oncompletetarget", this.gameObject);

			iTween.MoveTo (giftObject[GameManager.i_GetDailyReward], giftMoveArgs);
			iTween.ScaleTo(giftObject[GameManager.i_GetDailyReward],new Vector3(1.5f,1.5f,0),0.5f);
		}

	}

	public void ShowEnd(GameObject obj){
		// TYPE0 adds 100 gold from the gift's position and TYPE2 calls RefreshHintTime with the
		// hint cooldown and 50; any other type grants nothing in this method.
		if (GameManager.i_GetDailyReward == (int)TEAM_DAILYREWARD_TYPE.TYPE0) {
			GameManager.Instance.AddGoldCollectIPositionType (obj.transform.position, 100);

		} else if (GameManager.i_GetDailyReward == (int)TEAM_DAILYREWARD_TYPE.TYPE2) {
			GameManager.Instance.RefreshHintTime (GameManager.i_HintSale_CD, 50);
		}
		GameManager.Instance.SubDailyReward ();
		TSNotification.Instance.CreateLocalNotificationById ((int)TEAM_NOTIFICATION.DAILY_REWARD);
		this.gameObject.SetActive (false);

	}
	public void closeObject(){
		this.gameObject.SetActive (false);
	}
}
