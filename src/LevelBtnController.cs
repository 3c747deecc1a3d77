/*
 * Drives one level button on the level-select page: it shows exactly one of several child panels
 * for the level's state, animates a saw marker in and out, and starts the level when clicked.
 * PANEL_CURR is a static index shared by every button; it picks which panel spins and which one
 * lets the saw show. A click locks the button, stops the spin, hides the number and hands the
 * zero-based level index to LevelPanelController.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelBtnController : MonoBehaviour
{

    #region 变量

    public Text txt_Level;

    public SawToothSharpController stsc;
    public GameObject saw;

    //面板状态，关卡不可玩、关卡通关0星（未通关）、关卡通关1星、通关2星  
    public static int PANEL_CANNOT = 1;
    public static int PANEL_PASS0 = 2;
    public static int PANEL_PASS1 = 3;
    public static int PANEL_PASS2 = 4;

    public static int PANEL_SKIP = 5;

    public GameObject[] obj_Panels;

    /// <summary>
    /// Static, so one value applies to every button; left unassigned it is 0, the first panel.
    /// </summary>
    public static int PANEL_CURR;
    #endregion

    #region 方法

    #region 面板处理
    //展示PANEL_CURR
    public void ShowPanelWithIndex(int iIndex)
    {
        // Every panel other than iIndex is deactivated, so an iIndex outside the array hides them
        // all.
        for (int i = 0; i < obj_Panels.Length; i++)
        {
            if (i == iIndex)
            {
                obj_Panels[i].SetActive(true);
                if (iIndex == PANEL_CURR)
                {
                    // The current-level panel restarts from zero rotation with its RotatingOffset
                    // running; LevelBtnClick turns that flag off again.
                    obj_Panels[i].transform.localRotation = Quaternion.Euler(Vector3.zero);
                    obj_Panels[i].GetComponent<RotatingOffset>().bCanUpdate = true;
                    
                }
            }
            else
            {
                obj_Panels[i].SetActive(false);
            }
        }
    }
    #endregion
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        GetComponent<Button>().interactable = true;

    }

    public void LevelBtnClick()
    {
        // Stays non-interactable until OnEnable runs again, which blocks a second click.
        GetComponent<Button>().interactable = false;
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.FIRE_BALL);
        obj_Panels[PANEL_CURR].GetComponent<RotatingOffset>().bCanUpdate = false;
        txt_Level.transform.localScale = Vector3.zero;

        GameManager.Instance.ClearMoveBlockPos();
        LevelPanelController.Instance.DisableClickEvent();
        // The label holds the one-based level number, so a text of "12" opens level index 11;
        // non-numeric text makes int.Parse throw.
        LevelPanelController.Instance.GotoGame(int.Parse(txt_Level.text) - 1);


    }

    #region 状态处理
    //更新关卡状态
    public void UpdateLevelBtnStatus(int iStatus)
    {
        // Status -1 shows PANEL_PASS0, 0 and 1 both show PANEL_PASS1, 2 shows PANEL_PASS2 and
        // PANEL_SKIP shows itself; any other value leaves the panels as they are.
        if (iStatus == -1)
        {
            ShowPanelWithIndex(PANEL_PASS0);
        }
        else if (iStatus == 0)
        {
            ShowPanelWithIndex(PANEL_PASS1);
        }
        else if (iStatus == 1)
        {
            ShowPanelWithIndex(PANEL_PASS1);
        }
        else if (iStatus == 2)
        {
            ShowPanelWithIndex(PANEL_PASS2);
        }
        else if (iStatus == PANEL_SKIP)
        {
            ShowPanelWithIndex(PANEL_SKIP);

        }
    }
    #endregion
    //显示 【触发】关卡，播放动画
    public void ShowSaw()
    {
        // The saw scales up over 0.2 seconds only while the current-level panel is active; HideSaw
        // mirrors this down to zero.
        if (obj_Panels[PANEL_CURR].activeInHierarchy)
        {
            Hashtable sawScaleArgs = new Hashtable();
            sawScaleArgs.Add("time", 0.2f);
            sawScaleArgs.Add("easeType", iTween.EaseType.linear);
            sawScaleArgs.Add("islocal", true);
            sawScaleArgs.Add("scale", Vector3.one);
            
            iTween.ScaleTo(saw, sawScaleArgs);
        }
        else if (!obj_Panels[PANEL_PASS0].activeInHierarchy && !obj_Panels[PANEL_PASS1].activeInHierarchy &&
                 obj_Panels[PANEL_PASS2].activeInHierarchy)
        {
        }
    }

    //隐藏 【触发】关卡，播放动画
    public void HideSaw()
    {
        if (obj_Panels[PANEL_CURR].activeInHierarchy)
        {
            Hashtable sawScaleArgs = new Hashtable();
            sawScaleArgs.Add("time", 0.2f);
            sawScaleArgs.Add("easeType", iTween.EaseType.linear);
            sawScaleArgs.Add("islocal", true);
            sawScaleArgs.Add("scale", Vector3.zero);
            iTween.ScaleTo(saw, sawScaleArgs);
        }
        else if (!obj_Panels[PANEL_PASS0].activeInHierarchy && !obj_Panels[PANEL_PASS1].activeInHierarchy &&
                 obj_Panels[PANEL_PASS2].activeInHierarchy)
        {
        }
    }
    //设置关卡的文字
    public void SetLevelText(string strLevel)
    {
        txt_Level.text = strLevel;
    }
    #endregion
}
