/*
 * Runs the win panel's show, reward and exit flow. OnEnable animates the groups in, picks a
 * localized win message, checks whether today's share reward is still open, shows the level cup
 * and chooses between the marquee and a native ad layout. showPassIcon stores the level status
 * from before the win in iStatus and shows its icon. showSimpleGrabPassBlur later pays 10 gold and
 * starts changePassIcon, which compares the new status with iStatus and flies coins worth 100 gold
 * each or replays the final state. The restart, next and back handlers hide the native ad, may
 * reroll the theme, animate out and close the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class WinPanelController : MonoBehaviour
{
    public GUIAnim m_BlackBg;
    public GUIAnim m_WinGroup;
    public GUIAnim m_btnGroup;
    public GUIAnim m_Riband;
    public Image m_Holo;
    /// <summary>
    /// Only indices 0 and 1 are used here, so this array and m_CoinChild need at least two entries.
    /// </summary>
    public GUIAnim[] m_Coin;
    public GUIAnim[] m_CoinChild;

    public Button btn_BackBtn;
    public Button btn_RestartBtn;
    public Button btn_NextBtn;
    public Button btn_ShareBtn;
    public ParticleSystem ps_VictoryPart;
    public GameObject m_tipsView;
    /// <summary>
    /// Indexed by the PANEL_PASS values; ShowPanelWithIndex enlarges one entry and shrinks the
    /// rest.
    /// </summary>
    public GameObject[] PassIcon;
    /// <summary>
    /// Two coin objects; changePassIcon places them at mirrored x positions before each fly.
    /// </summary>
    public GameObject[] getCoin;
    public GameObject obj_SpecialLevel;
    public GameObject obj_NormalLevel;

    private int curLevel;
    private int curChapter;
    /// <summary>
    /// Localization keys; OnEnable picks index 0 to 2, so each of these arrays needs at least three
    /// entries.
    /// </summary>
    public string[] WinStr1;
    public string[] WinStr2;
    public Text WinText;
    public Image centerBall;
    public Image img_LogoEdge;
    public GameObject obj_FirstShare;

    float delay = 0.7f;
    /// <summary>
    /// Private and never reassigned in this class, so OnEnable takes the cup branch and
    /// AnimationMoveOut moves the cup out.
    /// </summary>
    int levelType = 1;

    /// <summary>
    /// Written by showPassIcon and read by changePassIcon, so showPassIcon has to run first for the
    /// comparison to mean anything.
    /// </summary>
    private int iStatus;

    public GameObject[] obj_LevelType;

    public Text Txt_cup;
    public Image Img_gold_cup;
    public static int PANEL_PASS0 = 0;
    public static int PANEL_PASS1 = 1;
    public static int PANEL_PASS2 = 2;
    public ParticleSystem ps_StarsPart;
    private bool isDown = false;
    private float lastIsDownTime;

    /// <summary>
    /// True while no share reward has been claimed today; AddFirstShareReward clears it.
    /// </summary>
    public bool isFirstShare;

    public static WinPanelController s_instance;

    public GameObject txt_content;
    public GameObject txt_ctoa;
    public GameObject txt_headline;
    public GameObject img_adsIcon;
    public GameObject img_adsContent;
    public GameObject img_adchoice;
    public GameObject obj_Native;
    public List<GameObject> objs_ImgTexture2ds;
    /// <summary>
    /// Lazily looks up the panel and caches it; FindObjectOfType returns null when none is found,
    /// and the search then repeats on the next call.
    /// </summary>
    public static WinPanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = GameObject.FindObjectOfType<WinPanelController>();
            }
            return s_instance;
        }
    }
    void Start()
    {
        // The native ad view stays hidden until DisplayNativeAds scales it to one.
        obj_Native.transform.localScale = Vector3.zero;
    }
    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();
        GameManager.Instance.ShowGoldGroup();
        // Txt_cupAnim grows the holo from zero to 2 after a delay.
        m_Holo.transform.localScale = Vector3.zero;
        m_BlackBg.MoveIn();
        m_WinGroup.MoveIn();
        m_btnGroup.MoveIn();
        m_Riband.MoveIn();
        for (int i = 0; i < PassIcon.Length; i++)
        {
        }
        // FlyCoin and NoFlyCoin can leave these children at zero scale, so each show restores
        // them.
        m_CoinChild[0].gameObject.GetComponent<Transform>().localScale = Vector3.one;
        m_CoinChild[1].gameObject.GetComponent<Transform>().localScale = Vector3.one;
        MoveInStars();

        if (GameManager.Instance.s_aLevelStatus[0][GameManager.Instance.currentLevel] == 2)
        {
            // Random.Range with int bounds excludes the maximum, so only keys 0, 1 and 2 are
            // chosen.
            WinText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey("" + WinStr2[UnityEngine.Random.Range(0, 3)]);
        }
        else
        {
            WinText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey("" + WinStr1[UnityEngine.Random.Range(0, 3)]);
        }

        btn_NextBtn.interactable = true;
        //isFirstShare
        isFirstShare = false;
        obj_FirstShare.transform.localScale = Vector3.zero;
        DateTime LastShareDate;
        // Reads the last reward date as yyyyMMdd; the default string gives an earlier year, so a
        // player who has never shared gets the offer. A stored value in any other form makes
        // ParseExact throw.
        LastShareDate = DateTime.ParseExact(PlayerPrefs.GetString("LastShareDate", "19700101").ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
        // Example: a last share on day 40 and today on day 41 gives true. A share on day 300 of
        // last year with today on day 5 gives true through the year clause. The same day gives
        // false.
        if (LastShareDate.DayOfYear < DateTime.Now.DayOfYear || LastShareDate.Year < DateTime.Now.Year)
        {
            isFirstShare = true;
            obj_FirstShare.transform.localScale = Vector3.one;
        }
        // The stars stay paused until showStarsParts plays them 1.2 s into the cup animation.
        ps_StarsPart.Pause();
        ps_VictoryPart.Play();
        Txt_cup.gameObject.SetActive(false);
        Img_gold_cup.gameObject.SetActive(false);
        if (levelType == 0)
        {
            obj_LevelType[0].transform.localScale = new Vector3(1f, 1f, 1f);
            obj_LevelType[1].transform.localScale = new Vector3(0f, 0f, 0f);
        }
        else
        {
            obj_LevelType[0].transform.localScale = new Vector3(0f, 0f, 0f);
            obj_LevelType[1].transform.localScale = new Vector3(1f, 1f, 1f);
            // Shows the level as 1-based, so currentLevel 0 displays "1".
            Txt_cup.text = (GameManager.Instance.currentLevel + 1).ToString();
            Txt_cupAnim();
        }
        CheckDisplayMarqueeOrNativeAds();
        MarqueeController.Instance.RefreshView();
    }
    private void CheckDisplayMarqueeOrNativeAds()
    {
        // From the fifth level on (currentLevel 4 gives 5 >= 5) the checks go in order: offline,
        // then the no-ads purchase, then whether a reward video is ready. Earlier levels always
        // try the native ad.
        if (GameManager.Instance.currentLevel + 1 >= 5)/*我的关卡数 + 1  >= 所设置关卡数*/
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                obj_Native.transform.localScale = Vector3.zero;
                Invoke("showStarsPartsFalse", 1.2f);
                // The logo edge uses 624×618 when no native ad is shown and 664×592 when one may
                // be shown.
                img_LogoEdge.GetComponent<RectTransform>().sizeDelta = new Vector2(624f, 618f);
                return;
            }
            if (!ADSController.Instance.IsNoAdsInAppPurchased())
            {
                if (ADSController.Instance.isADSRewardVideoReady())
                {
                    obj_Native.transform.localScale = Vector3.zero;
                    Invoke("showStarsPartsTrue", 1.2f);
                    img_LogoEdge.GetComponent<RectTransform>().sizeDelta = new Vector2(624f, 618f);
                }
                else
                {
                    // DisplayNativeAds shows the view only if an ad is ready, but the wider logo
                    // size is applied either way.
                    DisplayNativeAds();
                    img_LogoEdge.GetComponent<RectTransform>().sizeDelta = new Vector2(664f, 592f);
                }
            }
            else
            {
                obj_Native.transform.localScale = Vector3.zero;
                Invoke("showStarsPartsTrue", 1.2f);
                img_LogoEdge.GetComponent<RectTransform>().sizeDelta = new Vector2(624f, 618f);
            }
        }
        else
        {
            DisplayNativeAds();
            img_LogoEdge.GetComponent<RectTransform>().sizeDelta = new Vector2(664f, 592f);
        }
    }
    /// <summary>
    /// Timeline: the cup and its text move in, the stars start at 1.2 s, and the holo scales to 2
    /// from 1.8 s over 0.4 s.
    /// </summary>
    public void Txt_cupAnim()
    {
        Img_gold_cup.gameObject.SetActive(true);
        Txt_cup.gameObject.SetActive(true);
        Img_gold_cup.GetComponent<GUIAnim>().MoveIn();
        Txt_cup.GetComponent<GUIAnim>().MoveIn();
        Invoke("showStarsParts", 1.2f);
        iTween.ScaleTo(m_Holo.gameObject, iTween.Hash("local", true, "scale", new Vector3(2f, 2f, 2f), "delay", 1.8f, "time", 0.4f, "easetype", iTween.EaseType.linear));
    }
    /// <summary>
    /// Called by name through Invoke, so renaming this method or the next two breaks those calls
    /// without a compile error.
    /// </summary>
    private void showStarsPartsFalse()
    {
        MarqueeController.Instance.ShowMarquee(false);
    }
    private void showStarsPartsTrue()
    {
        MarqueeController.Instance.ShowMarquee(true);
    }
    private void showStarsParts()
    {
        ps_StarsPart.Play();
    }
    void ShowBuyThemeHint()
    {
        TSUIController.Instance.ShowTipWithKey("TipBuyTheme", true, TipPanelController.GUIDE_THEME);
    }
    void ShowGiftBox()
    {
        TSUIController.Instance.ShowGiftBox();
    }
    /// <summary>
    /// Grants 100 gold at most once per day; the date is written in the same yyyyMMdd form that
    /// OnEnable parses, and both must stay in step.
    /// </summary>
    void AddFirstShareReward()
    {
        if (isFirstShare)
        {
            GameManager.Instance.AddGoldCount(100);
            PlayerPrefs.SetString("LastShareDate", string.Format("{0:yyyyMMdd}", DateTime.Now));
            obj_FirstShare.transform.localScale = Vector3.zero;
            isFirstShare = false;
        }
    }

    /// <summary>
    /// When no native ad is ready, the view keeps its current scale and no content is requested.
    /// </summary>
    void DisplayNativeAds()
    {
        if (ADSController.Instance.isADSNativeReady())
        {
            if (obj_Native.transform.localScale == Vector3.zero)
            {
                obj_Native.transform.localScale = Vector3.one;
            }
            ADSController.Instance.ShowNativeAdsContent(true);
        }
    }
    void OnDisable()
    {
        TSSoundController.Instance.StopPlaySound(TSSoundController.SOUND_TYPE.CHEER);
    }

    /// <summary>
    /// Pays 10 gold at the win text after 0.5 s, and changePassIcon then adds its own 0.6 s, so the
    /// coins start about 1.1 s in.
    /// </summary>
    IEnumerator showSimpleGrabPassBlur()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager.Instance.AddGoldCollectIPositionType(WinText.transform.position, 10);
        StartCoroutine(changePassIcon());
    }

    public void DisableBtns()
    {
        btn_NextBtn.interactable = false;
        btn_ShareBtn.interactable = false;
        btn_BackBtn.interactable = false;
        btn_RestartBtn.interactable = false;
    }

    /// <summary>
    /// Gives at most one prompt per call because of the else-if chain. Index 19 shows the rate
    /// prompt once, remembered in PlayerPrefs. Index 2, or any index above 7, opens the gift box
    /// when the gift timer is at or below zero. Index 3 shows the theme hint when the light theme
    /// is off.
    /// </summary>
    public void EnableBtns()
    {
        btn_NextBtn.interactable = true;
        btn_ShareBtn.interactable = true;
        btn_BackBtn.interactable = true;
        btn_RestartBtn.interactable = true;

        // At index 19 with FirstRate 1, this branch wins even if the prefs flag is already set, so
        // no gift or hint follows.
        if (GameManager.Instance.currentLevel == 19 && GameManager.Instance.FirstRate == 1)
        {
            int FirstRate = PlayerPrefs.GetInt("FirstRate", 0);
            if (FirstRate == 0)
            {
                GameManager.Instance.FirstRate = 0;
                PlayerPrefs.SetInt("FirstRate", 1);
                ADSController.Instance.HidehNativeAds();
                TSUIController.Instance.ShowRate();

            }
        }
        else if (GameManager.Instance.currentLevel + 1 == 3 && GameManager.i_Gift_time <= 0)
        {
            Invoke("ShowGiftBox", 0.2f);
        }
        else if (GameManager.Instance.currentLevel > 7 && GameManager.i_Gift_time <= 0)
        {
            Invoke("ShowGiftBox", 0.2f);
        }
        else if (GameManager.Instance.currentLevel + 1 == 4 && GameManager.Instance.lightThemeEnabled == 0)
        {
            Invoke("ShowBuyThemeHint", 0.2f);
        }
    }
    public void BtnsMoveOut()
    {
    }
    void Update()
    {
    }
    public void BlackBgMoveInEnd()
    {
        ps_VictoryPart.Play();
    }
    public void HideView()
    {
        isDown = true;
        lastIsDownTime = Time.time;
    }
    public void ShowView()
    {
        isDown = false;
        m_tipsView.SetActive(true);
    }
    public void CloseWinPanel()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Sets the static shop selectors and leaves this panel open; showShopPanel closes it first and
    /// uses m_type 2.
    /// </summary>
    public void openShopView(int index)
    {
        ShopPanelController.itemType = index;
        ThemePanelController.itemType = 0;
        TSUIController.Instance.ShowShop();
        ShopPanelController.m_type = 1;
    }
    public void showShopPanel()
    {
        gameObject.SetActive(false);
        TSUIController.Instance.ShowShop();
        ShopPanelController.m_type = 2;
    }

    public void showPassIcon()
    {
        // The status before this win is the baseline that changePassIcon compares against 0.6 s
        // later. Statuses are -1, 0/1 and 2; any other value leaves the icons as they are.
        iStatus = GameManager.Instance.iLevelStatusBeforeWin;

        if (iStatus == -1)
        {
            ShowPanelWithIndex(PANEL_PASS0);
        }
        else if (iStatus == 0 || iStatus == 1)
        {
            ShowPanelWithIndex(PANEL_PASS1);
        }
        else if (iStatus == 2)
        {
            ShowPanelWithIndex(PANEL_PASS2);
        }
        GameManager.Instance.UpdateScores();
    }

    public void MoveInStars()
    {
    }
    /// <summary>
    /// Traced cases: -1 to 0 or 1 flies one coin (status 1). -1 to 2 flies two coins (status 3). 0
    /// or 1 to 2 uses the single two-coin pass (status 2). An equal status replays the final state.
    /// A change from 0 to 1, or a lower status, only moves the coins in.
    /// </summary>
    IEnumerator changePassIcon()
    {
        yield return new WaitForSeconds(0.6f);
        int iStatusNew = GameManager.Instance.s_aLevelStatus[0][GameManager.Instance.currentLevel];
        getCoin[0].transform.localPosition = new Vector3(-224f, 438f, 0);
        getCoin[1].transform.localPosition = new Vector3(224f, 438f, 0);
        m_Coin[0].MoveIn(GUIAnimSystem.eGUIMove.Custom);
        m_Coin[1].MoveIn(GUIAnimSystem.eGUIMove.Custom);
        if (iStatusNew > iStatus)
        {
            if (iStatus == -1 && iStatusNew < 2)
            {
                StartCoroutine(FlyCoin(getCoin[0], 1, 1));
            }
            else if (iStatus == -1 && iStatusNew == 2)
            {
                StartCoroutine(FlyCoin(getCoin[0], 3, 2));
            }
            else if (iStatus == 0 || iStatus == 1)
            {
                if (iStatusNew == 2)
                {
                    StartCoroutine(FlyCoin(getCoin[0], 2, 1));
                }
            }
        }
        else if (iStatusNew == iStatus)
        {
            StartCoroutine(NoFlyCoin(iStatusNew));
        }
    }

    /// <summary>
    /// coinCount is the number of coins to fly and status picks the path. Each pass waits 0.9 + 0.3 +
    /// 0.3 = 1.5 s, so status 3 with two coins takes 3 s and pays 2 × 100 gold.
    /// </summary>
    IEnumerator FlyCoin(GameObject coin, int status, int coinCount)
    {
        if (coinCount > 0)
        {
            int i = 0;
            while (i < coinCount)
            {
                // Status 2 fades in and moves both coins in during one pass. It pays 100 gold
                // once, at getCoin[1], and moves only child 1 out.
                if (status == 2)
                {

                    iTween.FadeTo(getCoin[0], iTween.Hash("alpha", 1f, "time", 0.01f, "includechildren", true, "delay", 0.2f));
                    iTween.FadeTo(getCoin[1], iTween.Hash("alpha", 1f, "time", 0.3f, "includechildren", true, "delay", 0.2f));
                    m_CoinChild[0].MoveIn(GUIAnimSystem.eGUIMove.Custom);
                    m_CoinChild[1].MoveIn(GUIAnimSystem.eGUIMove.Custom);
                    yield return new WaitForSeconds(0.9f);
                    GameManager.Instance.AddGoldCollectIPositionType(getCoin[1].transform.position, 100);
                    yield return new WaitForSeconds(0.3f);
                    m_CoinChild[1].MoveOut(GUIAnimSystem.eGUIMove.Custom);
                }
                else
                {

                    // Uses the loop index, so status 3 flies getCoin[0] and then getCoin[1], while
                    // status 1 uses only index 0.
                    iTween.FadeTo(getCoin[i], iTween.Hash("alpha", 1f, "time", 0.3f, "includechildren", true, "delay", 0.2f));
                    m_CoinChild[i].MoveIn(GUIAnimSystem.eGUIMove.Custom);
                    yield return new WaitForSeconds(0.9f);
                    GameManager.Instance.AddGoldCollectIPositionType(getCoin[i].transform.position, 100);
                    yield return new WaitForSeconds(0.3f);
                    m_CoinChild[i].MoveOut(GUIAnimSystem.eGUIMove.Custom);
                    if (status == 1)
                    {
                        // Keeps the second coin hidden when only one coin is earned.
                        m_CoinChild[1].gameObject.GetComponent<Transform>().localScale = Vector3.zero;
                    }
                }
                yield return new WaitForSeconds(0.3f);
                // With status 3 the icon steps up per pass: pass 0 shows PANEL_PASS1 and pass 1
                // shows PANEL_PASS2. Statuses 1 and 2 map straight to that icon index.
                if (status == 3)
                {
                    ShowPanelWithIndex(i + 1);
                }
                else
                {
                    ShowPanelWithIndex(status);
                }
                i++;
            }
        }
        BtnsMoveOut();
    }

    /// <summary>
    /// Shows the end state without paying: it fades in 0, 1 or 2 coins almost at once, hides both
    /// children after 0.3 s and shows the matching icon. Any status other than -1, 0 or 1 is
    /// treated as 2.
    /// </summary>
    IEnumerator NoFlyCoin(int iLevelStatus)
    {
        if (iLevelStatus == -1)
        {

        }
        else if (iLevelStatus == 0 || iLevelStatus == 1)
        {
            iTween.FadeTo(getCoin[0], iTween.Hash("alpha", 1f, "time", 0.01f, "includechildren", true, "delay", 0.2f));
        }
        else
        {
            iTween.FadeTo(getCoin[0], iTween.Hash("alpha", 1f, "time", 0.01f, "includechildren", true, "delay", 0.2f));
            iTween.FadeTo(getCoin[1], iTween.Hash("alpha", 1f, "time", 0.01f, "includechildren", true, "delay", 0.2f));
        }
        yield return new WaitForSeconds(0.3f);
        m_CoinChild[0].gameObject.GetComponent<Transform>().localScale = Vector3.zero;
        m_CoinChild[1].gameObject.GetComponent<Transform>().localScale = Vector3.zero;
        if (iLevelStatus == -1)
        {
            ShowPanelWithIndex(PANEL_PASS0);
        }
        else if (iLevelStatus == 0 || iLevelStatus == 1)
        {
            ShowPanelWithIndex(PANEL_PASS1);
        }
        else
        {
            ShowPanelWithIndex(PANEL_PASS2);
        }
        BtnsMoveOut();
    }

    /// <summary>
    /// Scales the chosen icon to 2.2 and all others to zero over 0.5 s; an index outside the array
    /// hides every icon.
    /// </summary>
    public void ShowPanelWithIndex(int iIndex)
    {
        for (int i = 0; i < PassIcon.Length; ++i)
        {
            if (i == iIndex)
            {
                Hashtable iconScaleArgs = new Hashtable();
                iconScaleArgs.Add("scale", new Vector3(2.2f, 2.2f, 2.2f));
                iconScaleArgs.Add("time", 0.5f);
                iconScaleArgs.Add("easeType", iTween.EaseType.easeOutSine);
                iTween.ScaleTo(PassIcon[i], iconScaleArgs);
            }
            else
            {
                Hashtable iconScaleArgs = new Hashtable();
                iconScaleArgs.Add("scale", Vector3.zero);
                iconScaleArgs.Add("time", 0.5f);
                iconScaleArgs.Add("easeType", iTween.EaseType.easeOutSine);
                iTween.ScaleTo(PassIcon[i], iconScaleArgs);
            }
        }
    }

    public void ShowShare()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        ADSController.Instance.HidehNativeAds();
        // Set before the share call, so the flag is already up when the share flow starts.
        GameManager.Instance.waitForShare = true;
        NorvaZoUtils.Instance.Share("SuccessShare");
    }

    public void RestartBtnClick()
    {
        ChageTheme();
        GameManager.Instance.isShowWin = false;
        ADSController.Instance.HidehNativeAds();
        RestartGame();
    }
    public void RestartGame()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);
        LevelInfoController.instance.deletBlockParent();
        // WaitForSeconds runs on scaled time, so timeScale is reset first; at zero, the 0.5 s wait
        // in StartRestartGame would never end.
        Time.timeScale = 1f;
        GamePanelController.Instance.txt_currCountDown.CrossFadeAlpha(0, 0.3f, false);
        StartCoroutine(StartRestartGame());
        GameManager.Instance.HideGoldGroup();
    }

    IEnumerator StartRestartGame()
    {
        AnimationMoveOut();
        yield return new WaitForSeconds(0.5f);

        // Reloads only after the 0.5 s move-out, then allows touch again and closes this panel.
        GamePanelController.Instance.Reload();
        GameManager.Instance.is_canTouch = true;

        ClosePanel();
    }


    public void AnimationMoveOut()
    {
        m_BlackBg.MoveOut();
        m_WinGroup.MoveOut();
        m_btnGroup.MoveOut();
        m_Riband.MoveOut();
        if (levelType == 1)
        {
            Img_gold_cup.GetComponent<GUIAnim>().MoveOut();
            Txt_cup.GetComponent<GUIAnim>().MoveOut();
        }
    }
    public void NextBtnClick()
    {
        ChageTheme();
        // Stays off so a second tap cannot repeat the advance during the 0.2 s before ClosePanel.
        btn_NextBtn.interactable = false;

        GameManager.Instance.isShowWin = false;
        ADSController.Instance.HidehNativeAds();
        AnimationMoveOut();
        GameManager.Instance.NextBtnClick();
        Invoke("ClosePanel", 0.2f);
    }

    public void BackBtnClick()
    {
        ChageTheme();
        GameManager.Instance.isShowWin = false;
        ADSController.Instance.HidehNativeAds();
        StartCoroutine(StartBackToLevel());
    }

    IEnumerator StartBackToLevel()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_REVERSE);
        // Reset before the wait below for the same scaled-time reason as in RestartGame.
        Time.timeScale = 1f;
        AnimationMoveOut();
        yield return new WaitForSeconds(0.5f);

        TSUIController.Instance.ShowLevelSelect(GameManager.Instance.currentLevel);
        GameManager.Instance.is_canTouch = true;

        GameManager.Instance.dottedLine.SetActive(false);
        GameManager.Instance.ShowGoldGroup();

        ClosePanel();
    }
    void ClosePanel()
    {
        gameObject.SetActive(false);
    }
    void ChageTheme()
    {
        // Rerolls the theme when the start count is a multiple of 3, including 0.
        if (GameManager.iStartGameTime % 3 == 0)
        {
            GameDataController.Instance.RandCurrThemeIndex();
            TSUIController.Instance.UpdateThemeDisplay();
            TSUIController.Instance.UpdateLevelThemeDisplay();
        }
    }
    private Texture2D tempTexture2d;
    private Sprite pic;
    /// <summary>
    /// Fills the text and images from a Google Mobile Ads native ad, then registers each object
    /// with the ad. A failed registration is only logged. Indexing [0] needs at least one image
    /// texture.
    /// </summary>
    public void RefreshNativeAds(GoogleMobileAds.Api.UnifiedNativeAd nativead)
    {
        txt_headline.GetComponent<Text>().text = nativead.GetHeadlineText();

        txt_content.GetComponent<Text>().text = nativead.GetBodyText();

        txt_ctoa.GetComponent<Text>().text = nativead.GetCallToActionText();
        img_adsIcon.GetComponent<RawImage>().texture = nativead.GetIconTexture();
        img_adsContent.GetComponent<RawImage>().texture = nativead.GetImageTextures()[0];

        img_adchoice.GetComponent<RawImage>().texture = nativead.GetAdChoicesLogoTexture();

        if (!nativead.RegisterIconImageGameObject(img_adsIcon))
        {
            Debug.Log("NativeAd  RegisterIconImageGameObject  failed!");
        }
        if (!nativead.RegisterAdChoicesLogoGameObject(img_adchoice))
        {
            Debug.Log("NativeAd  RegisterAdChoicesLogoGameObject  failed!");
        }
        if (!nativead.RegisterBodyTextGameObject(txt_content))
        {
            Debug.Log("NativeAd  RegisterBodyTextGameObject  failed!");
        }
        if (!nativead.RegisterCallToActionGameObject(txt_ctoa))
        {
            Debug.Log("NativeAd  RegisterCallToActionGameObject  failed!");
        }
        if (!nativead.RegisterHeadlineTextGameObject(txt_headline))
        {
            Debug.Log("NativeAd  RegisterHeadlineTextGameObject  failed!");
        }
        nativead.RegisterImageGameObjects(objs_ImgTexture2ds);
    }
    private void HideNativeAds()
    {
        obj_Native.transform.localScale = Vector3.zero;
    }
}
