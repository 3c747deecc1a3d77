/*
 * Runs the game-over panel. On enable it animates the panel in, picks a localized message, and
 * picks one of two buttons based on GameManager.loseTime. It also shows a native ad when one is
 * ready. The back, restart and skip handlers each turn off the win flag and hide the native ad
 * before leaving. The ad widget stays at scale zero until an ad is ready, and RefreshNativeAds
 * fills and registers its views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class LosePanelController : MonoBehaviour
{
	public GUIAnim m_BlackBg;	
	public GUIAnim m_LosePanelGroup;

	private int curLevel;
	private int curChapter;

	public GameObject obj_SkipButton;

	public string[] loseStr1;
	public string[] loseStr2;
	public Text m_loseText;
	public Image img_LogoEdge;

	public GameObject[] showBtns;


	//Native Ads
	public GameObject txt_content;
	public GameObject txt_ctoa;
	public GameObject txt_headline;
	public GameObject img_adsIcon;
	public GameObject img_adsContent;
	public GameObject img_adchoice;
	public GameObject obj_Native;

	public List<GameObject> objs_ImgTexture2ds;

	private bool isDown;
    private float lastIsDownTime;

	public static LosePanelController s_instance;

	/// <summary>
	/// Lazily finds the scene instance the first time it is used.
	/// </summary>
	private Texture2D tempTexture2d;
	private Sprite pic;
	private float delay = 0.7f;

	public static LosePanelController Instance
	{
		get
		{
			if(s_instance == null)
			{
				s_instance = FindObjectOfType<LosePanelController>();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// The ad widget starts at scale zero, which hides it without deactivating it.
	/// </summary>
	void Start()
	{
		obj_Native.transform.localScale = Vector3.zero;
	}

	void OnEnable()
	{
		TSUIController.Instance.UpdateThemeDisplay();
		GameManager.Instance.ShowGoldGroup();
		m_BlackBg.MoveIn(GUIAnimSystem.eGUIMove.Self);
		m_LosePanelGroup.MoveIn(GUIAnimSystem.eGUIMove.Self);

		// loseTime above 1 switches to the second message set. Random.Range(0,3) on ints gives 0
		// to 2, so each array needs at least 3 keys.
		if(GameManager.loseTime > 1 )
		{
			m_loseText.text = LocalizationService.Instance.GetTextByKey(loseStr2[UnityEngine.Random.Range(0,3)].ToString());
		}
		else
		{
			m_loseText.text = LocalizationService.Instance.GetTextByKey(loseStr1[UnityEngine.Random.Range(0,3)].ToString());
		}

		// Example: loseTime 1 or 2 shows showBtns[0], and 3 or more shows showBtns[1]. The other
		// button is scaled to zero.
		if(GameManager.loseTime > 2 )
		{
			showBtns[1].transform.localScale = Vector3.one;
			showBtns[0].transform.localScale = Vector3.zero;
		}
		else
		{
			showBtns[0].transform.localScale = Vector3.one;
			showBtns[1].transform.localScale = Vector3.zero;
		}

		DisplayNativeAds();
	}

	/// <summary>
	/// Makes the ad widget visible only when an ad is ready. Otherwise it keeps its current scale.
	/// </summary>
	private void DisplayNativeAds()
	{
		if(ADSController.Instance.isADSNativeReady())
		{
			if (obj_Native.transform.localScale == Vector3.zero)
			{
				obj_Native.transform.localScale = Vector3.one;
			}
			ADSController.Instance.ShowNativeAdsContent(false);
		}
	}
	
	void OnDisable()
	{
		
	}
	
	void Update()
	{
	}

	public void ClosePanel()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Picks a random theme and redraws both displays when iStartGameTime is a multiple of 3, for
	/// example 0, 3 or 6.
	/// </summary>
	private void ChageTheme()
	{
		if(GameManager.iStartGameTime % 3 == 0)
		{
		    GameDataController.Instance.RandCurrThemeIndex();
		    TSUIController.Instance.UpdateThemeDisplay();
		    TSUIController.Instance.UpdateLevelThemeDisplay();
	    }
    }
		

	/// <summary>
	/// Resets loseTime, so the next loss starts again from the first message set.
	/// </summary>
	public void BackLevelBtnClick()
	{
		GameManager.Instance.isShowWin = false;
		ChageTheme();
		ADSController.Instance.HidehNativeAds();

		GameManager.loseTime = 0;
		StartCoroutine(GamePanelController.Instance.GameEndAni() );
		StartCoroutine( StartBackToLevel() );
	}

	public void AskFriend()
	{
		TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
		NorvaZoUtils.Instance.Share("AskFriendShare");
	}

	public void RestartBtnClick()
	{
		GameManager.Instance.isShowWin = false;
		ChageTheme();
		ADSController.Instance.HidehNativeAds();
		AnimationMoveOut();
		StartCoroutine( StartRestartGame() );
	}

	/// <summary>
	/// Reload runs first, and the panel closes after 1s so it can finish moving out.
	/// </summary>
	IEnumerator StartRestartGame()
	{
		GamePanelController.Instance.Reload();
		yield return new WaitForSeconds(1.0f);
		GameManager.Instance.HideGoldGroup();
		ClosePanel();
	}

	public void SkipBtnClick()
	{
		GameManager.Instance.isShowWin = false;
		ADSController.Instance.HidehNativeAds();
		TSUIController.Instance.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_SKIPLEVEL,string.Empty);
	}

	/// <summary>
	/// Time.timeScale is set back to 1 before the 0.5s wait, and WaitForSeconds uses scaled time.
	/// It then opens level select and resets the touch, arrow and hint state.
	/// </summary>
	IEnumerator StartBackToLevel()
	{
		TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_REVERSE);
		Time.timeScale = 1;
		AnimationMoveOut();

		yield return new WaitForSeconds(0.5f);

		GameManager.Instance.ShowGoldGroup();
		TSUIController.Instance.ShowLevelSelect(GameManager.Instance.currentLevel);
		GameManager.Instance.is_canTouch = true;
		GameManager.Instance.arrowRotation.z = 0.0f;

		GameManager.Instance.dottedLine.SetActive(false);
		GameManager.Instance.isUseHint = false;

		ClosePanel();
	}

	/// <summary>
	/// With closeAfterEnd, the panel is deactivated 0.2s after the move-out starts.
	/// </summary>
	public void AnimationMoveOut(bool closeAfterEnd = false)
	{
		m_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
		m_LosePanelGroup.MoveOut(GUIAnimSystem.eGUIMove.Self);

		if(closeAfterEnd)
		{
			Invoke("ClosePanel",0.2f);
		}

	}

	public void ShowAds()
	{

	}


	public void TestNativeAds()
	{
		if(ADSController.Instance.isADSNativeReady())
		{
			ADSController.Instance.ShowNativeAdsContent(false);
		}
	}

	/// <summary>
	/// Copies the ad's texts and textures into the widget, using only the first main image. Each
	/// Register call returns false on failure, which is only logged, and later calls still run.
	/// </summary>
	public void RefreshNativeAds(UnifiedNativeAd nativead)
	{
		txt_headline.GetComponent<Text>().text = nativead.GetHeadlineText();
		txt_content.GetComponent<Text>().text = nativead.GetBodyText();
		txt_ctoa.GetComponent<Text>().text = nativead.GetCallToActionText();
		img_adsIcon.GetComponent<RawImage>().texture = nativead.GetIconTexture(); // For the icon Texture
		img_adsContent.GetComponent<RawImage>().texture = nativead.GetImageTextures()[0]; // For the main Texture
		img_adchoice.GetComponent<RawImage>().texture = nativead.GetAdChoicesLogoTexture(); // For the info icon Texture
	
		bool isRegisterSucc =	nativead.RegisterIconImageGameObject(img_adsIcon); 
		if(isRegisterSucc == false)
		{
			Debug.Log("dbg  RegisterIconImageGameObject  failed!");
		}
		isRegisterSucc = nativead.RegisterAdChoicesLogoGameObject(img_adchoice); 
		if(isRegisterSucc == false) 
		{
			Debug.Log("dbg  RegisterAdChoicesLogoGameObject  failed!");
		}
		isRegisterSucc = nativead.RegisterBodyTextGameObject(txt_content); 
		if(isRegisterSucc == false)
		{
			Debug.Log("dbg  RegisterBodyTextGameObject  failed!");
		}
		isRegisterSucc = nativead.RegisterCallToActionGameObject(txt_ctoa); 
		if(isRegisterSucc == false)
		{
			Debug.Log("dbg  RegisterCallToActionGameObject  failed!");
		}
		isRegisterSucc = nativead.RegisterHeadlineTextGameObject(txt_headline); 
		if(isRegisterSucc == false)
		{
			Debug.Log("dbg  RegisterHeadlineTextGameObject  failed!");
		}

		nativead.RegisterImageGameObjects(objs_ImgTexture2ds);
	}

	private void HideNativeAds()
	{
		obj_Native.transform.localScale = Vector3.zero;
	}

}
