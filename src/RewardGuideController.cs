/*
 * Runs a reward popup worth 50 coins. On enable it shows the first button group, plays the move-in
 * animations and fills in the coin count and the localized explanation. GetGiftClick sends choices
 * 1 to 3 to GetGiftAnim, and each of these closes the panel. Choice 2 plays a rewarded video when
 * one is ready and otherwise grants the coins directly, and choice 3 grants them directly. ShowAds
 * is a separate forced video limited to once per day, keyed on the first-login and last-shown
 * dates stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class RewardGuideController : MonoBehaviour
{
	public GUIAnim m_BlackBg;
	public GUIAnim m_Bg;
	public GameObject GetGiftObject;
	public GameObject obj_BtnGroupFree;
	public GameObject obj_BtnGroupDaily;

	public GameObject GiftObject;
	public Text CountText;
	public Text GetCoinExplain;
	private int GetCoin;

	public Button btnGetDouble;

	public static RewardGuideController s_instance;
	public static RewardGuideController Instance
	{
		get
		{
			if (s_instance == null)
			{
				// The search runs only when nothing is cached or the cached object was destroyed.
				s_instance = GameObject.FindObjectOfType<RewardGuideController>();
			}
			return s_instance;
		}
	}
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	/// <summary>
	/// 1 shows the free group and 2 shows the daily group; any other value leaves both as they are.
	/// </summary>
	public void ShowBtnGroup(int iIndex)
	{
		if (iIndex == 1) 
		{
			obj_BtnGroupFree.SetActive (true);
			obj_BtnGroupDaily.SetActive (false);
		}
		else if (iIndex == 2) 
		{
			obj_BtnGroupFree.SetActive (false);
			obj_BtnGroupDaily.SetActive (true);
		}
	}
	public void showObject()
	{
		GetGiftObject.SetActive(true);
		getGift();
	}

	void getGift()
	{
		// The reward amount is set only here. ShowAds and GetGiftAnim pass GetCoin on, so they
		// rely on OnEnable having run this first.
		GetCoin = 50;
		CountText.text = GetCoin.ToString();

		GetCoinExplain.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey_1("GetCoin", GetCoin.ToString());
	}

	void OnEnable()
	{
		TSUIController.Instance.UpdateThemeDisplay();

		ShowBtnGroup (1);
		m_BlackBg.MoveIn (GUIAnimSystem.eGUIMove.Self);
		m_Bg.MoveIn (GUIAnimSystem.eGUIMove.Self);
		showObject();
	}

	void OnDisable()
	{
		// Stops any pending CheckAdsReady calls so they do not keep running while the panel is
		// closed.
		CancelInvoke("CheckAdsReady");
		m_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
		m_Bg.MoveOut(GUIAnimSystem.eGUIMove.Self);
	}

	public void CheckAdsReady()
	{
		// If no-ads was bought, the double button is enabled at once and polling stops. Otherwise
		// polling stops only when a rewarded video is ready.
		if (!ADSController.Instance.IsNoAdsInAppPurchased()) 
		{
			if (ADSController.Instance.isADSRewardVideoReady ()) 
			{
				CancelInvoke("CheckAdsReady");
				btnGetDouble.interactable = true;
			}
		} 
		else 
		{
			CancelInvoke("CheckAdsReady");
			btnGetDouble.interactable = true;
		}
	}

	public void DisableBtns()
	{
	}
	public void EnableBtns()
	{
	}
	public void AnimationEnd(GameObject obj)
	{
		GetGiftObject.SetActive(true);
	}
	public void GetGiftClick(int i)
	{
		TSSoundController.Instance.PlaySound( TSSoundController.SOUND_TYPE.CLICK_PAPER);
		if (i == 1) 
		{ 
			GetGiftAnim(1);
		}
		else if (i == 2) 
		{ 
			GetGiftAnim(2);	
		}
		else if (i == 3) 
		{ 
			GetGiftAnim(3);	
		}
	}

	public void ShowAds()
	{
		Debug.Log ("xzz FirstLoginDate === " + (PlayerPrefs.GetString ("FirstLoginDate")).ToString ());
		// Missing keys fall back to the stored default date, which is in the past, so both checks
		// pass; stored text must match yyyyMMdd exactly.
		DateTime FirstLoginDate = DateTime.ParseExact((PlayerPrefs.GetString("FirstLoginDate", "19700101")).ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
		// The video is skipped on the day of first login. The test treats any earlier calendar day
		// as past: day 40 against today's day 41 passes, and the same day fails.
		if (FirstLoginDate.DayOfYear < DateTime.Now.DayOfYear || FirstLoginDate.Year < DateTime.Now.Year) 
		{
			DateTime LastRewardGuide = DateTime.ParseExact((PlayerPrefs.GetString("LastRewardGuide", "19700101")).ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
			if (LastRewardGuide.DayOfYear < DateTime.Now.DayOfYear || LastRewardGuide.Year < DateTime.Now.Year) 
			{
				if (ADSController.Instance.isADSRewardVideoReady ()) 
				{
					ADSController.Instance.ShowVideoAds (ADSController.TYPE_REWARD_GUIDE_FORCE, "rewarded_closeforced", GetCoin, GiftObject.transform.position);
					ShowBtnGroup(2);
					// Saving today's date limits the forced video to once per day. The rewarded
					// video in GetGiftAnim writes the same key.
					PlayerPrefs.SetString ("LastRewardGuide", String.Format ("{0:yyyyMMdd}", DateTime.Now));
				}
			}
		}
	}

	public void GetGiftAnim(int iIndex)
	{
		if (iIndex == 2) {
			if (ADSController.Instance.isADSRewardVideoReady ()) {
				ADSController.Instance.ShowVideoAds (ADSController.TYPE_REWARD_GUIDE, "rewarded_closeshop", GetCoin, GiftObject.transform.position);
				PlayerPrefs.SetString ("LastRewardGuide", String.Format ("{0:yyyyMMdd}", DateTime.Now));
			} else {
				// With no video ready, the coins are still granted, so choice 2 never leaves the
				// player empty-handed.
				GameManager.Instance.AddGoldCollectIPositionType (GiftObject.transform.position, GetCoin);
			}
		} else if (iIndex == 3) {
			GameManager.Instance.AddGoldCollectIPositionType (GiftObject.transform.position, GetCoin);
		}
		// The panel closes after every choice, including 1, which grants nothing here.
		gameObject.SetActive(false);
	}
}
