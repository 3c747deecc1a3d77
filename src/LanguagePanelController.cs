/*
 * Runs the language picker: when enabled it slides in its backdrop and button group and parks a
 * highlight frame on the button of the active language. Picking a language moves the frame, stores
 * the index in GameManager and PlayerPrefs, switches the localization service to the matching
 * name, then slides the panel out and refreshes notifications and the settings panel's rate
 * button. closeClick only animates the panel out; ClosePanel is what deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguagePanelController : MonoBehaviour
{


    #region 变量
    public GUIAnim m_BlackBg;
    public GUIAnim m_LanguageGroup;
    public Button[] LanguageBtn;
    /// <summary>
    /// Indexed by the same language type as LanguageBtn, so both arrays must list languages in the
    /// same order; a type past either array's end throws in chooseLanguage.
    /// </summary>
    public string[] languages;
    public static int m_type;
    public Image img_Frame;
    private bool isClose = true;
    #endregion


    #region 方法
    void Start()
    {

    }

    void Update()
    {

    }

    public static LanguagePanelController s_instance;
    public static LanguagePanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<LanguagePanelController>();
            }
            return s_instance;
        }
    }

    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();
        m_BlackBg.MoveIn(GUIAnimSystem.eGUIMove.Self);
        m_LanguageGroup.MoveIn(GUIAnimSystem.eGUIMove.Self);
        currentLanguage(GameManager.LANGUAGE_TYPE);
    }

    void OnDisable()
    {

    }


    private IEnumerator closeSetting()
    {
        yield return new WaitForSeconds(1.0f);
        isClose = true;
    }
    public void closeClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_REVERSE);
        m_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
        m_LanguageGroup.MoveOut(GUIAnimSystem.eGUIMove.Self);
    }


    public void chooseLanguage(int type)
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_PAPER);
        currentLanguage(type);
        GameManager.LANGUAGE_TYPE = type;
        PlayerPrefs.SetInt("CurrentLanguageType", GameManager.LANGUAGE_TYPE);
        MonoSingleton<LocalizationService>.Instance.Localization = languages[type];


        closeClick();
        TSNotification.Instance.ResetAllNoti();
        TSUIController.Instance.settingPanel.SendMessage("updateRateBtn");
    }

    private void currentLanguage(int type)
    {
        // Reparenting and then zeroing the local position centres the frame on the chosen button.
        img_Frame.transform.parent = LanguageBtn[type].transform;
        img_Frame.transform.localPosition = Vector3.zero;
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }



    #endregion



}
