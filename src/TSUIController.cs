/*
 * Central controller for the game's UI. Other controllers reach it through a singleton that is
 * looked up lazily, and most of its public Show and Hide methods just switch panel objects linked
 * in the inspector on or off. Some entry points first set static state on another controller and
 * then open a panel, such as the shop item type, confirm content, guide page or tip discount
 * values. The theme methods choose a palette from GameManager's static theme fields and
 * GameDataController's dark or light lists, then recolor objects found by tag. ReFreshUI rebuilds
 * the level-button grid for a chapter, and each button calls ShowGame, which builds the level and
 * may open a guide page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TSUIController : MonoBehaviour
{
    private bool faded = false;

    /// <summary>
    /// Panel roots toggled by the Show and Hide methods below; each must be assigned before its
    /// method is called, since calling SetActive through a missing reference throws.
    /// </summary>
    public GameObject mainPanel;
    public GameObject levelSelectPanel;

    public GameObject pausePanel;


    public GameObject winPanel;
    public GameObject losePanel;

    public GameObject tipPanel;
    public GameObject confirmPanel;

    public GameObject gamePanel;
    public GameObject sharePanel;
    public GameObject translatePanel;
    public GameObject adsPanel;

    public GameObject creditsPanel;
    public GameObject giftBoxPanel;
    public GameObject NewComerPanel;
    public GameObject TimeLimitPanel;


    public GameObject soundPanel;
    public GameObject musicPanel;
    public GameObject languagePanel;
    public GameObject toolPanel;
    public GameObject skinPanel;
    public GameObject settingPanel;
    public GameObject optionPropPanel;
    public GameObject shopPanel;

    public GameObject guidePanel;
    public GameObject taskPanel;
    public GameObject ratePanel;
    public GameObject debugColorPanel;
    public GameObject rewardGuidePanel;
    public GameObject dailyGiftPanel;

    /// <summary>
    /// Parent of the level buttons that ReFreshUI destroys and rebuilds.
    /// </summary>
    public GameObject grid;
    public GameObject obj_GoldGroup;
    /// <summary>
    /// Template button cloned once per level by ReFreshUI; it needs a Text in its hierarchy to
    /// carry the level number.
    /// </summary>
    public Button levelBtn;
    public Material BgMaterial;
    /// <summary>
    /// Read by CheckIsPad through its CanvasScaler.
    /// </summary>
    public Canvas canvas_MainUICanvas;


    /// <summary>
    /// Cached instance behind Instance; being public and static, it is shared by every caller and
    /// can also be assigned directly.
    /// </summary>
    public static TSUIController s_instance;
    public static TSUIController Instance
    {
        // Searches the scene with FindObjectOfType only while the cache is null, so once an
        // instance is found it is reused; if the scene has none, the getter returns null and
        // searches again on the next call.
        get
        {
            if (s_instance == null)
            {
                s_instance = GameObject.FindObjectOfType<TSUIController>();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// Returns true only when the main canvas's CanvasScaler matches fully by height. The cast
    /// truncates the float matchWidthOrHeight, so 1.0 gives 1 and true, while 0.5 or 0.99 give 0
    /// and false. With no canvas assigned the answer is false; an assigned canvas must carry a
    /// CanvasScaler.
    /// </summary>
    public bool CheckIsPad()
    {
        if (canvas_MainUICanvas)
        {
            int matchMode = (int)canvas_MainUICanvas.gameObject.GetComponent<CanvasScaler>().matchWidthOrHeight;
            if (matchMode == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Sets GameManager's animation duration to 0.2 seconds, the same length as each fade below,
    /// then starts the fade coroutine; the call returns before the fade finishes.
    /// </summary>
    public void FadeCamera(int iChangeDir)
    {
        GameManager.Instance.fAnimationDuringTime = 0.2f;
        StartCoroutine(FadeCameraStart());
    }

    /// <summary>
    /// Activates translatePanel, fades its children in, holds, fades them out and hides the panel.
    /// Yielding a plain value waits one frame, so each child's 0.2 second fade-in starts one frame
    /// after the previous child's. With two children, the fades start on frames 0 and 1, the
    /// fade-out starts 0.5 seconds after the loop ends, and the panel hides 0.2 seconds later.
    /// </summary>
    IEnumerator FadeCameraStart()
    {
        translatePanel.SetActive(true);
        foreach (Transform child in translatePanel.transform)
        {
            iTween.FadeTo(child.gameObject, iTween.Hash("amount", 1, "time", 0.2f));
            yield return 1;
        }

        yield return new WaitForSeconds(0.5f);

        FadeCameraOver();
        // Waits out the 0.2 second fade-out before deactivating, so the children reach full
        // transparency rather than vanishing mid-fade.
        yield return new WaitForSeconds(0.2f);
        translatePanel.SetActive(false);
    }

    /// <summary>
    /// Starts a 0.2 second fade to zero on every child in the same frame, unlike the staggered
    /// fade-in, and returns without waiting for the tweens.
    /// </summary>
    void FadeCameraOver()
    {
        foreach (Transform child in translatePanel.transform)
        {
            iTween.FadeTo(child.gameObject, iTween.Hash("amount", 0, "time", 0.2f));
        }
    }

    /// <summary>
    /// Hides level select, main and game panels together; nothing here activates another panel in
    /// their place.
    /// </summary>
    public void ShowMenuMode()
    {
        levelSelectPanel.SetActive(false);
        mainPanel.SetActive(false);
        gamePanel.SetActive(false);
    }

    public void ShowLevelSelect(int iLevel)
    {
        levelSelectPanel.SetActive(true);
        mainPanel.SetActive(false);
        gamePanel.SetActive(false);
    }

    public void ShowRewardGuide()
    {
        rewardGuidePanel.SetActive(true);
    }

    public void ShowDebugColor()
    {
        debugColorPanel.SetActive(true);
    }

    public void HideDebugColor()
    {
        debugColorPanel.SetActive(false);
    }

    public void ShowPause()
    {
        pausePanel.SetActive(true);
    }

    public void HidePause()
    {
        pausePanel.SetActive(false);
    }

    public void ShowCredits()
    {
        creditsPanel.SetActive(true);
    }

    public void HideCredits()
    {
        creditsPanel.SetActive(false);
    }

    public void ShowGiftBox()
    {
        giftBoxPanel.SetActive(true);
    }

    /// <summary>
    /// Activates the daily gift panel first, then asks DailyRewardPanelController to show its close
    /// button, so the button is set on a panel that is already enabled.
    /// </summary>
    public void ShowDailyGift()
    {
        dailyGiftPanel.SetActive(true);
        DailyRewardPanelController.Instance.showCloseBtn(true);
    }

    public void ShowTool()
    {
        toolPanel.SetActive(true);
    }

    public void HideGiftBox()
    {
        giftBoxPanel.SetActive(false);
    }


    /// <summary>
    /// Opens the newcomer panel only while the start screen's second gift button has a non-zero
    /// scale; a button scaled to Vector3.zero counts as hidden, and the panel stays closed.
    /// StartPanelController.Instance must exist when this runs.
    /// </summary>
    public void ShowNewComer()
    {
        Vector3 giftBtnScale = StartPanelController.Instance.secondGiftBtn.transform.localScale;
        if (giftBtnScale != Vector3.zero)
            NewComerPanel.SetActive(true);
    }

    public void HideNewComer()
    {
        NewComerPanel.SetActive(false);
    }

    public void ShowTimeLimit()
    {
        TimeLimitPanel.SetActive(true);
    }

    public void HideTimeLimit()
    {
        TimeLimitPanel.SetActive(false);
    }


    public void ShowShop()
    {
        shopPanel.SetActive(true);
    }

    /// <summary>
    /// When NorvaZoUtils' isTapTap flag is set, only a localized tip for the key Wait is shown and
    /// the shop stays closed. Otherwise a click sound plays, the requested tab index goes into
    /// ShopPanelController.itemType, the theme tab resets to 0, and the shop opens.
    /// </summary>
    public void openShopView(int index)
    {
        if (NorvaZoUtils.Instance.isTapTap)
        {
            TSUIController.Instance.ShowTip(MonoSingleton<LocalizationService>.Instance.GetTextByKey("Wait"));
        }
        else
        {
            TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_COMMERCIAL);
            ShopPanelController.itemType = index;
            ThemePanelController.itemType = 0;
            // SetActive(true) runs the panel's OnEnable hooks at once, so anything read there sees
            // the new itemType values but still the previous m_type, which is only set on the next
            // line.
            ShowShop();
            ShopPanelController.m_type = 1;
        }
    }

    public void ShowWin()
    {
        winPanel.SetActive(true);
    }

    public void ShowLose()
    {
        losePanel.SetActive(true);
    }

    public void HideWin()
    {
        winPanel.SetActive(false);
    }

    public void HideLose()
    {
        losePanel.SetActive(false);
    }

    public void HideTip()
    {
        tipPanel.SetActive(false);
    }

    /// <summary>
    /// Shows a literal message together with a freshly rolled discount and time. Random.Range with
    /// int bounds excludes the upper bound, so index is 0 to 2 and tempTime is 50 to 179. The same
    /// pair goes to both RefreshTipObject and AddTipBtnClickEvent so the display and the button
    /// handler agree; for example, index 1 and 120 give both calls 50 and 120.
    /// </summary>
    public void ShowTip(string str, bool bIsGood = true, int eventType = -1)
    {
        tipPanel.SetActive(true);
        int[] diccountNum = new int[] { 75, 50, 25 };
        int index = UnityEngine.Random.Range(0, 3);
        int tempTime = UnityEngine.Random.Range(50, 180);
        // Turns the two-character sequence backslash-n into a real line break; text that already
        // holds real newlines is left unchanged.
        str = str.Replace("\\n", "\n");
        tipPanel.GetComponent<TipPanelController>().txt_TipText.text = str;
        tipPanel.GetComponent<TipPanelController>().RefreshTipObject(eventType, diccountNum[index], tempTime);
        tipPanel.GetComponent<TipPanelController>().AddTipBtnClickEvent(eventType, diccountNum[index], tempTime);
    }

    /// <summary>
    /// Works like ShowTip, but resolves the text from a localization key, and rolls its own
    /// discount and time.
    /// </summary>
    public void ShowTipWithKey(string key, bool bIsGood = true, int eventType = -1)
    {
        tipPanel.SetActive(true);
        int[] diccountNum = new int[] { 75, 50, 25 };
        int index = UnityEngine.Random.Range(0, 3);
        int tempTime = UnityEngine.Random.Range(50, 180);
        // Only the TipDiscount key takes an argument: tempTime is formatted into the text, so a
        // roll of 120 shows 120 and also passes 120 to the tip panel below. Every other key is
        // looked up without arguments.
        if (key == "TipDiscount")
        {
            tipPanel.GetComponent<TipPanelController>().txt_TipText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey_1(key,tempTime.ToString());
        }
        else
            tipPanel.GetComponent<TipPanelController>().txt_TipText.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey(key);

        // The escape replacement runs after the lookup, on the text already in the label, so it
        // covers both branches.
        tipPanel.GetComponent<TipPanelController>().txt_TipText.text = tipPanel.GetComponent<TipPanelController>().txt_TipText.text.Replace("\\n", "\n");
        tipPanel.GetComponent<TipPanelController>().RefreshTipObject(eventType, diccountNum[index], tempTime);
        tipPanel.GetComponent<TipPanelController>().AddTipBtnClickEvent(eventType, diccountNum[index], tempTime);
    }

    public void ShowAdsPanel(int iWhichType)
    {

    }


	/// <summary>
	/// Forwards straight to GameManager.ShowMain, passing bIsLogin through unchanged.
	/// </summary>
	public void ShowMain(bool bIsLogin = false)
    {
        GameManager.Instance.ShowMain(bIsLogin);
    }

    /// <summary>
    /// Plays the click sound and activates the panel before TSConfirmPanel fills in its content, so
    /// TSConfirmPanel.Instance must resolve once the panel is enabled. An empty textKey is passed
    /// along as it is.
    /// </summary>
    public void ShowConfirm(int confirmType, string textKey = "")
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);

        confirmPanel.SetActive(true);
        TSConfirmPanel.Instance.ShowConfirmPanelContent(confirmType, textKey);
    }

    /// <summary>
    /// Under C# overload rules, a call with one argument binds to this overload rather than to the
    /// one with an optional parameter; the effect matches passing string.Empty to the other.
    /// </summary>
    public void ShowConfirm(int confirmType)
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);

        confirmPanel.SetActive(true);
        TSConfirmPanel.Instance.ShowConfirmPanelContent(confirmType, string.Empty);
    }

    public void HideConfirm()
    {
        confirmPanel.SetActive(false);
    }

    /// <summary>
    /// Hides main and level select, shows the game panel and has GameManager build the level, then
    /// opens a guide page for some level values. Level 0 opens page 1, level 4 opens page 3 and
    /// level 17 opens page 2; level 1 and all other levels open no guide.
    /// </summary>
    public void ShowGame(int iChapter, int iLevel)
    {
        mainPanel.SetActive(false);
        levelSelectPanel.SetActive(false);
        gamePanel.SetActive(true);
        GameManager.Instance.InstantiateNewLevel(iChapter, iLevel);
        if (iLevel == 0)
        {
            ShowGuide(1);
        }
        else if (iLevel == 1)
        {
            
        }
        else if (iLevel == 4)
        {
           ShowGuide(3);
        }
        else if (iLevel == 17)
        {
           ShowGuide(2);
        }
        else
        {

        }
    }

    public void HideGame()
    {
        gamePanel.SetActive(false);
    }


    public void ShowShare()
    {
        sharePanel.SetActive(true);
    }

    public void HideShare()
    {
        sharePanel.SetActive(false);
    }

    public void ShowOptionProp()
    {
        optionPropPanel.SetActive(true);
    }

    public void HideOptionProp()
    {
        optionPropPanel.SetActive(false);
    }

    

    public void ShowSound()
    {
        soundPanel.SetActive(true);
    }

    public void ShowMusic()
    {
        musicPanel.SetActive(true);
    }

    public void ShowLanguage()
    {
        languagePanel.SetActive(true);
    }

    public void ShowSkin()
    {
        skinPanel.SetActive(true);
    }

    public void ShowRate()
    {
        ratePanel.SetActive(true);
    }

    public void ShowSetting()
    {
        settingPanel.SetActive(true);
    }

    /// <summary>
    /// Enables the guide panel before GuidePanelController is told which page to show.
    /// </summary>
    public void ShowGuide(int iIndex)
    {
        guidePanel.SetActive(true);
        GuidePanelController.Instance.ShowPanelWithIndex(iIndex);
    }

    /// <summary>
    /// Builds the Resources path from GameManager.MUSIC_TYPE, so type 2 loads music/music2, then
    /// assigns the clip and plays it. The track restarts from the beginning even when the type is
    /// unchanged, and a missing clip leaves the source without a clip.
    /// </summary>
    public void UpdateMusic()
    {
        int musicType = GameManager.MUSIC_TYPE;
        TSSoundController.Instance.mainAudioSource.clip = Resources.Load<AudioClip>("music/music" + musicType);
        TSSoundController.Instance.mainAudioSource.Play();
    }

    /// <summary>
    /// Reads the saved SoundType, defaulting to 1 so an unset preference loads sound/sound1, and
    /// only swaps the pickup clip; nothing is played here.
    /// </summary>
    public void UpdateSound()
    {
        int soundType = PlayerPrefs.GetInt("SoundType", 1);
        TSSoundController.Instance.pickupClip = Resources.Load<AudioClip>("sound/sound" + soundType);
    }
    

    /// <summary>
    /// Finds the spawned ball by the name Unity gives prefab copies, ShootBall(Clone); when none
    /// exists, nothing happens. If several exist, only the one that Find returns is updated. The
    /// sprite path follows BALL_TYPE, so 3 gives ball/ball3, and the color is entry 1 of the
    /// current theme.
    /// </summary>
    public void UpdateBall()
    {
        GameObject shootBall = GameObject.Find("ShootBall(Clone)");
        if (shootBall)
        {
            shootBall.GetComponent<Image>().sprite = Resources.Load<Sprite>("ball/ball" + GameManager.BALL_TYPE);
            shootBall.GetComponent<Image>().color = GameDataController.Instance.GetCurrThemeColor(1);
        }
    }

    public void ShowTask()
    {
        taskPanel.SetActive(true);
    }

    public void HideTask()
    {
        taskPanel.SetActive(false);
    }
    /// <summary>
    /// Recolors every active object carrying one of the theme tags. Tag i in listThemeTags takes
    /// color i of the chosen palette, so the palette needs at least as many colors as there are
    /// tags.
    /// </summary>
    public void UpdateThemeDisplay()
    {
        List<GameObject[]> themeObjectList = new List<GameObject[]>();
        int iTypeNum = GameDataController.Instance.listThemeTags.Count;

        GameObject[] list;
        Color tempColor;

        List<Color> nowColorList = new List<Color>();
        // THEME_TYPE 0 selects a dark palette by THEME_TYPE_DARK, and 1 selects a light palette by
        // THEME_TYPE_LIGHT. Any other value leaves the list empty, so the indexing below needs 0
        // or 1 whenever a tagged object is found.
        if (GameManager.THEME_TYPE == 0)
        {

            nowColorList = GameDataController.Instance.darkColors[GameManager.THEME_TYPE_DARK];
        }
        else if (GameManager.THEME_TYPE == 1)
        {
            nowColorList = GameDataController.Instance.lightColors[GameManager.THEME_TYPE_LIGHT];
        }

        for (int i = 0; i < iTypeNum; i++)
        {
            // FindGameObjectsWithTag returns only active objects, so inactive ones keep their old
            // colors until the next recolor; Unity throws if a listed tag is not defined in the
            // project.
            list = GameObject.FindGameObjectsWithTag(GameDataController.Instance.listThemeTags[i]);
            for (int j = 0; j < list.Length; j++)
            { 
                // Only the RGB changes: the object's current alpha is copied into the palette
                // color first, so a half-transparent image stays half-transparent. An object with
                // both an Image and a Text has only its Image recolored.
                if (list[j].GetComponent<Image>() != null)
                {
                    tempColor = nowColorList[i];
                    tempColor.a = list[j].GetComponent<Image>().color.a;
                    list[j].GetComponent<Image>().color = tempColor;
                }
                else if (list[j].GetComponent<Text>() != null)
                {
                    tempColor = nowColorList[i];
                    tempColor.a = list[j].GetComponent<Text>().color.a;
                    list[j].GetComponent<Text>().color = tempColor;
                }
            }
        }
    }
    /// <summary>
    /// Editor context-menu entry that forces dark palette 0, calls GameDataController.AddList, and
    /// then runs the same tag recoloring as UpdateThemeDisplay. It overwrites all three static
    /// theme fields, which replaces the current theme selection.
    /// </summary>
    [ContextMenu("UpdateThemeDisplay1")]
    public void UpdateThemeDisplay1()
    {
        GameManager.THEME_TYPE = 0;
        GameManager.THEME_TYPE_DARK = 0;
        GameManager.THEME_TYPE_LIGHT = 0;


        List<GameObject[]> themeObjectList = new List<GameObject[]>();
        int iTypeNum = GameDataController.Instance.listThemeTags.Count;

        GameDataController.Instance.AddList();


        GameObject[] list;
        Color tempColor;

        List<Color> nowColorList = new List<Color>();
        if (GameManager.THEME_TYPE == 0)
        {

            nowColorList = GameDataController.Instance.darkColors[GameManager.THEME_TYPE_DARK];
        }
        else if (GameManager.THEME_TYPE == 1)
        {
            nowColorList = GameDataController.Instance.lightColors[GameManager.THEME_TYPE_LIGHT];
        }

        for (int i = 0; i < iTypeNum; i++)
        {
            list = GameObject.FindGameObjectsWithTag(GameDataController.Instance.listThemeTags[i]);

            for (int j = 0; j < list.Length; j++)
            {
                if (list[j].GetComponent<Image>() != null)
                {
                    tempColor = nowColorList[i];
                    tempColor.a = list[j].GetComponent<Image>().color.a;
                    list[j].GetComponent<Image>().color = tempColor;
                }
                else if (list[j].GetComponent<Text>() != null)
                {
                    tempColor = nowColorList[i];
                    tempColor.a = list[j].GetComponent<Text>().color.a;
                    list[j].GetComponent<Text>().color = tempColor;
                }
            }
        }
    }
    /// <summary>
    /// Editor context-menu entry that sets THEME_TYPE to dark while keeping THEME_TYPE_DARK, calls
    /// AddList, and then recolors level pieces as UpdateLevelThemeDisplay does. For sawtooth color
    /// types 1 to 3, the alpha here comes from the Block_sawtooth object's own Image rather than
    /// from m_normalArea.
    /// </summary>
    [ContextMenu("UpdateLevelThemeDisplay1")]
    public void UpdateLevelThemeDisplay1()
    {
        GameManager.THEME_TYPE = 0;

        List<GameObject[]> themeObjectList = new List<GameObject[]>();
        int iTypeNum = GameDataController.Instance.listThemeTags.Count;

        GameDataController.Instance.AddList();

        GameObject[] list;
        Color tempColor;


        List<Color> nowColorList = new List<Color>();
        if (GameManager.THEME_TYPE == 0)
        {
            nowColorList = GameDataController.Instance.darkColors[GameManager.THEME_TYPE_DARK];
        }
        else if (GameManager.THEME_TYPE == 1)
        {
            nowColorList = GameDataController.Instance.lightColors[GameManager.THEME_TYPE_LIGHT];
        }
        

        GameObject[] collider_Block = GameObject.FindGameObjectsWithTag("Block_reflect_collider");
        GameObject[] collider_Block_Sawtooth = GameObject.FindGameObjectsWithTag("Block_sawtooth_collider");
        GameObject[] Dianfengshan = GameObject.FindGameObjectsWithTag("Dianfengshan");
        GameObject[] FireEmitter = GameObject.FindGameObjectsWithTag("FireEmitter");
        GameObject[] EndPoint = GameObject.FindGameObjectsWithTag("EndPoint");
        GameObject[] Sight = GameObject.FindGameObjectsWithTag("Sight");
        GameObject[] Switch = GameObject.FindGameObjectsWithTag("Switch");
        GameObject[] Guide = GameObject.FindGameObjectsWithTag("Guide");
        GameObject[] Block_Sawtooth = GameObject.FindGameObjectsWithTag("Block_sawtooth");
        GameObject[] Sawtooth_Color = GameObject.FindGameObjectsWithTag("Sawtooth_Color");
        GameObject[] Switch_type = GameObject.FindGameObjectsWithTag("Switch_type");


        for (int i = 0; i < collider_Block.Length; i++)
        {
            tempColor = nowColorList[2];
            tempColor.a = collider_Block[i].GetComponent<Image>().color.a;
            collider_Block[i].GetComponent<Image>().color = tempColor;
        }

        for (int i = 0; i < collider_Block_Sawtooth.Length; i++)
        {
            tempColor = nowColorList[5];
            collider_Block_Sawtooth[i].GetComponent<Image>().color = tempColor;
        }

        for (int i = 0; i < Dianfengshan.Length; i++)
        {
            tempColor = nowColorList[2];
            Dianfengshan[i].GetComponent<Image>().color = tempColor;
        }
        for (int i = 0; i < FireEmitter.Length; i++)
        {
            tempColor = nowColorList[2];
            FireEmitter[i].GetComponent<Image>().color = tempColor;
        }

        for (int i = 0; i < EndPoint.Length; i++)
        {
            tempColor = nowColorList[3];
            EndPoint[i].GetComponent<Image>().color = tempColor;




            Image[] endPointChildren = EndPoint[i].GetComponentsInChildren<Image>();
            for (int j = 0; j < endPointChildren.Length; j++)
            {
                tempColor.a = endPointChildren[j].GetComponent<Image>().color.a;
                endPointChildren[j].GetComponent<Image>().color = tempColor;
            }
        }



        for (int i = 0; i < Sight.Length; i++)
        {
            tempColor = nowColorList[3];
            Sight[i].GetComponent<Image>().color = tempColor;
        }

        for (int i = 0; i < Switch.Length; i++)
        {
            tempColor = nowColorList[7];
            Switch[i].GetComponent<Image>().color = tempColor;
        }

        for (int i = 0; i < Guide.Length; i++)
        {
            tempColor = nowColorList[3];
            if (Guide[i].GetComponent<Image>() != null)
            {
                tempColor.a = 0;
                Guide[i].GetComponent<Image>().color = tempColor; 
            }
            else if (Guide[i].GetComponent<Text>() != null)
            {
                tempColor.a = 0.6f;
                Guide[i].GetComponent<Text>().color = tempColor;
            }
        }
        SawToothSharpController tempSawTooth;
        for (int i = 0; i < Block_Sawtooth.Length; i++)
        {
            tempSawTooth = Block_Sawtooth[i].GetComponent<SawToothSharpController>();
            if (tempSawTooth.iColorType == 1)
            {
                tempColor = nowColorList[12];
                tempColor.a = Block_Sawtooth[i].GetComponent<Image>().color.a;
                tempSawTooth.m_normalArea.GetComponent<Image>().color = tempColor;
            }
            else if (tempSawTooth.iColorType == 2)
            {
                tempColor = nowColorList[13];
                tempColor.a = Block_Sawtooth[i].GetComponent<Image>().color.a;
                tempSawTooth.m_normalArea.GetComponent<Image>().color = tempColor;
            }
            else if (tempSawTooth.iColorType == 3)
            {
                tempColor = nowColorList[14];
                tempColor.a = Block_Sawtooth[i].GetComponent<Image>().color.a;
                tempSawTooth.m_normalArea.GetComponent<Image>().color = tempColor;
            }
            else if (tempSawTooth.iColorType == 4)
            {
                tempColor = nowColorList[14];
                
                 Image[] upSawtoothChildren = tempSawTooth.upObject.GetComponentsInChildren<Image>();
                for (int j = 0; j < upSawtoothChildren.Length; j++)
                {
                    if (upSawtoothChildren[j].name == "sawTooth(Clone)")
                    {
                        tempColor.a = upSawtoothChildren[j].GetComponent<Image>().color.a;
                        upSawtoothChildren[j].GetComponent<Image>().color = tempColor;
                    }
                }

                Image[] downSawtoothChildren = tempSawTooth.downObject.GetComponentsInChildren<Image>();
                for (int j = 0; j < downSawtoothChildren.Length; j++)
                {
                    if (downSawtoothChildren[j].name == "sawTooth(Clone)")
                    {
                        tempColor.a = downSawtoothChildren[j].GetComponent<Image>().color.a;
                        downSawtoothChildren[j].GetComponent<Image>().color = tempColor;
                    }
                }

                Image[] leftSawtoothChildren = tempSawTooth.leftObject.GetComponentsInChildren<Image>();
                for (int j = 0; j < leftSawtoothChildren.Length; j++)
                {
                    if (leftSawtoothChildren[j].name == "sawTooth(Clone)")
                    {
                        tempColor.a = leftSawtoothChildren[j].GetComponent<Image>().color.a;
                        leftSawtoothChildren[j].GetComponent<Image>().color = tempColor;
                    }
                }

                Image[] rightSawtoothChildren = tempSawTooth.rightObject.GetComponentsInChildren<Image>();
                for (int j = 0; j < rightSawtoothChildren.Length; j++)
                {
                    if (rightSawtoothChildren[j].name == "sawTooth(Clone)")
                    {
                        tempColor.a = rightSawtoothChildren[j].GetComponent<Image>().color.a;
                        rightSawtoothChildren[j].GetComponent<Image>().color = tempColor;
                    }
                }
            }
        }


        for (int i = 0; i < Sawtooth_Color.Length; i++)
        {
            tempColor = nowColorList[12];
            Image[] sawtooth_children = Sawtooth_Color[i].GetComponentsInChildren<Image>();
            for (int j = 0; j < sawtooth_children.Length; j++)
            {
                if (sawtooth_children[j].name == "sawTooth(Clone)")
                {
                    tempColor.a = sawtooth_children[j].GetComponent<Image>().color.a;
                    sawtooth_children[j].GetComponent<Image>().color = tempColor;
                }
            }
        }

        for (int i = 0; i < Switch_type.Length; i++)
        {
            tempColor = nowColorList[14];
            Image[] Switch_type_children = Switch_type[i].GetComponentsInChildren<Image>();
            for (int j = 0; j < Switch_type_children.Length; j++)
            {
                tempColor.a = Switch_type_children[j].GetComponent<Image>().color.a;
                Switch_type_children[j].GetComponent<Image>().color = tempColor;
            }
        }
        
    }

    /// <summary>
    /// Recolors the pieces of the loaded level from the current palette, with a fixed palette index
    /// for each tag: 2 for reflect colliders, Dianfengshan and FireEmitter; 3 for EndPoint, Sight
    /// and Guide; 5 for sawtooth colliders; 7 for Switch; and 12 to 14 for sawtooth blocks. The
    /// palette therefore needs at least 15 entries once any such piece exists, and each piece read
    /// below must carry an Image.
    /// </summary>
    public void UpdateLevelThemeDisplay()
    {
        List<Color> nowColorList = new List<Color>();
        if (GameManager.THEME_TYPE == 0)
        {
            nowColorList = GameDataController.Instance.darkColors[GameManager.THEME_TYPE_DARK];
        }
        else if (GameManager.THEME_TYPE == 1)
        {
            nowColorList = GameDataController.Instance.lightColors[GameManager.THEME_TYPE_LIGHT];
        }
        

        GameObject[] collider_Block = GameObject.FindGameObjectsWithTag("Block_reflect_collider");
        GameObject[] collider_Block_Sawtooth = GameObject.FindGameObjectsWithTag("Block_sawtooth_collider");
        GameObject[] Dianfengshan = GameObject.FindGameObjectsWithTag("Dianfengshan");
        GameObject[] FireEmitter = GameObject.FindGameObjectsWithTag("FireEmitter");
        GameObject[] EndPoint = GameObject.FindGameObjectsWithTag("EndPoint");
        GameObject[] Sight = GameObject.FindGameObjectsWithTag("Sight");
        GameObject[] Switch = GameObject.FindGameObjectsWithTag("Switch");
        GameObject[] Guide = GameObject.FindGameObjectsWithTag("Guide");
        GameObject[] Block_Sawtooth = GameObject.FindGameObjectsWithTag("Block_sawtooth");
        GameObject[] Sawtooth_Color = GameObject.FindGameObjectsWithTag("Sawtooth_Color");
        GameObject[] Switch_type = GameObject.FindGameObjectsWithTag("Switch_type");
        Color tempColor;

        // Reflect colliders keep their own alpha, while the sawtooth collider, Dianfengshan,
        // FireEmitter, Sight and Switch loops below also take the palette's alpha.
        for (int i = 0; i < collider_Block.Length; i++)
        {
            tempColor = nowColorList[2];
            tempColor.a = collider_Block[i].GetComponent<Image>().color.a;
            collider_Block[i].GetComponent<Image>().color = tempColor;
        }

        for (int i = 0; i < collider_Block_Sawtooth.Length; i++)
        {
            tempColor = nowColorList[5];
            collider_Block_Sawtooth[i].GetComponent<Image>().color = tempColor;
        }

        for (int i = 0; i < Dianfengshan.Length; i++)
        {
            tempColor = nowColorList[2];
            Dianfengshan[i].GetComponent<Image>().color = tempColor;
        }
        for (int i = 0; i < FireEmitter.Length; i++)
        {
            tempColor = nowColorList[2];
            FireEmitter[i].GetComponent<Image>().color = tempColor;
        }

        // The root takes the full palette color, alpha included. GetComponentsInChildren also
        // returns the root's own Image, so the root is set again with its newly set alpha, and
        // each child keeps its own alpha under the same RGB.
        for (int i = 0; i < EndPoint.Length; i++)
        {
            tempColor = nowColorList[3];
            EndPoint[i].GetComponent<Image>().color = tempColor;




            Image[] endPointChildren = EndPoint[i].GetComponentsInChildren<Image>();
            for (int j = 0; j < endPointChildren.Length; j++)
            {
                tempColor.a = endPointChildren[j].GetComponent<Image>().color.a;
                endPointChildren[j].GetComponent<Image>().color = tempColor;
            }
        }



        for (int i = 0; i < Sight.Length; i++)
        {
            tempColor = nowColorList[3];
            Sight[i].GetComponent<Image>().color = tempColor;
        }

        for (int i = 0; i < Switch.Length; i++)
        {
            tempColor = nowColorList[7];
            Switch[i].GetComponent<Image>().color = tempColor;
        }

        // Guide images become fully transparent, while guide texts get alpha 0.6, both in palette
        // color 3; an object with both components is handled as an image.
        for (int i = 0; i < Guide.Length; i++)
        {
            tempColor = nowColorList[3];
            if (Guide[i].GetComponent<Image>() != null)
            {
                tempColor.a = 0;
                Guide[i].GetComponent<Image>().color = tempColor;
            }
            else if (Guide[i].GetComponent<Text>() != null)
            {
                tempColor.a = 0.6f;
                Guide[i].GetComponent<Text>().color = tempColor;
            }
        }
        SawToothSharpController tempSawTooth;
        // iColorType picks the palette entry: 1 gives 12, 2 gives 13 and 3 gives 14, applied to
        // m_normalArea with that area's alpha kept. Type 4 recolors the teeth on all four sides
        // instead, and any other value leaves the block unchanged.
        for (int i = 0; i < Block_Sawtooth.Length; i++)
        {
            tempSawTooth = Block_Sawtooth[i].GetComponent<SawToothSharpController>();
            if (tempSawTooth.iColorType == 1)
            {
                tempColor = nowColorList[12];
                tempColor.a = tempSawTooth.m_normalArea.GetComponent<Image>().color.a;
                tempSawTooth.m_normalArea.GetComponent<Image>().color = tempColor;
            }
            else if (tempSawTooth.iColorType == 2)
            {
                tempColor = nowColorList[13];
                tempColor.a = tempSawTooth.m_normalArea.GetComponent<Image>().color.a;
                tempSawTooth.m_normalArea.GetComponent<Image>().color = tempColor;
            }
            else if (tempSawTooth.iColorType == 3)
            {
                tempColor = nowColorList[14];
                tempColor.a = tempSawTooth.m_normalArea.GetComponent<Image>().color.a;
                tempSawTooth.m_normalArea.GetComponent<Image>().color = tempColor;
            }
            else if (tempSawTooth.iColorType == 4)
            {
                // Under the up, down, left and right objects, only Images named sawTooth(Clone)
                // are recolored, each keeping its own alpha; other Images in those hierarchies
                // keep their colors.
                tempColor = nowColorList[14];
                
                Image[] upSawtoothChildren = tempSawTooth.upObject.GetComponentsInChildren<Image>();
                for (int j = 0; j < upSawtoothChildren.Length; j++)
                {
                    if (upSawtoothChildren[j].name == "sawTooth(Clone)")
                    {
                        tempColor.a = upSawtoothChildren[j].GetComponent<Image>().color.a;
                        upSawtoothChildren[j].GetComponent<Image>().color = tempColor;
                    }
                }

                Image[] downSawtoothChildren = tempSawTooth.downObject.GetComponentsInChildren<Image>();
                for (int j = 0; j < downSawtoothChildren.Length; j++)
                {
                    if (downSawtoothChildren[j].name == "sawTooth(Clone)")
                    {
                        tempColor.a = downSawtoothChildren[j].GetComponent<Image>().color.a;
                        downSawtoothChildren[j].GetComponent<Image>().color = tempColor;
                    }
                }

                Image[] leftSawtoothChildren = tempSawTooth.leftObject.GetComponentsInChildren<Image>();
                for (int j = 0; j < leftSawtoothChildren.Length; j++)
                {
                    if (leftSawtoothChildren[j].name == "sawTooth(Clone)")
                    {
                        tempColor.a = leftSawtoothChildren[j].GetComponent<Image>().color.a;
                        leftSawtoothChildren[j].GetComponent<Image>().color = tempColor;
                    }
                }

                Image[] rightSawtoothChildren = tempSawTooth.rightObject.GetComponentsInChildren<Image>();
                for (int j = 0; j < rightSawtoothChildren.Length; j++)
                {
                    if (rightSawtoothChildren[j].name == "sawTooth(Clone)")
                    {
                        tempColor.a = rightSawtoothChildren[j].GetComponent<Image>().color.a;
                        rightSawtoothChildren[j].GetComponent<Image>().color = tempColor;
                    }
                }
            }
        }


        // Sawtooth_Color objects apply palette color 12 only to children named sawTooth(Clone),
        // keeping each one's alpha.
        for (int i = 0; i < Sawtooth_Color.Length; i++)
        {
            tempColor = nowColorList[12];
            Image[] sawtooth_children = Sawtooth_Color[i].GetComponentsInChildren<Image>();
            for (int j = 0; j < sawtooth_children.Length; j++)
            {
                if (sawtooth_children[j].name == "sawTooth(Clone)")
                {
                    tempColor.a = sawtooth_children[j].GetComponent<Image>().color.a;
                    sawtooth_children[j].GetComponent<Image>().color = tempColor;
                }
            }
        }

        // Switch_type objects recolor every Image in their hierarchy, the root included, to
        // palette color 14, with each Image's alpha kept.
        for (int i = 0; i < Switch_type.Length; i++)
        {
            tempColor = nowColorList[14];
            Image[] Switch_type_children = Switch_type[i].GetComponentsInChildren<Image>();
            for (int j = 0; j < Switch_type_children.Length; j++)
            {
                tempColor.a = Switch_type_children[j].GetComponent<Image>().color.a;
                Switch_type_children[j].GetComponent<Image>().color = tempColor;
            }
        }
    }
    
    void Start()
    {

    }

    void Update()
    {
        
    }

    /// <summary>
    /// Rebuilds the level buttons for a chapter, numbered 1 to designLevel[iChapter]. Buttons above
    /// s_aLastLevel[iChapter] are disabled and red, those below it are green, and the one equal to
    /// it keeps the template color and stays clickable. With a last level of 3 and five levels: 1
    /// and 2 are green, 3 is plain, and 4 and 5 are red.
    /// </summary>
    public void ReFreshUI(int iChapter)
    {
        // Destroy is deferred to the end of the frame, so childCount does not shrink during this
        // loop and every old button is reached; until then, the old buttons sit under grid
        // alongside the new ones.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            GameObject.Destroy(grid.transform.GetChild(i).gameObject);
        }
        int iLastLevel = GameManager.Instance.s_aLastLevel[iChapter];
        for (int i = 0; i < GameManager.Instance.designLevel[iChapter]; i++)
        {
            // Each clone is parented to grid before its local position is reset, so the zero is
            // relative to the grid.
            Button tBtn = Instantiate<Button>(levelBtn);
            tBtn.transform.parent = grid.transform;
            tBtn.transform.localPosition = Vector3.zero;
            tBtn.GetComponentInChildren<Text>().text = (i + 1).ToString();
            if (tBtn.GetComponent<GUIAnim>())
            {
                tBtn.GetComponent<GUIAnim>().MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
            }

            if (i + 1 > iLastLevel)
            {
                tBtn.GetComponent<Button>().enabled = false;
                tBtn.GetComponentInChildren<Text>().color = Color.red;
            }
            else
            {
                if (i + 1 < iLastLevel)
                {
                    tBtn.GetComponentInChildren<Text>().color = Color.green;
                }
                // tBtn is declared inside the loop, so each listener captures its own button. The
                // level comes from the label text at click time, so button 1 calls ShowGame with 1
                // rather than with the zero-based i.
                tBtn.onClick.AddListener( () => ShowGame(iChapter, int.Parse(tBtn.GetComponentInChildren<Text>().text)));
            }
        }
    }
}
