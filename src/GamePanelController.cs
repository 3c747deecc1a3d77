/*
 * Drives the in-level HUD. On enable it fills the chapter, level and hint-price labels, slides the
 * bottom bar in, and starts a repeating poll that enables the watch-video button once a rewarded
 * ad is ready. Each frame, while a hint sale is running, Update shows a countdown, swaps the hint
 * button sprite by price tier and starts the rotating flash; when the sale ends it puts the price
 * back. Button handlers spend gold through GameManager for hints and level skips, and open the
 * pause, share and ad flows. Win, lose and reload hand off to TSUIController and GameManager, and
 * level switches act on the objects a LevelInfoController links to.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GamePanelController : MonoBehaviour {

    public Button btn_Exitgame;
    public GameObject obj_AskFriend;
    public Button btn_UseHint;
    public Button btn_SkipLevel;
    public Button Btn_Watchvideo;
    public GameObject Img_WatchvideoShadow;
    public Text txt_HintCount;
    public Text txt_currLevel;
    public Text txt_currChapter;
    public Text txt_currCountDown, txt_freecount;
    public GameObject SpecialHint;
    public GameObject obj_GiftBox;
    public GameObject PauseBtn;
    public GameObject PauseBtnShadow;
    public GameObject pausePointObject;
    public GameObject watchVideoObject;
    public Image img_ConverImg;

    public Rigidbody2D rigi_Rotate;

    private int currCountDownNum = 0;
    private float fTimeSpend;

    public bool bIsDebug;
    public Text HintCD, txt_HintPrice;
    public Sprite HintImage100, HintImage75, HintImage50, HintImage25;
    public GameObject DownObject, slideObject;
    public GameObject obj_Flash, obj_GuideHand;
    /// <summary>
    /// Holds the GuideThemePoint preference read in OnEnable; a stored 0 shows the pause-button
    /// marker unless the light theme is on.
    /// </summary>
    private int showPoint = 0;
    public static GamePanelController s_instance;
    /// <summary>
    /// Lazy lookup: if the static field is null, it takes the first active GamePanelController in
    /// the scene, and keeps it for later calls.
    /// </summary>
    public static GamePanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<GamePanelController>();
            }
            return GamePanelController.s_instance;
        }
    }

    /// <summary>
    /// Scratch values for the sale countdown in Update. GB_time is the number of seconds left
    /// before the sale's end stamp.
    /// </summary>
    private DateTime GB_startTime;
    private DateTime GB_nowTime;
    private long GB_unixTime;
    public float GB_time;
    private int GB_hour, GB_minute, GB_second;
    /// <summary>
    /// The hint price captured when a hint is bought, so the amount compared against gold is the
    /// same amount deducted.
    /// </summary>
    private int expendGold;

    // Use this for initialization
    void Start()
    {
    }

	
	/// <summary>
	/// Chapter and level indices are zero-based, so 1 is added and D2 pads the result: chapter 0,
	/// level 8 shows "01" and "09". The countdown label also shows the level number. The hint
	/// button is re-enabled and the label's alpha set back to 1, undoing the dimming applied by
	/// DoHintAction.
	/// </summary>
	public void RefreshLevelDisplay () {
		txt_currChapter.text = string.Format("{0:D2}",GameManager.Instance.currentChapter + 1);
		txt_currLevel.text = string.Format("{0:D2}",GameManager.Instance.currentLevel + 1);
		txt_currCountDown.text = string.Format("{0:D2}",GameManager.Instance.currentLevel + 1);
		btn_UseHint.interactable = true;
		HintCD.color = new Color(HintCD.color.r,HintCD.color.g,HintCD.color.b,1);	
		txt_HintPrice.text = GameManager.Instance.i_HintPrice.ToString();
	}

    /// <summary>
    /// Order matters here: the level labels and free-video count are refreshed before the start
    /// animation runs. The watch button starts disabled and only CheckAdsReady turns it on.
    /// </summary>
    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();
        GameManager.Instance.HideGoldGroup();
        RefreshLevelDisplay();
        GameManager.Instance.RefreshGoldText();
        RefreshFreeCountText();
        StartCoroutine(GameStartAni());
        GameManager.i_FreeCoinTime = GameManager.Instance.GetFreeCoinTime();

        Btn_Watchvideo.interactable = false;

        // Cancelling first keeps a second poller from stacking up when the panel is enabled again.
        // Polling starts 5 s in and repeats every 10 s, and only while free videos remain.
        CancelInvoke("CheckAdsReady");
        if (GameManager.i_FreeCoinTime > 0)
        {
            InvokeRepeating("CheckAdsReady", 5, 10);
        }

		btn_UseHint.interactable = true;
		HintCD.color = new Color (HintCD.color.r, HintCD.color.g, HintCD.color.b, 1);
		HintCD.text = "Hint";
		txt_HintPrice.text = GameManager.Instance.i_HintPrice.ToString();

        // A missing key reads as -1, so the marker appears only when 0 was stored and
        // LightThemeEnabled is not 1.
        showPoint = PlayerPrefs.GetInt("GuideThemePoint", -1);
        GameManager.Instance.lightThemeEnabled = PlayerPrefs.GetInt("LightThemeEnabled", 0);
        if (showPoint == 0 && GameManager.Instance.lightThemeEnabled != 1)
        {
            pausePointObject.SetActive(true);
        }

        // Goes through Instance, so the animation stopped is the one on whichever panel the lazy
        // lookup resolved.
        Instance.SpecialHint.GetComponent<Animation>().Stop();
    }

    /// <summary>
    /// Unlike OnEnable, this checks only that the light-theme flag is 0 and ignores
    /// GuideThemePoint.
    /// </summary>
    private void CheckAndShowPausePoint()
    {
        if (GameManager.Instance.lightThemeEnabled == 0)
        {
            pausePointObject.SetActive(true);
        }
    }

    /// <summary>
    /// Clears the ad poll and any pending guide-hand timeout so that no callback from this enable
    /// cycle is left queued.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("CheckAdsReady");
        CancelInvoke("StopGuideHand");
    }

    /// <summary>
    /// Treats a canvas scaler that matches height as the tablet layout. The float is truncated, so
    /// 0.5 becomes 0 and gives false; only a full 1.0 gives true. Without a main canvas the answer
    /// is false.
    /// </summary>
    bool CheckIsPad()
    {
        if(GameManager.Instance.mainCanvas)
        {
            int iScaleMode = (int)GameManager.Instance.mainCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight;
            if(iScaleMode == 1)
            {
                return true;
            }else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the y of each button's local position changes (10 on a tablet layout, 0 otherwise); x
    /// and z are kept. The bottom bar then eases to y -521 over 0.5 s with an overshooting curve.
    /// The tween runs on its own, so the coroutine can end after 0.1 s.
    /// </summary>
    IEnumerator GameStartAni()
    {
        Vector3 tempVec = Vector3.zero;

        if (CheckIsPad())
        {
            tempVec = btn_UseHint.transform.localPosition;
            tempVec.y = 10;
            btn_UseHint.transform.localPosition = tempVec;
            tempVec = Btn_Watchvideo.transform.localPosition;
            tempVec.y = 10;
            Btn_Watchvideo.transform.localPosition = tempVec;
            tempVec = obj_AskFriend.transform.localPosition;
            tempVec.y = 10;
            obj_AskFriend.transform.localPosition = tempVec;
            tempVec = PauseBtn.transform.localPosition;
            tempVec.y = 10;
            PauseBtn.transform.localPosition = tempVec;
        }else
        {
            tempVec = btn_UseHint.transform.localPosition;
            tempVec.y = 0;
            btn_UseHint.transform.localPosition = tempVec;
            tempVec = Btn_Watchvideo.transform.localPosition;
            tempVec.y = 0;
            Btn_Watchvideo.transform.localPosition = tempVec;
            tempVec = obj_AskFriend.transform.localPosition;
            tempVec.y = 0;
            obj_AskFriend.transform.localPosition = tempVec;
            tempVec = PauseBtn.transform.localPosition;
            tempVec.y = 0;
            PauseBtn.transform.localPosition = tempVec;
        }

        iTween.MoveTo(DownObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true
                                 , "position", new Vector3(0f, -521f, 0f), "time", 0.5f));

		txt_currCountDown.CrossFadeAlpha(5f, 0.5f, false);

        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Moves the bottom bar down to y -952, below its in-game spot at -521. After 0.1 s it starts
    /// the level-hiding animation as a separate coroutine, so both overlap.
    /// </summary>
    public IEnumerator GameEndAni()
    {
        iTween.MoveTo(DownObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true
                                 , "position", new Vector3(0f, -952f, 0f), "time", 0.5f));

        yield return new WaitForSeconds(0.1f);

		StartCoroutine(HideLevelAni());
	}

    /// <summary>
    /// Objects are found by their scene names, with the "(Clone)" suffix that Instantiate adds, and
    /// each one is null-checked. Nothing is destroyed here: the level is only scaled or faded out
    /// visually.
    /// </summary>
    public IEnumerator HideLevelAni()
    {
        txt_currCountDown.CrossFadeAlpha(0f, 0.5f, false);

        var Sight = GameObject.Find("Sight");
        var Endpoint = GameObject.Find("Endpoint(Clone)");
        var Endpoint_Particle = GameObject.Find("Endpoint_Particle");
        var blockParent = GameObject.Find("BlockParent");
        var ShootBall = GameObject.Find("ShootBall(Clone)");
        var Coins = GameObject.FindGameObjectsWithTag("Coin");

        // The shot ball is hidden at once. Blocks, sight, endpoint, particles and coins shrink to
        // zero over 0.3 s.
        if (ShootBall)
        {
            ShootBall.SetActive(false);
        }
        if (blockParent) {
            for (int i = 0; i < blockParent.transform.childCount; i++)
            {
                GameObject obj = blockParent.transform.GetChild(i).gameObject;

                iTween.ScaleTo(obj, iTween.Hash("local", true, "scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
            }
        }
        if (Sight) {
            iTween.ScaleTo(Sight, iTween.Hash("local", true, "scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
        }
        if (Endpoint) {
            iTween.ScaleTo(Endpoint, iTween.Hash("local", true, "scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
        }
        if (Endpoint_Particle)
        {
            iTween.ScaleTo(Endpoint_Particle, iTween.Hash("local", true, "scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeInBack));
        }

		if (Coins.Length > 0 ) {
			for (int i = 0; i < Coins.Length; i++)
			{
				iTween.ScaleTo (Coins[i], iTween.Hash ("local", true, "scale", Vector3.zero, "time",0.3f,"easetype",iTween.EaseType.easeInBack));

			}

		}

        // Guide objects with an Image fade through iTween, and those with a Text use
        // CrossFadeAlpha. Objects with neither component are left as they are.
        var Guides = GameObject.FindGameObjectsWithTag("Guide");

		if (Guides.Length > 0) {
			for (int i = 0; i < Guides.Length; i++)
			{
				if (Guides[i].GetComponent<Image> ()) {
					
					iTween.FadeTo (Guides[i], iTween.Hash ("amount",0,"time",0.3f));
				}
				else if (Guides[i].GetComponent<Text> ()) {

					Guides[i].GetComponent<Text>().CrossFadeAlpha(0f, 0.3f, false);
				}

			}
		}

        // Yielding any non-yield-instruction value just waits one frame before the coroutine ends.
        yield return 1;
	}

    /// <summary>
    /// Once the no-ads purchase is owned, the watch button and its shadow are disabled and scaled
    /// to zero. The pause button and its shadow are moved to x 0 to take the freed space. Otherwise
    /// the free-video group shows the remaining count, or is hidden when the count is 0.
    /// </summary>
    public void RefreshFreeCountText()
    {
        if (!ADSController.Instance.IsNoAdsInAppPurchased())
        {
            GameManager.i_FreeCoinTime = GameManager.Instance.GetFreeCoinTime();

            if (GameManager.i_FreeCoinTime > 0)
            {
                watchVideoObject.SetActive(true);
                txt_freecount.text = GameManager.i_FreeCoinTime.ToString();
            }
            else
            {
                txt_freecount.text = "0";
                watchVideoObject.SetActive(false);
            }
        }else
        {
            Btn_Watchvideo.interactable = false;
            Btn_Watchvideo.transform.localScale = Vector3.zero;
            Img_WatchvideoShadow.transform.localScale = Vector3.zero;
            Vector3 tempVec = PauseBtn.transform.localPosition;
            tempVec.x = 0;
            PauseBtn.transform.localPosition = tempVec;
            PauseBtnShadow.transform.localPosition = tempVec;
        }
    }

    /// <summary>
    /// Raises gravity on the rotating body to 40 for 2 s, then SubRotateSpeed sets it back to 4.
    /// Each call queues its own reset, so the first pending reset lowers the value even if a later
    /// call raised it again.
    /// </summary>
    private void AddRotateSpeed()
    {
        rigi_Rotate.gravityScale = 40;
        Invoke("SubRotateSpeed", 2);
    }

    private void SubRotateSpeed()
    {
        rigi_Rotate.gravityScale = 4;
    }

    /// <summary>
    /// Runs on a repeating Invoke. It stops itself once the ad reports ready, whether or not free
    /// videos remain, or once no-ads has been bought. If the ad isn't ready it keeps polling. The
    /// button is only enabled when an ad is ready and the free count is above 0.
    /// </summary>
    private void CheckAdsReady()
    {
        if (!ADSController.Instance.IsNoAdsInAppPurchased())
        {
            if (ADSController.Instance.isADSRewardVideoReady())
            {
                if (GameManager.Instance.GetFreeCoinTime() > 0)
                {
                    Btn_Watchvideo.interactable = true;
                }
                CancelInvoke("CheckAdsReady");
            }
        }
        else
        {
            CancelInvoke("CheckAdsReady");
        }
    }

    // Update is called once per frame
    void Update () {

		// A negative i_HintSale_time means no sale is running. The Unix epoch is converted to
		// local time and subtracted from DateTime.Now, so both values use the same clock. The
		// milliseconds are then integer-divided down to seconds before being taken from the stored
		// end stamp.
		if (GameManager.i_HintSale_time >= 0) {
			GB_startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
			GB_nowTime = DateTime.Now;
			GB_unixTime = (long)System.Math.Round((GB_nowTime - GB_startTime).TotalMilliseconds,MidpointRounding.AwayFromZero);

			GB_time = GameManager.i_HintSale_time - (GB_unixTime / 1000);
			// Setting the end stamp to -1 stops this branch from running again. The price goes
			// back to the ForeverHintPrice preference, or 100 if it was never stored.
			if (GB_time < 0) {
				// 折扣期过了 就设置回100
				GameManager.i_HintSale_time = -1;
                HintCD.text = "Hint";
				PlayerPrefs.SetString ("HintScaleTime", "0");
				GameManager.Instance.i_HintPrice = PlayerPrefs.GetInt ("ForeverHintPrice",100);
                btn_UseHint.image.sprite = HintImage100;
                StopFlash();
			} else {
				// Splits the remaining seconds into hours, minutes and seconds: 3725 gives 1, 2
				// and 5, shown as "01:02:05".
				GB_hour = (int)GB_time / 3600;
				GB_minute = ((int)GB_time- GB_hour*3600)/ 60;
				GB_second = (int)GB_time - GB_hour*3600 - GB_minute * 60;
				HintCD.text = string.Format("{0:D2}:{1:D2}:{2:D2}",GB_hour,GB_minute,GB_second);
                
                // The sprite-name check makes each tier swap, and its flash restart, happen once
                // instead of every frame. Prices of 75 or more (including 100) use the 75 sprite,
                // 50–74 the 50 sprite and 25–49 the 25 sprite. Below 25 nothing changes. For
                // example, a price of 60 sets the 50 sprite on the first frame, and later frames
                // skip it.
                if (!btn_UseHint.image.sprite.name.Equals("item_btnhint_75") && GameManager.Instance.i_HintPrice >= 75)
                { //判断为75
                    btn_UseHint.image.sprite = HintImage75;
                    StartFlash();
                }
                else if (!btn_UseHint.image.sprite.name.Equals("item_btnhint_50") && GameManager.Instance.i_HintPrice >= 50 && GameManager.Instance.i_HintPrice < 75)
                { // 判断50
                    btn_UseHint.image.sprite = HintImage50;
                    StartFlash();
                }
                else if (!btn_UseHint.image.sprite.name.Equals("item_btnhint_25") && GameManager.Instance.i_HintPrice >= 25 && GameManager.Instance.i_HintPrice < 50)
                { // 判断为25, 25以下不动
                    btn_UseHint.image.sprite = HintImage25;
                    StartFlash();
                }
            }
		}
	}

	/// <summary>
	/// Removes any existing ScaleInOut and adds a fresh one so the effect starts over. The guide
	/// hand is hidden again after 3 s by StopGuideHand, which also stops the flash.
	/// </summary>
	void ScaleOutHintBtn(){
		if (btn_UseHint.GetComponent<ScaleInOut> ()) {
			Destroy (btn_UseHint.GetComponent<ScaleInOut> ());
		}
		btn_UseHint.gameObject.AddComponent<ScaleInOut> ();
	    StartFlash();
        StartGuideHand();
        Invoke ("StopGuideHand", 3f);
	}

	void StartGuideHand(){
		// 现实手引导
		obj_GuideHand.SetActive (true);
	}

	/// <summary>
	/// CancelInvoke also drops any still-queued timeout when this is called directly.
	/// </summary>
	void StopGuideHand(){
		obj_GuideHand.SetActive (false);
        CancelInvoke("StopGuideHand");
        StopFlash();
    }

	/// <summary>
	/// Resetting the angle when enabling Rotating makes every flash start from the same
	/// orientation.
	/// </summary>
	void StartFlash(){
        Debug.Log("xzzz  StartFlash");
		Rotating tempScript = obj_Flash.GetComponent<Rotating>();
		tempScript.enabled = true;
        obj_Flash.transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// The angle is zeroed so the idle flash rests upright.
	/// </summary>
	void StopFlash(){
        Debug.Log("xzzz  StopFlash");
        Rotating tempScript = obj_Flash.GetComponent<Rotating>();
        obj_Flash.transform.localEulerAngles = Vector3.zero;
        tempScript.enabled = false;
	}

    /// <summary>
    /// For zero-based levels 0–2 (shown as 1–3), the pause button pulses up to 1.15 scale and back
    /// in a 1 s linear ping-pong. On later levels any tween on the button is stopped and its scale
    /// fixed at 0.8.
    /// </summary>
    public void GuideToRecommend()
    {
        if (GameManager.Instance.currentLevel < 3)
        {
            Hashtable tempHash = new Hashtable();
            tempHash.Add("islocal", true);
            tempHash.Add("scale", new Vector3(1.15f, 1.15f, 1f));
            tempHash.Add("time", 1f);
            tempHash.Add("loopType", "pingPong");
            tempHash.Add("easeType", iTween.EaseType.linear);
            iTween.ScaleTo(PauseBtn, tempHash);
        }
        else
        {
            iTween.Stop(PauseBtn);
            PauseBtn.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        
    }

    /// <summary>
    /// The cover image is switched on before the 0.5 s delay and off after the win screen is shown,
    /// so it stays up for the whole gap.
    /// </summary>
    public void DoWinAction()
    {
        GameManager.iStartGameTime++;
        EnableConverImg();
        StartCoroutine(StartDoWinAction());
    }

    public void EnableConverImg()
    {
        img_ConverImg.gameObject.SetActive(true);
    }

    public void DisableConverImg()
    {
        img_ConverImg.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs in order: wait, report the score, show the win panel, hide the level object, then
    /// remove the cover image.
    /// </summary>
    IEnumerator StartDoWinAction()
    {
        yield return new WaitForSeconds(0.5f);

        GameManager.Instance.ReportScore();

        TSUIController.Instance.ShowWin();

        LevelInfoController.instance.hideLevelObject();

        DisableConverImg();
    }

    /// <summary>
    /// Unlike a win, this switches screens at once with no delay or cover image, and also counts
    /// the loss.
    /// </summary>
    public void DoLoseAction()
    {
        GameManager.iStartGameTime++;
        GameManager.Instance.iLoseTimes++;
        TSUIController.Instance.ShowLose();
        LevelInfoController.instance.hideLevelObject();
    }

    /// <summary>
    /// The labels refresh right away, while StartReload builds the level only after its 0.5 s
    /// delay.
    /// </summary>
    public void Reload()
    {
        btn_UseHint.interactable = true;
        HintCD.color = new Color(HintCD.color.r, HintCD.color.g, HintCD.color.b, 1);
        txt_HintPrice.text = GameManager.Instance.i_HintPrice.ToString();
        StartCoroutine (StartReload());
		RefreshLevelDisplay ();
    }

	/// <summary>
	/// Caps the current price at the permanent price (default 100): a current 100 with a permanent
	/// 90 becomes 90. A lower sale price is kept.
	/// </summary>
	public void RefreshHintText(){
		int foreverPrice = PlayerPrefs.GetInt ("ForeverHintPrice",100);
		if (GameManager.Instance.i_HintPrice > foreverPrice) {
			GameManager.Instance.i_HintPrice = foreverPrice;
		}
		txt_HintPrice.text = GameManager.Instance.i_HintPrice.ToString();
	}

    /// <summary>
    /// chapterMax is the chapter's level count. With 20 levels, index 19 gives 19 + 2 &gt; 20, so
    /// the "last level" tip is shown instead of a skip.
    /// </summary>
    public void SkipLevel()
    {
        int chapterMax = GameManager.Instance.designLevel[GameManager.Instance.currentChapter];
        int chapterCurrent = GameManager.Instance.currentLevel;
        int currChapter = GameManager.Instance.currentChapter;

        if (chapterCurrent +2>chapterMax) // 额外跳关
        {
            TSUIController.Instance.ShowTip(MonoSingleton<LocalizationService>.Instance.GetTextByKey("LastLevel"), true, -1);
        }else
        {
            // s_aLastLevel is one past the furthest unlocked index, since DoSkipLevel sets
            // currentLevel to it minus 1. When the next level is already unlocked, the skip is a
            // free move forward.
            if (chapterCurrent + 1 < GameManager.Instance.s_aLastLevel[currChapter])//过去解锁过 下
            {
                LosePanelController.Instance.AnimationMoveOut(true);
                GameManager.Instance.NextBtnClick();
            }
            else//没过去解锁
            {
                // Otherwise the skip costs SKIPLEVEL_COST gold. Without enough gold, an "Uncoin"
                // tip is shown with the store-opening option.
                GameManager.loseTime = 0;
                if (GameManager.Instance.GoldCount >= GameManager.Instance.SKIPLEVEL_COST)
                {
                    GameManager.Instance.SubGoldCount(GameManager.Instance.SKIPLEVEL_COST);
                    LosePanelController.Instance.AnimationMoveOut(true);
                    Instance.DoSkipLevel();
                }
                else
                {
                    TSUIController.Instance.ShowTipWithKey("Uncoin", false, TipPanelController.OPEN_STORE);
                }

            }
        }
        
    }

    /// <summary>
    /// Marks the current level with status -1 and one star, advances the chapter's unlock count and
    /// saves it through RefreshPrefData. It then jumps to the new furthest level: an unlock count
    /// of 5 becomes 6, so currentLevel becomes 5.
    /// </summary>
    public void DoSkipLevel()
    {
        int currLevel = GameManager.Instance.currentLevel;
        int currChapter = GameManager.Instance.currentChapter;

        GameManager.Instance.s_aLevelStatus[currChapter][currLevel] = -1;
        GameManager.Instance.s_aLevelStars[currChapter][currLevel] = 1;
        GameManager.Instance.s_aLastLevel[currChapter]++;

        GameManager.Instance.RefreshPrefData();

        GameManager.Instance.currentLevel = GameManager.Instance.s_aLastLevel[currChapter] - 1;

        GameManager.Instance.is_canTouch = true;
        // Zeroes every stored move-block vector so the rebuilt level doesn't start from the old
        // offsets.
        for (int i = 0; i < GameManager.Instance.list_moveBlock_Vec.Count; i++)
        {
            GameManager.Instance.list_moveBlock_Vec[i] = new Vector3(0, 0, 0);
        }

        StartCoroutine(StartReload(1));
    }

    /// <summary>
    /// The gold group is shown first so the deduction is visible. If gold runs short the shop opens
    /// and the group is not hidden again here.
    /// </summary>
    public void DoHintAction()
    {
        GameManager.Instance.ShowGoldGroup();
        expendGold = GameManager.Instance.i_HintPrice;
        if (GameManager.Instance.GoldCount >= expendGold)
        {
            TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_USEHINT, string.Empty, string.Empty, string.Empty);
            LevelInfoController levelInfo = GameObject.FindGameObjectWithTag("Level").GetComponent<LevelInfoController>();

            // The two sight arcs are made visible and turned to HintRotation minus and plus 2.5°,
            // marking a 5° window over 0.9 s.
            levelInfo.obj_SightareaMin.transform.localScale = Vector3.one;
            levelInfo.obj_SightareaMax.transform.localScale = Vector3.one;
            iTween.RotateTo(levelInfo.obj_SightareaMin, iTween.Hash("rotation", new Vector3(0f, 0f, levelInfo.HintRotation - 2.5f), "easetype", iTween.EaseType.easeInOutSine, "time", 0.9f));
            iTween.RotateTo(levelInfo.obj_SightareaMax, iTween.Hash("rotation", new Vector3(0f, 0f, levelInfo.HintRotation + 2.5f), "easetype", iTween.EaseType.easeInOutSine, "time", 0.9f));

            GameManager.Instance.SubGoldCount(expendGold);
            GameManager.Instance.isUseHint = true;
            GameManager.Instance.HintArrowPos();
            // The button stays disabled and its label stays at half alpha until
            // RefreshLevelDisplay, Reload or OnEnable restores them.
            btn_UseHint.interactable = false;
            Color tempC = HintCD.color;
            tempC.a = 0.5f;
            HintCD.color = tempC;

            txt_HintPrice.text = GameManager.Instance.i_HintPrice.ToString();
            StartCoroutine(HideGold());
        }
        else
		{
            TSUIController.Instance.openShopView(0);
		}
    }

    /// <summary>
    /// reloadType 0 reloads the same level; 1 is used after a skip, when currentLevel has changed.
    /// The 0.5 s wait comes before the new level is built.
    /// </summary>
    IEnumerator StartReload(int reloadType = 0)
    {
        GameManager.Instance.dottedLine.SetActive(false);
        yield return new WaitForSeconds(0.5f);

		Instance.txt_currCountDown.CrossFadeAlpha(5f, 0.5f, false);		
		
		GameManager.Instance.InstantiateNewLevel (GameManager.Instance.currentChapter, GameManager.Instance.currentLevel);

        // Tutorial guides are tied to zero-based level indices 0, 17 and 4.
        if (GameManager.Instance.currentLevel == 0)
        {
            TSUIController.Instance.ShowGuide(1);
        }
        else if (GameManager.Instance.currentLevel == 17)
        {
            TSUIController.Instance.ShowGuide(2);
        }
        else if (GameManager.Instance.currentLevel == 4)
        {
            TSUIController.Instance.ShowGuide(3);
        }

        slideObject.GetComponent<RectTransform>().localPosition = new Vector3(150, 0, 0);

        // After a skip, the labels are refreshed again because the level index changed. A normal
        // reload instead waits another 0.5 s and then calls saveArrowPos.
        if (reloadType == 1)
        {
            GameManager.Instance.dottedLine.SetActive(false);


			RefreshLevelDisplay ();
        }
		else
		{
			yield return new WaitForSeconds(0.5f);
			GameManager.Instance.saveArrowPos();
		}
    }

    public void UpdateCountDownNum(int iDownNum)
    {

    }

    public void SubCountDownNum()
    {

    }

    /// <summary>
    /// Only "m", "l" and "x" load a scene; any other string does nothing beyond the log.
    /// </summary>
    public void ShootBall(string str)
    {
        Debug.Log("xzz  teest");
        if (str == "m")
        {
            SceneManager.LoadScene("main2d");
        } else if (str == "l")
        {
            SceneManager.LoadScene("main2d");
        } else if (str == "x")
        {
            SceneManager.LoadScene("xzscene");
        }
    }

    /// <summary>
    /// Destroys the first object tagged PlayerTrigger, then lets the ball be dragged and the screen
    /// take touches again.
    /// </summary>
    public void RefreshCurrLevel()
    {
        Destroy(GameObject.FindGameObjectWithTag("PlayerTrigger"));
        GameObject ball = GameObject.FindGameObjectWithTag("BallController");
        BallController tempBallController = ball.GetComponent<BallController>();
        tempBallController.canDragAndRelease = true;
        GameManager.Instance.is_canTouch = true;
    }

    /// <summary>
    /// Re-enables dragging, then deletes and rebuilds the ball controller's blocks.
    /// </summary>
    public void ReFreshSceneBlocks()
    {
        GameObject ball = GameObject.FindGameObjectWithTag("BallController");
        BallController tempBallController = ball.GetComponent<BallController>();
        tempBallController.canDragAndRelease = true;

        Debug.Log("xzz  teest");
        tempBallController.canDragAndRelease = true;
        Debug.Log(tempBallController.canDragAndRelease);
        tempBallController.DeleteBlocks();
        tempBallController.ReCreateBlocks2();
    }

    /// <summary>
    /// The ball's flag and the laser component's toggle are each inverted from their own current
    /// value.
    /// </summary>
    public void ControllDisplayLaser()
    {
        GameObject ball = GameObject.FindGameObjectWithTag("BallController");
        BallController tempBallController = ball.GetComponent<BallController>();
        tempBallController.bIsDisplayLaser = !tempBallController.bIsDisplayLaser;
        tempBallController.laserSys.GetComponent<eageramoeba.Lasers.laser>().onM = !tempBallController.laserSys.GetComponent<eageramoeba.Lasers.laser>().onM;
    }

    /// <summary>
    /// Moves the sight to the second ball's marker and copies its rotation. The aim range is then
    /// set to 45° either side of that z angle.
    /// </summary>
    public void InitSecondBallData()
    {
        GameObject ball = GameObject.FindGameObjectWithTag("BallController");
        BallController tempBallController = ball.GetComponent<BallController>();
        tempBallController.canDragAndRelease = true;
        GameManager.Instance.is_canTouch = true;

        SecondBallController tempSoc = ball.GetComponent<SecondBallController>();
        tempBallController.obj_Sight.transform.localPosition = tempSoc.obj_SecondBallPos.transform.localPosition;
        tempBallController.obj_SightBall.transform.eulerAngles = tempSoc.obj_SecondBallPos.transform.eulerAngles;

        // eulerAngles.z lies in [0, 360), so the minimum goes negative only below 45°. For
        // example, z 30 gives a min of -15 (bHasMinus true) and a max of 75. The sight area then
        // starts at the min.
        tempBallController.fArrowRotateRangeMin = tempBallController.obj_SightBall.transform.eulerAngles.z - 45;
        if(tempBallController.fArrowRotateRangeMin < 0)
        {
            tempBallController.bHasMinus = true;
        }else
        {
            tempBallController.bHasMinus = false;
        }

        tempBallController.fArrowRotateRangeMax = tempBallController.obj_SightBall.transform.eulerAngles.z + 45;

        Vector3 tempVec = tempSoc.obj_SecondBallPos.transform.eulerAngles;
        tempVec.z = tempBallController.fArrowRotateRangeMin;
        tempBallController.obj_SightArea.transform.eulerAngles = tempVec;
    }

    /// <summary>
    /// Only "Switch_reverse" is handled. It uses the overload with no arguments, which acts on
    /// every tagged object in the scene.
    /// </summary>
    public void DoActionSwitch(string switchName)
    {
        Debug.Log(switchName);
        if(switchName == "Switch_reverse")
        {
            DoActionSwitchReverse();
        }
    }

    /// <summary>
    /// Routes by switch name to the overloads that act only on the level's linked objects. Names
    /// that don't match are ignored.
    /// </summary>
    public void DoActionSwitchWithController(string switchName, LevelInfoController lic)
    {
        Debug.Log(switchName);

        if (switchName == "Switch_fade")
        {
            DoActionSwitchFades(lic.obj_NeedChange);
        }
        else if (switchName == "Switch_reverse")
        {
            DoActionSwitchReverse(lic.obj_NeedChange);
        } else if(switchName == "Switch_move")
        {
            DoActionSwitchMoves(lic.obj_NeedChange);

        }else if (switchName == "Switch_roate")
        {
            DoActionAwitchRoate(lic.obj_NeedChange);
        }
    }

    /// <summary>
    /// Fades every linked saw object back to normal. An empty array does nothing.
    /// </summary>
    public void DoActionSwitchFades(GameObject[] changeObjs)
    {
        if (changeObjs.Length > 0)
        {
            SawToothSharpController tempSts;
            for (int i = 0; i < changeObjs.Length; i++)
            {
                tempSts = changeObjs[i].GetComponent<SawToothSharpController>();
                tempSts.FadeNormal();
            }
        }
    }

    /// <summary>
    /// Enabling each ItweenRotate component is what starts the rotation.
    /// </summary>
    public void DoActionAwitchRoate(GameObject[] changeObjs)
    {
        if (changeObjs.Length > 0)
        {
            ItweenRotate temp;
            for (int i = 0; i < changeObjs.Length; i++)
            {
                temp = changeObjs[i].GetComponent<ItweenRotate>();
                temp.enabled = true;
            }
        }
    }

    /// <summary>
    /// Enabling each ItweenFloat component is what starts the movement.
    /// </summary>
    public void DoActionSwitchMoves(GameObject[] changeObjs)
    {
        if (changeObjs.Length > 0)
        {
            ItweenFloat temp;
            for (int i = 0; i < changeObjs.Length; i++)
            {
                temp = changeObjs[i].GetComponent<ItweenFloat>();
                temp.enabled = true;
            }
        }
    }

    /// <summary>
    /// Flips each linked saw's state: shown saws hide and hidden ones show.
    /// </summary>
    public void DoActionSwitchReverse(GameObject[] changeObjs)
    {
        if (changeObjs.Length > 0)
        {
            SawToothSharpController tempSts;
            for (int i = 0; i < changeObjs.Length; i++)
            {
                tempSts = changeObjs[i].GetComponent<SawToothSharpController>();
                if (tempSts.isShowSaw == true)
                {
                    tempSts.hideSaw();
                }
                else
                {
                    tempSts.showSaw();
                }
            }
        }
    }

    /// <summary>
    /// Scene-wide: every Block_sawtooth saw flips its state and every Block_Fade object fades back
    /// to normal.
    /// </summary>
    public void DoActionSwitchReverse()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Block_sawtooth");
        SawToothSharpController tempSts;
        for (int i=0;i<objs.Length;i++)
        {
            tempSts = objs[i].GetComponent<SawToothSharpController>();
            if(tempSts.isShowSaw == true)
            {
                tempSts.hideSaw();
            }else
            {
                tempSts.showSaw();
            }
        }

        GameObject[] objs2 = GameObject.FindGameObjectsWithTag("Block_Fade");
        for (int i = 0; i < objs2.Length; i++)
        {
            tempSts = objs2[i].GetComponent<SawToothSharpController>();
            tempSts.FadeNormal();
        }
    }

    public void PauseClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);

        // The remote value is a fraction turned into a percent: 0.3 gives 30, and Random.Range(0,
        // 100) returns 0–99, so r < 30 means a 30% chance. Eligibility is logged even when no ad
        // is ready.
        if (!ADSController.Instance.IsNoAdsInAppPurchased())
        {
            double pauseAdChance = TSAppEventTrackerController.Instance.GetDoubleRemoteConfigValueByKey("interstitial_pause_all");
            int r = UnityEngine.Random.Range(0, 100);
            if (r < (int)(pauseAdChance * 100))
            {
                TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_ELIGIBLE, "interstitial_pause");
                if (ADSController.Instance.isADSStaticReady())
                {
                    ADSController.Instance.ShowInterstitialAD(ADSController.TYPE_PAUSE, "interstitial_pause");
                }
            }
        }

        
        if (pausePointObject.activeInHierarchy)
        {
            pausePointObject.SetActive(false);
        }
        TSUIController.Instance.ShowPause();
        // Freezing scaled time also stalls every WaitForSeconds coroutine until timeScale is
        // raised again.
        Time.timeScale = 0f;
        
    }

    /// <summary>
    /// A laser flag of 1 turns the ball's laser flag on and is reset to 0, so it only applies once.
    /// Otherwise both the flag and the laser component are switched off.
    /// </summary>
    public void RefreshOptionStatus()
    {
        if (FunctionSwitchController.Instance.bDisplayLaser == 1)
        {
            GameObject ball = GameObject.FindGameObjectWithTag("BallController");
            BallController tempBallController = ball.GetComponent<BallController>();
            if(tempBallController)
            {
                tempBallController.bIsDisplayLaser = true;
            }
            FunctionSwitchController.Instance.bDisplayLaser = 0;
        }else
        {
            GameObject obj_ball = GameObject.FindGameObjectWithTag("BallController");
            BallController tempBallController = obj_ball.GetComponent<BallController>();
            if (tempBallController)
            {
                tempBallController.bIsDisplayLaser = false;
                tempBallController.laserSys.GetComponent<eageramoeba.Lasers.laser>().onM = false;
            }
        }
		
        // The precise-operation flag is only logged and reset here.
        if(FunctionSwitchController.Instance.bAccurateOperation ==1)
        {
            Debug.Log("xzz === jingxi caozuo open!");
            FunctionSwitchController.Instance.bAccurateOperation = 0;
        }else
        {
            Debug.Log("xzz === jingxi caozuo close!");
        }
    }

	/// <summary>
	/// Logs the event and plays the click before calling the share helper with the "AskFriendShare"
	/// key.
	/// </summary>
	public void AskFriend(){
		TSAppEventTrackerController.Instance.LogEventBehavior (TSAppEventTrackerController.LOG_ASKFRIEND,string.Empty,string.Empty,string.Empty);

		TSSoundController.Instance.PlaySound (TSSoundController.SOUND_TYPE.CLICK_PAPER);

        NorvaZoUtils.Instance.Share("AskFriendShare");
	}

    /// <summary>
    /// Nothing happens if no rewarded ad is ready.
    /// </summary>
    public void WatchFreeVideo()
    {
        if (ADSController.Instance.isADSRewardVideoReady())
        {
            ADSController.Instance.ShowVideoAds(ADSController.TYPE_GAMING_FREEVEDIO, "rewarded_gaming");
        }
    }

    /// <summary>
    /// The button stays disabled either way. While free videos remain, polling restarts at a 1 s
    /// interval, faster than the 10 s used in OnEnable.
    /// </summary>
    public void AfterWatchVideo()
    {
        CancelInvoke("CheckAdsReady");

        if (GameManager.Instance.GetFreeCoinTime() > 0)
        {
            Btn_Watchvideo.interactable = false;
            InvokeRepeating("CheckAdsReady", 1, 1);
        }else
        {
            Btn_Watchvideo.interactable = false;
        }
    }

    /// <summary>
    /// Refreshing the count after the grant can hide the video group when the count reaches 0. The
    /// gold display is hidden again 3 s later.
    /// </summary>
    public void DoWatchFreeVideoAction()
    {
        GameManager.Instance.ShowGoldGroup();
        GameManager.Instance.WatchFreeVideo();
        RefreshFreeCountText();
        StartCoroutine(HideGold());
    }


	/// <summary>
	/// Lowers the permanent hint price by 1 per call, with a floor of 25: 26 becomes 25, and at 25
	/// nothing changes. The current price is capped to the new value, and a lower sale price is
	/// kept.
	/// </summary>
	public void DoWatchMarqueeAction(){
		int iOldPrice = PlayerPrefs.GetInt ("ForeverHintPrice",100);
		if (iOldPrice > 25) {
			iOldPrice--;
			if (GameManager.Instance.i_HintPrice > iOldPrice) {
				GameManager.Instance.i_HintPrice = iOldPrice;
			}
			PlayerPrefs.SetInt ("ForeverHintPrice", iOldPrice);
		}
	}

    /// <summary>
    /// Waits 3 s of scaled time. The coroutine stops if the panel's GameObject is deactivated
    /// first.
    /// </summary>
    IEnumerator HideGold()
    {
        yield return new WaitForSeconds(3f);
        GameManager.Instance.HideGoldGroup();
    }
}
