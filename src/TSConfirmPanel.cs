/*
 * A modal confirmation dialog: a caller picks one of the CONFIRM_TYPE values, and
 * ShowConfirmPanelContent fills in the localized message and wires both buttons to report a signed
 * index. A click stores that index and starts the two background animations moving out. MoveOutEnd
 * later reads the stored index, runs the action for a confirmed choice and asks TSUIController to
 * hide the panel, so a click has to come before MoveOutEnd for the intended action to run. The
 * index scheme is shared across the class: confirm type n yields n for the yes button and -n for
 * the no button, and 0 means the panel was closed without a choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TSConfirmPanel : MonoBehaviour
{
    public Image bg;
    public GUIAnim blackBg;
    public GUIAnim blackBg1;
    public Text txt_Content;
    public Button yesBtn;
    public Button noBtn;

    /// <summary>
    /// Last button index reported by ConfirmButtonClick and read by MoveOutEnd; it starts at 0 and
    /// keeps its value between showings until the next click overwrites it.
    /// </summary>
    private int iBtnIndex = 0;
    private Vector3 bgStartPos;
    private int storeOpenType = 0;

    public static TSConfirmPanel s_instance;
    /// <summary>
    /// Finds the panel in the scene on first access and caches it; the public s_instance can also
    /// be assigned directly, and the lookup is repeated only while it is null.
    /// </summary>
    public static TSConfirmPanel Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<TSConfirmPanel>();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// No-button codes are the negated confirm types, so each one differs from every yes code and
    /// from 0.
    /// </summary>
    private const int GT_NO_BTN = -2;
    private const int GH_NO_BTN = -3;
    private const int EG_NO_BTN = -4;
    private const int UH_NO_BTN = -5;
    private const int GS_NO_BTN = -6;
    private const int FF_NO_BTN = -7;
    private const int BH_NO_BTN = -8;
    private const int RG_NO_BTN = -9;
    private const int SL_NO_BTN = -10;
    private const int QT_NO_BTN = -11;
    private const int RN_NO_BTN = -12;
    private const int CN_NO_BTN = -13;
    private const int BLT_NO_BTN = -14;

    /// <summary>
    /// Yes-button codes equal their confirm types, e.g. CONFIRM_TYPE_SKIPLEVEL 10 gives SL_YES_BTN
    /// 10 and SL_NO_BTN -10.
    /// </summary>
    private const int GT_YES_BTN = 2;
    private const int GH_YES_BTN = 3;
    private const int EG_YES_BTN = 4;
    private const int UH_YES_BTN = 5;
    private const int GS_YES_BTN = 6;
    private const int FF_YES_BTN = 7;
    private const int BH_YES_BTN = 8;
    private const int RG_YES_BTN = 9;
    private const int SL_YES_BTN = 10;
    private const int QT_YES_BTN = 11;
    private const int RN_YES_BTN = 12;
    private const int CN_YES_BTN = 13;
    private const int BLT_YES_BTN = 14;

    public const int CONFIRM_TYPE_GETTIME = 2;
    public const int CONFIRM_TYPE_GETHINT = 3;
    public const int CONFIRM_TYPE_EXITGAME = 4;
    public const int CONFIRM_TYPE_USEHINT = 5;
    public const int CONFIRM_TYPE_GOTOSTORE = 6;
    public const int CONFIRM_TYPE_FOLLOWFB = 7;
    public const int CONFIRM_TYPE_BUYHINTIAP = 8;
    public const int CONFIRM_TYPE_RESTARTGAME = 9;
    public const int CONFIRM_TYPE_SKIPLEVEL = 10;
    public const int CONFIRM_TYPE_QUITGAME = 11;
    public const int CONFIRM_TYPE_REQUESTNOTIFICATION = 12;
    public const int CONFIRM_TYPE_CLOSENOTIFICATION = 13;
    public const int CONFIRM_TYPE_BUTLIGHTTHEME = 14;


    /// <summary>
    /// Entry point for showing a question: each known type picks its own default localization key
    /// and button codes and passes them to UpdatePanelUI; it sets content only and does not enable
    /// the panel itself.
    /// </summary>
    public void ShowConfirmPanelContent(int confirmType, string textKey = "")
    {
        switch (confirmType)
        {
            case CONFIRM_TYPE_GETTIME:
            {
                // Only an empty string selects the type's default key, so a caller's key overrides
                // it, while null is passed on to the lookup unchanged.
                textKey = textKey == string.Empty ? "CTGT" : textKey;
                UpdatePanelUI(textKey, GT_YES_BTN, GT_NO_BTN);
             
                break;
            }
            case CONFIRM_TYPE_GETHINT:
            {
                textKey = textKey == string.Empty ? "CTGH" : textKey;
                UpdatePanelUI(textKey, GH_YES_BTN, GH_NO_BTN);
              
                break;
            }
            case CONFIRM_TYPE_EXITGAME:
            {
                textKey = textKey == string.Empty ? "CTEG" : textKey;
                UpdatePanelUI(textKey, EG_YES_BTN, EG_NO_BTN);

                break;
            }
            case CONFIRM_TYPE_USEHINT:
            {
                textKey = textKey == string.Empty ? "CTUH" : textKey;
                UpdatePanelUI(textKey, UH_YES_BTN, UH_NO_BTN);
                break;
            }
            case CONFIRM_TYPE_GOTOSTORE:
            {
                textKey = textKey == string.Empty ? "CTGS" : textKey;
                UpdatePanelUI(textKey, GS_YES_BTN, GS_NO_BTN);
                break;
            }
            case CONFIRM_TYPE_FOLLOWFB:
            {
                textKey = textKey == string.Empty ? "CTFF" : textKey;
                UpdatePanelUI(textKey, FF_YES_BTN, FF_NO_BTN);
                break;
            }
            case CONFIRM_TYPE_BUYHINTIAP:
            {
                textKey = textKey == string.Empty ? "CTIAP" : textKey;
                UpdatePanelUI(textKey, BH_YES_BTN, BH_NO_BTN);
                break;
            }
            case CONFIRM_TYPE_RESTARTGAME:
            {
                textKey = textKey == string.Empty ? "CTRG" : textKey;
                UpdatePanelUI(textKey, RG_YES_BTN, RG_NO_BTN);
                break;
            }
            case CONFIRM_TYPE_SKIPLEVEL:
            {
                textKey = textKey == string.Empty ? "CTSL" : textKey;
                UpdatePanelUI(textKey, SL_YES_BTN, SL_NO_BTN);
                break;
            }
            case CONFIRM_TYPE_QUITGAME:
            {
                textKey = textKey == string.Empty ? "CTQT" : textKey;
                UpdatePanelUI(textKey, QT_YES_BTN, QT_NO_BTN);
                break;
            }
            case CONFIRM_TYPE_REQUESTNOTIFICATION:
            {
                textKey = textKey == string.Empty ? "CTRN" : textKey;

                UpdatePanelUI(textKey, RN_YES_BTN, RN_NO_BTN);
                break;
            }
            case CONFIRM_TYPE_CLOSENOTIFICATION:
            {
                textKey = textKey == string.Empty ? "CTCN" : textKey;
                UpdatePanelUI(textKey, CN_YES_BTN, CN_NO_BTN);
                break;
            }
            case CONFIRM_TYPE_BUTLIGHTTHEME:
            {
                textKey = textKey == string.Empty ? "CTBLT" : textKey;
                UpdatePanelUI(textKey, BLT_YES_BTN, BLT_NO_BTN);
                break;
            }
            // For an unknown type nothing is updated, so the text and button listeners from the
            // previous showing stay in place.
            default:
                break;
        }
    }

    /// <summary>
    /// Sets the message text from the localization service and rebinds both buttons so that a click
    /// reports the given codes to ConfirmButtonClick.
    /// </summary>
    private void UpdatePanelUI(string txtKey, int yesBtnIndex, int noBtnIndex)
    {
        txt_Content.text = LocalizationService.Instance.GetTextByKey(txtKey);

        // Clears listeners added in code by earlier showings (Inspector-assigned ones are kept);
        // without this, one click would run ConfirmButtonClick once for every earlier showing.
        yesBtn.onClick.RemoveAllListeners();
        noBtn.onClick.RemoveAllListeners();

        // The lambdas capture the parameter values, so each listener keeps the codes of this
        // showing.
        yesBtn.onClick.AddListener(() => ConfirmButtonClick(yesBtnIndex));
        noBtn.onClick.AddListener(() => ConfirmButtonClick(noBtnIndex));
    }
    /// <summary>
    /// Starts the move-out animation of both backgrounds; acting on the choice waits for
    /// MoveOutEnd.
    /// </summary>
    private void BeginAnmiOut()
    {
        blackBg.MoveOut();
        blackBg1.MoveOut();
    }

    public void MoveInEnd()
    {

    }

    /// <summary>
    /// Runs each time the panel becomes active: refreshes the theme display and animates both
    /// backgrounds in.
    /// </summary>
    private void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();
        blackBg.MoveIn();
        blackBg1.MoveIn();
    }

    /// <summary>
    /// Close path that makes no choice: after the click sound it reports 0, which matches no case
    /// in MoveOutEnd, so the panel is only hidden. The param argument is not read.
    /// </summary>
    public void MoveOut(string param)
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        ConfirmButtonClick(0);
    }


    /// <summary>
    /// Only records the choice and starts the exit animation; nothing is executed until MoveOutEnd
    /// runs.
    /// </summary>
    public void ConfirmButtonClick(int whichBtn)
    {        
        iBtnIndex = whichBtn;
        BeginAnmiOut();
    }

    /// <summary>
    /// Acts on iBtnIndex: the no codes and the yes codes for types 2 to 9 fall through with no
    /// action, while skip level, quit, notification on and off, and theme purchase run their
    /// actions.
    /// </summary>
    public void MoveOutEnd()
    {
        switch (iBtnIndex)
        {
            case GT_NO_BTN:
            case GH_NO_BTN:
            case EG_NO_BTN:
            case UH_NO_BTN:
            case GS_NO_BTN:
            case FF_NO_BTN:
            case BH_NO_BTN:
            case RG_NO_BTN:
            case SL_NO_BTN:
            case QT_NO_BTN:
            case RN_NO_BTN:
            case CN_NO_BTN:
            case BLT_NO_BTN:
            {
                break;
            }
            case GT_YES_BTN:
            {
                break;
            }
            case GH_YES_BTN:
            {
                break;
            }
            case EG_YES_BTN:
            {
                break;
            }
            case UH_YES_BTN:
            {
                break;
            }
            case GS_YES_BTN:
            {
                break;
            }
            case FF_YES_BTN:
            {
                break;
            }
            case BH_YES_BTN:
            {
                break;
            }
            case RG_YES_BTN:
            {
                break;
            }
            case SL_YES_BTN:
            {
                GamePanelController.Instance.SkipLevel();
                break;
            }
            case QT_YES_BTN:
            {
                // Application.Quit has no effect when running inside the Unity Editor.
                Application.Quit();
                break;
            }
            case RN_YES_BTN:
            {
                // Turning notifications on only proceeds when the stored UseNoti preference is 0,
                // which is also the value when it is unset; if it is already 1 the panel just
                // closes.
                int iUseNoti = PlayerPrefs.GetInt("UseNoti", 0);
                if (iUseNoti == 0)
                {
                    // All pending notifications are cleared before the service is initialized and
                    // the daily gift, daily call, time-limited gift and daily reward notifications
                    // are scheduled again.
                    TSNotification.Instance.CancelAll();
                    TSNotification.Instance.InitNoti();
                    TSNotification.Instance.CreateLocalNotificationById(TSNotification.DAILY_GIFT);
                    TSNotification.Instance.CreateLocalNotificationById(TSNotification.DAILY_CALL);
                    TSNotification.Instance.CreateLocalNotificationById(TSNotification.TIMELIMIT_GIFT);
                    TSNotification.Instance.CreateLocalNotificationById(TSNotification.DAILY_REWARD);
                    // The preference and GameManager.bUseNoti are both set to 1, so the saved flag
                    // and the in-memory flag agree.
                    PlayerPrefs.SetInt("UseNoti", 1);
                    GameManager.Instance.bUseNoti = 1;

                    // The settings panel's button is refreshed only while that panel is active in
                    // the hierarchy.
                    if (TSUIController.Instance.settingPanel.activeInHierarchy)
                    {
                        SettingPanelController.Instance.updateButtonType();
                    }

                    TSAppEventTrackerController.Instance.InitFirebaseMessaging();
                }
                break;
            }
            case CN_YES_BTN:
            {
                // Turning notifications off writes 0 to both flags, refreshes the settings button
                // without checking whether that panel is shown, and then cancels every pending
                // notification.
                PlayerPrefs.SetInt("UseNoti", 0);
                GameManager.Instance.bUseNoti = 0;
                SettingPanelController.Instance.updateButtonType();
                TSNotification.Instance.CancelAll();
                break;
            }
            case BLT_YES_BTN:
            {
                ToolPanelController.Instance.BuyThemeSuccess();
                break;
            }
            default:
                break;
        }

        // Runs for every index, including 0 and unknown values, so each call to MoveOutEnd closes
        // the dialog.
        TSUIController.Instance.HideConfirm();
    }
    /// <summary>
    /// As an iterator this only runs when passed to StartCoroutine; it waits for twice the
    /// Transitioner's block animation time and then ends.
    /// </summary>
    IEnumerator StartEGYesBtnOver()
    {
        yield return new WaitForSeconds(Transitioner.Instance._transitionBlockAnimationTime * 2);
    }
}
