/*
 * Drives a settings panel. Enabling it plays move-in animations, refreshes the theme through
 * TSUIController, rebinds the rate button and shows the on or off image for notifications, sound
 * and vibration from the GameManager flags. Each toggle handler flips its flag, saves it in
 * PlayerPrefs and swaps an image pair where element 0 marks on and element 1 off, so every image
 * array needs at least two entries. The remaining handlers play a click sound and pass the request
 * to TSUIController or NorvaZoUtils.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanelController : MonoBehaviour
{
    public Image img_BlackBg;

    private bool isClose = true;

    public GameObject obj_SettingGroup;

    public Toggle[] ToggleBtn;

    public Button RateBtn;
    public Text txt_Rate;

    public Image[] NotiImage;
    public Image[] SoundImage;
    public Image[] VirateImage;

    private static SettingPanelController s_instance;

    private static UnityEngine.Events.UnityAction tf;
    public bool bCanRefresh = true;
    /// <summary>
    /// Looks the panel up with FindObjectOfType on first use and caches it. FindObjectOfType skips
    /// inactive objects, so a first call while the panel is disabled returns null, and the lookup
    /// is tried again on the next access.
    /// </summary>
    public static SettingPanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<SettingPanelController>();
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
        RefreshToggleSwitchStatus();
    }

    /// <summary>
    /// bCanRefresh stays true for 0.6 seconds after each enable. The reset is scheduled by method
    /// name through Invoke, so renaming ChangeStatusDisable stops it without any compile error.
    /// </summary>
    void OnEnable()
    {
       img_BlackBg.GetComponent<GUIAnim>().MoveIn(GUIAnimSystem.eGUIMove.Self);
        obj_SettingGroup.GetComponent<GUIAnim>().MoveIn(GUIAnimSystem.eGUIMove.Self);
        TSUIController.Instance.UpdateThemeDisplay();
        ChangeStatusEnable();
        Invoke("ChangeStatusDisable", 0.6f);
        updateRateBtn();
        updateButtonType();
    }

    /// <summary>
    /// Listeners are cleared before one is added, so repeated enables never stack handlers. A
    /// missing "CanRate" key reads as 0 and shows the rate action; any other value turns the button
    /// into a feedback link through NorvaZoUtils.GotoEmail.
    /// </summary>
    public void updateRateBtn()
    {
        if (PlayerPrefs.GetInt("CanRate") == 0)
        {
            RateBtn.onClick.RemoveAllListeners();
            txt_Rate.text = LocalizationService.Instance.GetTextByKey("Rate");
            RateBtn.onClick.AddListener(() =>
             RateForUS()
            );
        }
        else
        {
            RateBtn.onClick.RemoveAllListeners();
            txt_Rate.text = LocalizationService.Instance.GetTextByKey("Feedback");
            RateBtn.onClick.AddListener(() =>
             NorvaZoUtils.Instance.GotoEmail(""));
        }
    }

    public void ChangeStatusEnable()
    {
        bCanRefresh = true;
    }

    public void ChangeStatusDisable()
    {
        bCanRefresh = false;
    }

    public void UpdateCurrLanguage()
    {
        Debug.Log("xzz UpdateCurrLanguage ");
    }

    void OnDisable()
    {

    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Besides swapping images, the sound branch also applies the mute state, so every enable
    /// brings audio back in line with GameManager.bUseSound.
    /// </summary>
    public void updateButtonType()
    {
        if (GameManager.Instance.bUseNoti == 0)
        {
            NotiImage[0].gameObject.SetActive(false);
            NotiImage[1].gameObject.SetActive(true);
        }
        else
        {
            NotiImage[0].gameObject.SetActive(true);
            NotiImage[1].gameObject.SetActive(false);
        }

        if (GameManager.Instance.bUseVibrate == 0)
        {
            VirateImage[0].gameObject.SetActive(false);
            VirateImage[1].gameObject.SetActive(true);
        }
        else
        {
            VirateImage[0].gameObject.SetActive(true);
            VirateImage[1].gameObject.SetActive(false);
        }

        if (GameManager.Instance.bUseSound == 0)
        {
            TSSoundController.Instance.MuteAllSound(true) ;
            SoundImage[0].gameObject.SetActive(false);
            SoundImage[1].gameObject.SetActive(true);
            
        }
        else
        {
            TSSoundController.Instance.MuteAllSound(false);
            SoundImage[0].gameObject.SetActive(true);
            SoundImage[1].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Unlike the sound and vibration toggles, this reads the current state from GameManager rather
    /// than PlayerPrefs. Turning notifications on cancels every pending one before InitNoti runs
    /// and the four ids are scheduled again; turning them off only cancels.
    /// </summary>
    public void NotiButtonClick()
    {
        if (GameManager.Instance.bUseNoti == 0)
        {
            PlayerPrefs.SetInt("UseNoti", 1);
            GameManager.Instance.bUseNoti = 1;
            updateButtonType();
            PlayerPrefs.SetInt("UseNoti", 1);
            TSNotification.Instance.CancelAll();
            TSNotification.Instance.InitNoti();
            TSNotification.Instance.CreateLocalNotificationById(TSNotification.DAILY_GIFT);
            TSNotification.Instance.CreateLocalNotificationById(TSNotification.DAILY_CALL);
            TSNotification.Instance.CreateLocalNotificationById(TSNotification.TIMELIMIT_GIFT);
            TSNotification.Instance.CreateLocalNotificationById(TSNotification.DAILY_REWARD);
        }
        else
        {
            PlayerPrefs.SetInt("UseNoti", 0);
            TSNotification.Instance.CancelAll();
            GameManager.Instance.bUseNoti = 0;
            updateButtonType();
        }
    }

    /// <summary>
    /// Reloads the flag from PlayerPrefs with a default of 1, so an unset key counts as on and the
    /// first click mutes. The flag is read back at the end so that GameManager and PlayerPrefs hold
    /// the same value.
    /// </summary>
    public void SoundButtonCkick()
    {
        GameManager.Instance.bUseSound = PlayerPrefs.GetInt("UseSound", 1);
        if (GameManager.Instance.bUseSound == 0)
        {
            PlayerPrefs.SetInt("UseSound", 1);
            TSSoundController.Instance.MuteAllSound(false);
            SoundImage[0].gameObject.SetActive(true);
            SoundImage[1].gameObject.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("UseSound", 0);
            TSSoundController.Instance.MuteAllSound(true);
            SoundImage[0].gameObject.SetActive(false);
            SoundImage[1].gameObject.SetActive(true);
        }
        GameManager.Instance.bUseSound = PlayerPrefs.GetInt("UseSound");
    }
    /// <summary>
    /// Follows the same pattern as the sound toggle; switching vibration on also calls
    /// NorvaZoUtils.PlayVibrate once.
    /// </summary>
    public void VibrateButtonClick()
    {
        GameManager.Instance.bUseVibrate = PlayerPrefs.GetInt("UseVibrate", 1);
        if (GameManager.Instance.bUseVibrate == 0)
        {
            PlayerPrefs.SetInt("UseVibrate", 1);
            VirateImage[0].gameObject.SetActive(true);
            VirateImage[1].gameObject.SetActive(false);
            NorvaZoUtils.Instance.PlayVibrate(false);
        }
        else
        {
            PlayerPrefs.SetInt("UseVibrate", 0);
            VirateImage[0].gameObject.SetActive(false);
            VirateImage[1].gameObject.SetActive(true);
        }

        GameManager.Instance.bUseVibrate = PlayerPrefs.GetInt("UseVibrate");
    }

    public void RefreshToggleSwitchStatus()
    {
    }

    public void RateForUS()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);
        TSUIController.Instance.ShowRate();
    }

    public void InviteFriend()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);
        NorvaZoUtils.Instance.Share("SuccessShare");
    }

    public void FollowFB()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);
        NorvaZoUtils.Instance.OpenNorvaZoFacebookPage();
    }
    public void FollowTwitter()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);
        NorvaZoUtils.Instance.OpenNorvaZoTwitterPage();
    }

    public void showTool()
    {
        TSUIController.Instance.ShowTool();
    }

    public void ThemeBtnClick()
    {
        TSUIController.Instance.openShopView(1);
    }

    public void LanguageBtnClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);
        TSUIController.Instance.ShowLanguage();
    }

    /// <summary>
    /// Only starts the move-out animations; the object stays active until ClosePanel deactivates
    /// it.
    /// </summary>
    public void CloseBtnClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_REVERSE);
        img_BlackBg.GetComponent<GUIAnim>().MoveOut(GUIAnimSystem.eGUIMove.Self);
        obj_SettingGroup.GetComponent<GUIAnim>().MoveOut(GUIAnimSystem.eGUIMove.Self);
    }

    public void DebugBtnClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);
        TSUIController.Instance.ShowDebugColor();
    }

    public void ChangeColorBtnClick()
    {
      

        // THEME_TYPE cycles through 0, 1, 2 and 3, then back to 0; any value of 3 or more resets
        // to 0, e.g. 2 becomes 3 and 3 becomes 0.
        if (GameManager.THEME_TYPE < 3)
        {
            GameManager.THEME_TYPE++;
        }
        else
        {
            GameManager.THEME_TYPE = 0;
        }
        TSUIController.Instance.UpdateThemeDisplay();

  
    }
}
