/*
 * Runs the in-game pause panel. On enable it animates the dimmed background and the button group
 * in, shows the gold group, and syncs the sound and vibrate icons with GameManager flags. It also
 * decides whether the free-video button and the theme reminder dot appear. Close, restart,
 * back-to-main and back-to-level each set Time.timeScale to 1 and play the move-out animation
 * before the panel deactivates, either through a delayed Invoke or at the end of a coroutine. The
 * sound and vibrate toggles flip a PlayerPrefs key, then copy the stored value back into
 * GameManager so both hold the same number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PausePanelController : MonoBehaviour {
  public GUIAnim m_BlackBg;

  public Text txt_freecount;

  public Button Btn_Watchvideo;

  public GameObject watchVideoObject;

  public GameObject skinPointObject;

  public GameObject GuideBtn;

  public Toggle[] ToggleBtn;

  public Image img_BlackBg;

  public GameObject obj_PauseGroup;

  public Image[] SoundImage;

  public Image[] VirateImage;

  /// <summary>
  /// Cached "GuideThemePoint" preference: -1 when never saved, and set to 1 once showTool hides the
  /// reminder dot.
  /// </summary>
  private int showPoint;

  public static PausePanelController s_instance;

  /// <summary>
  /// Lazily finds a PausePanelController in the scene and caches it in s_instance. FindObjectOfType
  /// skips inactive objects, so this can return null while the panel is hidden and nothing was
  /// cached yet.
  /// </summary>
  public static PausePanelController Instance {
    get {
      if (s_instance == null) {
        s_instance = FindObjectOfType<PausePanelController>();
      }

      return s_instance;
    }
  }

  // Use this for initialization
  void Start() {
  }

  // Update is called once per frame
  void Update() {
  }

  void OnEnable() {
    TSUIController.Instance.UpdateThemeDisplay();
    GameManager.Instance.ShowGoldGroup();
    img_BlackBg.GetComponent<GUIAnim>().MoveIn();
    obj_PauseGroup.GetComponent<GUIAnim>().MoveIn();
    ToggleSwitch();
    RefreshFreeCountText();
    updateButtonType();

    showPoint = PlayerPrefs.GetInt("GuideThemePoint", -1);

    GameManager.Instance.lightThemeEnabled = PlayerPrefs.GetInt("LightThemeEnabled", 0);

    // The dot appears only when the key is unset (-1) or 0 and the light theme flag isn't 1.
    // Nothing here turns it off, so once shown it stays until showTool runs.
    if ((showPoint == 0 || showPoint == -1) && GameManager.Instance.lightThemeEnabled != 1) {
      skinPointObject.SetActive(true);
    }
  }

  void OnDisable() {
  }

  /// <summary>
  /// Stores the count in the static GameManager field. For example, a count of 3 shows "3" and
  /// enables the button, while 0 or below hides the group and disables it. The game panel's counter
  /// is refreshed as well so both panels match.
  /// </summary>
  public void RefreshFreeCountText() {
    GameManager.i_FreeCoinTime = GameManager.Instance.GetFreeCoinTime();

    if (GameManager.i_FreeCoinTime > 0) {
      watchVideoObject.SetActive(true);
      txt_freecount.text = GameManager.i_FreeCoinTime.ToString();
      Btn_Watchvideo.interactable = true;
    } else {
      watchVideoObject.SetActive(false);
      Btn_Watchvideo.interactable = false;
    }

    GamePanelController.Instance.RefreshFreeCountText();
  }

  void AnimationMoveOut() {
    img_BlackBg.GetComponent<GUIAnim>().MoveOut();
    obj_PauseGroup.GetComponent<GUIAnim>().MoveOut();
  }

  public void GuideToRecommend() {
    // Below level 3 the button pulses between scale 1 and 1.1 each second, even while
    // Time.timeScale is 0. Otherwise the tween is stopped and the scale reset to 1, so it doesn't
    // freeze mid-pulse.
    if (GameManager.Instance.currentLevel < 3) {
      //引导用户尝试推荐物体的动画
      iTween.ScaleTo(GuideBtn, iTween.Hash(
          "islocal", true,
          "scale", new Vector3(1.1f, 1.1f, 1f),
          "time", 1.0f, "loopType", "pingPong",
          "ignoretimescale", true,
          "easeType", iTween.EaseType.linear));
    } else {
      // 暂停动画 动画归位
      iTween.Stop(GuideBtn);
      GuideBtn.transform.localScale = new Vector3(1f, 1f, 1f);
    }
  }

  public void CloseBtnClick() {
    TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_REVERSE);

    //		关闭暂停面板的时候 ，恢复游戏
    Time.timeScale = 1f;
    AnimationMoveOut();

    GameManager.Instance.HideGoldGroup();
    // The 0.2 s delay lets the move-out animation play before deactivation. Invoke runs on scaled
    // time, which advances because timeScale was set to 1 above.
    Invoke("ClosePanel", 0.2f);
  }

  public void RestartGame() {
    TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);

    GameObject playerTrigger = GameObject.FindGameObjectWithTag("PlayerTrigger");
    if (playerTrigger) {
      Destroy(playerTrigger);
    }

    Time.timeScale = 1f;
    AnimationMoveOut();
    StartCoroutine(GamePanelController.Instance.HideLevelAni());

    StartCoroutine(StartRestartGame());

    GameManager.Instance.HideGoldGroup();
  }

  /// <summary>
  /// The level reloads at once, but touch input is re-enabled and the panel closed only after the 1
  /// s wait, once option status has been refreshed.
  /// </summary>
  IEnumerator StartRestartGame() {
    GamePanelController.Instance.Reload();
    yield return new WaitForSeconds(1f);

    //道具显示状态
    GamePanelController.Instance.RefreshOptionStatus();

    //	允许游戏操作
    GameManager.Instance.is_canTouch = true;
    ClosePanel();
  }

  public void BackToMain() {
    GameManager.loseTime = 0;
    StartCoroutine(GamePanelController.Instance.GameEndAni());
    StartCoroutine(StartBackToMain());
  }

  IEnumerator StartBackToMain() {
    TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_REVERSE);
    GameManager.Instance.dottedLine.SetActive(false);
    Time.timeScale = 1f;
    AnimationMoveOut();
    // The 0.6 s wait covers the move-out and game-end animations before the main screen replaces
    // the level.
    yield return new WaitForSeconds(0.6f);

    TSUIController.Instance.ShowMain(false);

    //	允许游戏操作
    GameManager.Instance.is_canTouch = true;
    gameObject.SetActive(false);
  }

  public void BackToLevel() {
    GameObject playerTrigger = GameObject.FindGameObjectWithTag("PlayerTrigger");
    if (playerTrigger) {
      Destroy(playerTrigger);
    }

    GameManager.loseTime = 0;
    StartCoroutine(GamePanelController.Instance.GameEndAni());
    StartCoroutine(StartBackToLevel());
  }

  public void showTool() {
    TSUIController.Instance.ShowTool();
    if (skinPointObject.activeInHierarchy) {
      skinPointObject.SetActive(false);
      PlayerPrefs.SetInt("GuideThemePoint", 1);
    }
  }

  IEnumerator StartBackToLevel() {
    TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_REVERSE);
    GameManager.Instance.dottedLine.SetActive(false);
    Time.timeScale = 1f;
    AnimationMoveOut();
    yield return new WaitForSeconds(0.6f);

    // The hint flag is cleared before the level select opens at the current level.
    GameManager.Instance.isUseHint = false;
    TSUIController.Instance.ShowLevelSelect(GameManager.Instance.currentLevel);

    //	允许游戏操作
    GameManager.Instance.is_canTouch = true;
    gameObject.SetActive(false);
  }

  /// <summary>
  /// A stored 0 means off. Index 0 of each image array is shown for on and index 1 for off. The
  /// sound branch also applies mute so audio matches the saved flag.
  /// </summary>
  public void updateButtonType() {
    if (GameManager.Instance.bUseVibrate == 0) {
      VirateImage[0].gameObject.SetActive(false);
      VirateImage[1].gameObject.SetActive(true);
    } else {
      VirateImage[0].gameObject.SetActive(true);
      VirateImage[1].gameObject.SetActive(false);
    }

    if (GameManager.Instance.bUseSound == 0) {
      TSSoundController.Instance.MuteAllSound(true);
      SoundImage[0].gameObject.SetActive(false);
      SoundImage[1].gameObject.SetActive(true);
    } else {
      TSSoundController.Instance.MuteAllSound(false);
      SoundImage[0].gameObject.SetActive(true);
      SoundImage[1].gameObject.SetActive(false);
    }
  }

  public void SoundButtonCkick() {
    // Reads the stored value (default 1, on) and flips it. For example, stored 1 writes 0 and
    // mutes, and the final read leaves bUseSound at 0.
    GameManager.Instance.bUseSound = PlayerPrefs.GetInt("UseSound", 1);

    if (GameManager.Instance.bUseSound == 0) {
      PlayerPrefs.SetInt("UseSound", 1);

      TSSoundController.Instance.MuteAllSound(false);

      SoundImage[0].gameObject.SetActive(true);
      SoundImage[1].gameObject.SetActive(false);
    } else {
      PlayerPrefs.SetInt("UseSound", 0);
      TSSoundController.Instance.MuteAllSound(true);
      SoundImage[0].gameObject.SetActive(false);
      SoundImage[1].gameObject.SetActive(true);
    }

    GameManager.Instance.bUseSound = PlayerPrefs.GetInt("UseSound");
  }

  public void VibrateButtonClick() {
    GameManager.Instance.bUseVibrate = PlayerPrefs.GetInt("UseVibrate", 1);

    // Same flip as sound, but only the switch to on calls PlayVibrate.
    if (GameManager.Instance.bUseVibrate == 0) {
      PlayerPrefs.SetInt("UseVibrate", 1);

      VirateImage[0].gameObject.SetActive(true);
      VirateImage[1].gameObject.SetActive(false);

      NorvaZoUtils.Instance.PlayVibrate(false);
    } else {
      PlayerPrefs.SetInt("UseVibrate", 0);

      VirateImage[0].gameObject.SetActive(false);
      VirateImage[1].gameObject.SetActive(true);
    }

    GameManager.Instance.bUseVibrate = PlayerPrefs.GetInt("UseVibrate");
  }

  void ToggleSwitch() {
  }

  //打开引导界面
  public void GuideBtnClick() {
    TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);
    TSUIController.Instance.ShowGuide(1);
    GameManager.Instance.HideGoldGroup();
  }
  /// <summary>
  /// Shop tab indices used by these buttons: 0 shop, 1 theme, 2 shooter, 3 ball.
  /// </summary>
  public void ShopBtnClick() {
    TSUIController.Instance.openShopView(0);
  }
  public void ThemeBtnClick() {
    TSUIController.Instance.openShopView(1);
  }
  public void BallBtnClick() {
    TSUIController.Instance.openShopView(3);
  }
  public void ShooterBtnClick() {
    TSUIController.Instance.openShopView(2);
  }
  public void WatchVideoBtnClick() {
    GameManager.Instance.WatchFreeVideo();
    // Re-reads the count after the video call so the text and button state follow whatever count
    // GameManager now reports.
    RefreshFreeCountText();
  }

  public void ClosePanel() {
    gameObject.SetActive(false);
  }
}
