/*
 * Controls the start menu panel. OnEnable runs PlayStartAni, which tweens the logo, gift group and
 * level buttons into place and then launches a physics ball. GotoMode destroys that ball and runs
 * PlayEndAni, which tweens everything out and chooses which level to open. Update shows the gift
 * countdown each frame. Other handlers track the settings and shop open state, toggle sound
 * through PlayerPrefs and pass most actions to TSUIController. Buttons are shown and hidden by
 * setting localScale to one or zero, so their objects stay active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartPanelController : MonoBehaviour
{

    public Button btn_StartBtn;
    public Button btn_1Btn;
    public Button btn_2Btn;
    public Button btn_3Btn;
    public Button btn_4Btn;
    public GameObject obj_LogoGroup;
    public GameObject obj_BtnGroup;

    // rate and share controller
    private int leaderBoardShowTimes = 0;

    public Transform goTransform;
    public GameObject shootball;
    private GameObject obj_ShootBall;
    public Text GiftCD;
    public Image img_Banner;

    public Button GiftBtn;
    public Button CheckInBtn;
    public GameObject obj_GiftBtnGroup;

    public GameObject obj_NewComerPackage;
    public GameObject obj_TimeLimitPackage;

    public Toggle tog_UseNotification;
    public GameObject m_SettingGroup;
    public GameObject m_ShopGroup;

    private bool isClose = true;

    private bool m_SettigBtn_IsOn = false;
    private bool m_ShopBtn_IsOn = false;

    public Button settingBtn;
    public Button shopBtn;
    public Button secondGiftBtn;
    public Transform tran_ShootPos;

    public Rotating scri_Rotating_PlayImg;

    public static StartPanelController s_instance;

    int GB_hour;
    int GB_minute;
    int GB_second;

    /// <summary>
    /// Lazily finds the first StartPanelController in the scene and caches it; it stays null if
    /// none is loaded.
    /// </summary>
    public static StartPanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(StartPanelController)) as StartPanelController;
            }
            return s_instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
        TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_OPEN_APP, string.Empty, string.Empty, string.Empty);
        // A first login hides both gift buttons; otherwise, on TapTap, only the second gift button
        // is hidden. PlayEndAni scales them back in.
        if (GameManager.isFirstLogin)
        {
            GiftBtn.transform.localScale = Vector3.zero;
            secondGiftBtn.transform.localScale = Vector3.zero;
        }
        else if (NorvaZoUtils.Instance.isTapTap)
        {
            secondGiftBtn.transform.localScale = Vector3.zero;
        }
    }

    void CheckGiftBoxTime()
    {
    }

    void Update()
    {
        // The test uses GameManager.i_Gift_time, while the text is built from
        // GameManager.Instance.GB_time.
        if (GameManager.i_Gift_time > 0)
        {
            // The (int) cast applies to GB_time before the integer division, so 3725 seconds gives
            // hour 1, minute (3725 - 3600) / 60 = 2, second 5, shown as "01:02:05".
            GB_hour = (int)GameManager.Instance.GB_time / 3600;
            GB_minute = ((int)GameManager.Instance.GB_time - GB_hour * 3600) / 60;
            GB_second = (int)GameManager.Instance.GB_time - GB_hour * 3600 - GB_minute * 60;
            GiftCD.text = String.Format("{0:D2}:{1:D2}:{2:D2}", GB_hour, GB_minute, GB_second);
            GiftBtn.GetComponent<Button>().interactable = false;
            GiftBtn.GetComponent<Animation>().Stop();
            // While the countdown runs, the gift button's animation is stopped and its rotation
            // reset, so it rests upright.
            GiftBtn.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else
        {
            GiftCD.text = string.Empty;
            GiftBtn.GetComponent<Button>().interactable = true;
            GiftBtn.GetComponent<Animation>().Play();
        }

    }

    void btnCanClick(bool click)
    {
        btn_StartBtn.interactable = click;
        btn_1Btn.interactable = click;
        btn_2Btn.interactable = click;
        btn_3Btn.interactable = click;
        btn_4Btn.interactable = click;
    }

    IEnumerator PlayStartAni()
    {
        GameManager.Instance.ShowGoldGroup();
        // Positions are local to each object's parent; the logo, gift group and start button move
        // over 0.5 s, matching the wait below.
        iTween.MoveTo(obj_LogoGroup, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(0, 311, 0), "time", 0.5f));
        iTween.MoveTo(obj_GiftBtnGroup, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(-293, 610, 0), "time", 0.5f));
        iTween.MoveTo(btn_1Btn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(0, 98, 0), "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        // The other three buttons start moving only after the first group has arrived; each also
        // fades to full alpha over 0.5 s.
        iTween.MoveTo(btn_2Btn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(-208, -127, 0), "time", 0.2f));
        iTween.FadeTo(btn_2Btn.gameObject, iTween.Hash("amount", 1, "time", 0.5f, "includechildren", true));

        iTween.MoveTo(btn_4Btn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(0, -240, 0), "time", 0.2f));
        iTween.FadeTo(btn_4Btn.gameObject, iTween.Hash("amount", 1, "time", 0.5f, "includechildren", true));

        iTween.MoveTo(btn_3Btn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(208, -127, 0), "time", 0.2f));
        iTween.FadeTo(btn_3Btn.gameObject, iTween.Hash("amount", 1, "time", 0.5f, "includechildren", true));

        // The ball is launched straight away, without waiting for these 0.2 s and 0.5 s tweens to
        // finish.
        ShootABall();
    }

    IEnumerator PlayEndAni()
    {
        iTween.MoveTo(obj_LogoGroup, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(0, 1000, 0), "time", 0.4f));
        iTween.MoveTo(obj_GiftBtnGroup, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(-293, 1000, 0), "time", 0.4f));
        GameManager.Instance.HideGoldGroup();
        iTween.MoveTo(btn_2Btn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(-155, -30, 0), "time", 0.4f));
        iTween.FadeTo(btn_2Btn.gameObject, iTween.Hash("amount", 0, "time", 0.3f, "includechildren", true));

        iTween.MoveTo(btn_3Btn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(155, -30, 0), "time", 0.4f));
        iTween.FadeTo(btn_3Btn.gameObject, iTween.Hash("amount", 0, "time", 0.3f, "includechildren", true));

        iTween.MoveTo(btn_4Btn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(0, -30, 0), "time", 0.4f));
        iTween.FadeTo(btn_4Btn.gameObject, iTween.Hash("amount", 0, "time", 0.3f, "includechildren", true));
        // The start button leaves 0.1 s after the others, and the extra 0.4 s wait covers its
        // tween before the level screen opens.
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(btn_1Btn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(0, -508, 0), "time", 0.4f));
        yield return new WaitForSeconds(0.4f);
        // Restores the gift buttons that Start may have hidden on a first login.
        GiftBtn.transform.localScale = Vector3.one;
        if (!NorvaZoUtils.Instance.isTapTap)
        {
            secondGiftBtn.transform.localScale = Vector3.one;
        }
        else
        {
            secondGiftBtn.transform.localScale = Vector3.zero;
        }
        // Chapter 0 is always chosen. s_aLastLevel holds a value one above the level index to
        // open, e.g. lastLv 12 with max 50 opens level 11.
        GameManager.Instance.currentChapter = 0;
        int currChapter = GameManager.Instance.currentChapter;
        int lastLv = GameManager.Instance.s_aLastLevel[currChapter];
        int max = GameManager.Instance.designLevel[currChapter];
        // Same as lastLv <= max.
        if (lastLv < max + 1)
        {
            GameManager.Instance.currentLevel = lastLv - 1;
            TSUIController.Instance.ShowGame(currChapter, lastLv - 1);
        }
        else
        {
            // Past the last designed level, this scans for the first level whose status isn't 2;
            // e.g. if index 7 has status 1, level 7 opens.
            bool allCleared = true;
            for (int i = 0; i < max; i++)
            {
                if (GameManager.Instance.s_aLevelStatus[currChapter][i] != 2)
                {
                    lastLv = i;
                    allCleared = false;
                    break;
                }
            }
            // Every level has status 2, so a tip is shown and level select opens at lastLv, which
            // is still above max.
            if (allCleared)
            {
                TSUIController.Instance.ShowTip(LocalizationService.Instance.GetTextByKey("WantMore"), true, -1);
                TSUIController.Instance.ShowLevelSelect(lastLv);
            }
            else
            {
                GameManager.Instance.currentLevel = lastLv;
                TSUIController.Instance.ShowGame(currChapter, GameManager.Instance.currentLevel);
            }
        }
    }

    private void OnEnable()
    {
        StartCoroutine(PlayStartAni());
        // set theme
        TSUIController.Instance.UpdateThemeDisplay();
        GameManager.Instance.ShowGoldGroup(); //黄色金币面板显示
        GameManager.Instance.RefreshGoldText(); // 黄色的金币
        RefreshSecondGiftDisplay();
        // Cleared here; if a countdown is running, Update overwrites it on the next frame.
        GiftCD.text = "";

    }


    void OnDisable()
    {

    }

    /// <summary>
    /// 每日礼物
    /// </summary>
    public void RefreshDailyGift()
    {
        // The check-in button stays visible while fewer than 3 daily rewards have been claimed.
        if (GameManager.i_GetDailyReward < 3)
        {
            CheckInBtn.transform.localScale = Vector3.one;
        }
        else
        {
            CheckInBtn.transform.localScale = Vector3.zero;
        }
    }


    //刷新特别礼物
    public void RefreshSecondGiftDisplay()
    {
        // SPECIAL_SHOP 0 always shows the button; 1 shows it only on a later day than the stored
        // one; any other value leaves its scale unchanged.
        if (GameManager.Instance.SPECIAL_SHOP == 0)
        {
            ShowSecondGift(true);
        }
        else if (GameManager.Instance.SPECIAL_SHOP == 1)
        {
            // A missing key falls back to a default far in the past, so the button shows. A stored
            // string not in yyyyMMdd form makes ParseExact throw.
            DateTime lastTime = DateTime.ParseExact(PlayerPrefs.GetString("SpecialShop2", "19700101"), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
            DateTime currTime = DateTime.Now;
            // The year test catches an earlier year whose day-of-year number is higher than
            // today's.
            if (lastTime.DayOfYear < currTime.DayOfYear || lastTime.Year < currTime.Year)
            {
                ShowSecondGift(true);
            }
            else
            {
                ShowSecondGift(false);
            }
        }

    }

    //是否显示特别礼物
    public void ShowSecondGift(bool isShow)
    {
        // On TapTap nothing changes here; the button keeps whatever scale it already has.
        if (!NorvaZoUtils.Instance.isTapTap)
        {
            if (isShow)
            {
                secondGiftBtn.transform.localScale = Vector3.one;
            }
            else
            {
                secondGiftBtn.transform.localScale = Vector3.zero;
            }
        }

    }

    public void LogoMoveInEnd()
    {
        Invoke("ShootABall", 0.5f);
    }

    public void ShootABall()
    {
        // obj_ShootBall holds only the latest ball; GotoMode and StartGotoMode destroy that one.
        obj_ShootBall = Instantiate(shootball, transform.parent);
        // The local position is set while the ball is still under the panel's parent. Assigning
        // parent afterwards keeps the world position, so the ball stays where it was placed.
        obj_ShootBall.transform.localPosition = tran_ShootPos.localPosition;
        obj_ShootBall.transform.parent = tran_ShootPos;
        // The first sibling is drawn before the other children of tran_ShootPos, which puts the
        // ball behind them.
        obj_ShootBall.transform.SetAsFirstSibling();
        obj_ShootBall.GetComponent<Rigidbody2D>().AddForce(goTransform.up * 5000);
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.LEVELBTN_HIT);
    }

    public void BannerFadeOutEnd()
    {
        btnCanClick(true);
    }

    public void ToggleButton_1()
    {
        Debug.Log("xzz == " + TSNotification.Instance.NotiAllowed());

        NorvaZoUtils.Instance.GotoEmail("");
    }

    public void ToggleButton_2()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.HIT);
        TSNotification.Instance.TestScheduleNotification();
    }

    public void Talk()
    {
    }

    //显示分享页面
    public void ShowSharePanel()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        TSUIController.Instance.ShowShare();
    }

    IEnumerator StartUpdateThemeDisplay()
    {
        TSUIController.Instance.FadeCamera(1);

        // The theme swap waits two transition-block durations after the fade starts.
        yield return new WaitForSeconds(Transitioner.Instance._transitionBlockAnimationTime * 2);

        TSUIController.Instance.UpdateThemeDisplay();
    }

    void UpdateThemeBtnStatus()
    {
    }

    void EnableBtns()
    {
        btn_StartBtn.interactable = true;
    }

    void DisableBtns()
    {
        btn_StartBtn.interactable = false;
    }

    public void GotoMode()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.GAME_WIN);
        Destroy(obj_ShootBall);
        StartCoroutine(PlayEndAni());
    }

    IEnumerator StartGotoMode()
    {
        // Closes an open settings or shop panel first, giving each closing 0.3 s before the
        // transition starts.
        if (m_SettigBtn_IsOn)
        {
            SettingClick();
            yield return new WaitForSeconds(0.3f);
        }

        if (m_ShopBtn_IsOn)
        {
            ShowShop();
            yield return new WaitForSeconds(0.3f);
        }


        Destroy(obj_ShootBall);
        TSUIController.Instance.FadeCamera(1);

        // Waits out the camera fade, plus 0.1 s, before the level select opens.
        yield return new WaitForSeconds(Transitioner.Instance._transitionBlockAnimationTime * 2 + 0.1f);

        GameManager.Instance.currentChapter = 0;
        EnableBtns();
        TSUIController.Instance.ShowLevelSelect(GameManager.Instance.currentLevel);
    }

    public void UpdateSoundBtnStatus(Image btnImg, int muteStatus)
    {
        string subPath = "theme/common/";
        int currThisme = PlayerPrefs.GetInt("ThemeType", 1);
        // Themes 9 and 10 have their own icon folder; every other theme uses the common icons.
        if (currThisme == 9 || currThisme == 10)
        {
            subPath = "theme/t" + currThisme + "/";
        }

        // muteStatus 0 means sound on, 1 means vibrate, and any other value means off.
        if (muteStatus == 0)
        {
            btnImg.sprite = Resources.Load<Sprite>(subPath + "icon_sound_on");
        }
        else if (muteStatus == 1)
        {
            btnImg.sprite = Resources.Load<Sprite>(subPath + "icon_sound_vibra");
        }
        else
        {
            btnImg.sprite = Resources.Load<Sprite>(subPath + "icon_sound_off");
        }
    }


    /// <summary>
    /// 初始化声音显示的状态（打开或关闭）
    /// </summary>
    public void UpdateSoundBtnStatus()
    {
        int isUse = PlayerPrefs.GetInt("UseSound", 1);
        // Stored value 1, also the default when unset, unmutes; any other value mutes.
        if (isUse == 1)
        {
            TSSoundController.Instance.MuteAllSound(false);
        }
        else
        {
            TSSoundController.Instance.MuteAllSound(true);
        }
    }

    //点击切换声音
    public void SoundToggleClick(Image btnImg)
    {
        int status = PlayerPrefs.GetInt("UseSound", 1);
        // Only 1 and 0 are toggled; any other stored value leaves the setting and mute state
        // unchanged.
        if (status == 1)
        {
            PlayerPrefs.SetInt("UseSound", 0);
            TSSoundController.Instance.MuteAllSound(true);

        }
        else if (status == 0)
        {
            PlayerPrefs.SetInt("UseSound", 1);
            TSSoundController.Instance.MuteAllSound(false);
            // The click sound plays after unmuting so that it is heard.
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        }
        // Maps the stored setting to icon states 0 (on) or 2 (off); the vibrate icon is never
        // picked here.
        UpdateSoundBtnStatus(btnImg, PlayerPrefs.GetInt("UseSound", 1) == 1 ? 0 : 2);
        GameManager.Instance.bUseSound = PlayerPrefs.GetInt("UseSound");
    }

    //显示好友排行榜
    public void ShowLeaderBoard()
    {
        leaderBoardShowTimes++;
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        // The first press (count 1) shows the leaderboard, the second shows achievements, and so
        // on alternately.
        if (leaderBoardShowTimes % 2 == 0)
            NorvaZoUtils.Instance.ShowAchievement();
        else
            NorvaZoUtils.Instance.ShowLeaderBoard();
    }

    //显示Rate界面
    public void ShowRate()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        TSUIController.Instance.ShowConfirm(TSConfirmPanel.CONFIRM_TYPE_FOLLOWFB);
    }

    //跳转到分享的应用
    public void ShowShare()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        NorvaZoUtils.Instance.Share("SuccessShare");

    }

    //显示礼物
    public void ShowGiftBox()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PROP);
        TSUIController.Instance.ShowGiftBox();
    }

    public void ShowDailyGift()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PROP);
        TSUIController.Instance.ShowDailyGift();
    }

    public void ShowNewComerPackage()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PROP);
        TSUIController.Instance.ShowNewComer();
    }

    public void ShowTimeLimit()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PROP);
        TSUIController.Instance.ShowTimeLimit();
    }

    //展示商城
    public void ShowShop()
    {
        TSUIController.Instance.openShopView(0);
    }

    public void CloseSetting()
    {
        // Closes whichever of the settings and shop panels is flagged as open.
        if (m_SettigBtn_IsOn)
        {
            SettingClick();
        }
        if (m_ShopBtn_IsOn)
        {
            ShowShop();
        }
    }

    //点击Setting按钮
    public void SettingClick()
    {
        // The settings button is disabled for 0.5 s, so repeated taps can't flip the state while
        // the animation plays.
        StartCoroutine(DisableButtonsForSeconds(0.5f, settingBtn.gameObject));
        m_SettigBtn_IsOn = !m_SettigBtn_IsOn;
        if (m_SettigBtn_IsOn)
        {
            m_SettingGroup.GetComponent<Animator>().SetBool("settingOpenAnimation", true);
            // Opening settings clears the shop flag and triggers its close animation, so at most
            // one of the two stays flagged open.
            if (m_ShopBtn_IsOn)
            {
                m_ShopBtn_IsOn = !m_ShopBtn_IsOn;
                m_ShopGroup.GetComponent<Animator>().SetBool("shopCloseAnimation", true);
            }

        }
        else
        {
            m_SettingGroup.GetComponent<Animator>().SetBool("settingCloseAnimation", true);
        }
    }


    IEnumerator DisableButtonsForSeconds(float DisableTime, GameObject btn)
    {
        GUIAnimSystem.Instance.EnableButton(btn.transform, false);
        yield return new WaitForSeconds(DisableTime);
        GUIAnimSystem.Instance.EnableButton(btn.transform, true);
    }


    public void CloseClick()
    {
        if (isClose)
        {
            // Hides the panel only while isClose is true.
            gameObject.SetActive(false);
        }
    }

    //设置界面-声音 
    public void OpenSound()
    {
        TSUIController.Instance.ShowSound();
    }

    //设置界面-音乐 
    public void OpenMusic()
    {
        TSUIController.Instance.ShowMusic();
    }

    //设置界面-语言
    public void OpenLanguage()
    {
        TSUIController.Instance.ShowLanguage();
        LanguagePanelController.m_type = 1;
    }

    //设置界面-皮肤按钮
    public void OpenSkin()
    {
        // The static item types are set before ShowSkin runs.
        ShopPanelController.itemType = 1;
        ThemePanelController.itemType = 0;
        TSUIController.Instance.ShowSkin();
    }

    //设置界面-评论Fb按钮
    public void FbPraise()
    {
        NorvaZoUtils.Instance.OpenNorvaZoFacebookPage();
    }

    //设置界面-评论twitter按钮
    public void TwitterPraise()
    {
        NorvaZoUtils.Instance.OpenNorvaZoTwitterPage();
    }

    //设置界面-设置按钮
    public void SettingBtnClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);

        TSUIController.Instance.ShowSetting();
    }

    //展示商店
    public void ShopBtnClick()
    {
        TSUIController.Instance.openShopView(0);
    }

    //展示信息条
    public void InfoBtnClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        TSUIController.Instance.ShowCredits();
    }



    //展示折扣商店
    public void BannerBtnClick()
    {
        TSUIController.Instance.openShopView(0);
    }

}
