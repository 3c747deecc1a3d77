/*
 * Builds a scrolling list of MusicCell entries and handles buying or trying tracks. Each enable
 * animates the backgrounds in and creates one cell for each entry in GameManager.list_music. It
 * also blocks closeClick for one second through isClose. Each disable animates out and destroys
 * all cells. Buying and trying both end in unlockMusic, which makes the chosen track current,
 * marks it unlocked in memory, closes the dialog and refreshes every cell. Only a purchase also
 * writes the PlayerPrefs flag, and that flag is what separates an owned cell from a trial one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MusicPanelController : MonoBehaviour
{
    public static MusicPanelController s_instance;

    /// <summary>
    /// 黑色背景
    /// </summary>
    public GUIAnim m_BlackBg;
    /// <summary>
    /// 黑色背景
    /// </summary>
    public GUIAnim m_Bg;
    public GameObject buyMusic;

    /// <summary>
    /// 1：music 2：backgroud
    /// </summary>
    public int m_type;
    /// <summary>
    /// Track index set by buyMusicView and read by the buy, try and unlock handlers.
    /// </summary>
    public int m_choose;

    public GameObject itemObject;
    public GameObject Content;
    private UnityEngine.Vector3 itemLocalPos;
    private UnityEngine.Vector2 contentSize;
    private float itemHeight;

    /// <summary>
    /// Set to false on enable and to true one second later; closeClick does nothing while it is
    /// false.
    /// </summary>
    private bool isClose = true;

    private List<GameObject> messages = new List<GameObject>();

    /// <summary>
    /// init singleton class
    /// </summary>
    public static MusicPanelController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<MusicPanelController>();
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

    }

    void OnEnable()
    {
        TSUIController.Instance.UpdateThemeDisplay();
        if (m_BlackBg)
        {
            m_BlackBg.MoveIn(GUIAnimSystem.eGUIMove.Self);
            m_Bg.MoveIn(GUIAnimSystem.eGUIMove.Self);
        }
        isClose = false;
        StartCoroutine(closeSetting());
        showMusicList();
    }

    void OnDisable()
    {
        if (m_BlackBg)
        {
            m_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
            m_Bg.MoveOut(GUIAnimSystem.eGUIMove.Self);
        }
        clearData();
    }

    public void clearData()
    {
        messages.Clear();
        contentSize = new Vector2(0, 450);
        for (int i = 0; i < Content.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed while this
            // index loop runs.
            Destroy(Content.transform.GetChild(i).gameObject);
        }
    }

    IEnumerator closeSetting()
    {
        yield return new WaitForSeconds(1.0f);
        isClose = true;
    }

    public void showMusicList()
    {
        int count = 0;
        contentSize = Content.GetComponent<RectTransform>().sizeDelta;
        itemHeight = 100;
        itemLocalPos = itemObject.transform.localPosition;
        //显示所有音乐列表
        for (int i = 0; i < GameManager.list_music.Count; i++)
        {
            // Modes 1 and 2 add the same cells; any other mode leaves the list empty.
            if (m_type == 1)
            {
                AddItem(i, false);
            }
            else if (m_type == 2)
            {
                AddItem(i, false);
            }
        }
    }

    /// <summary>
    /// 添加item
    /// </summary>
    /// <param name="index">Index.</param>
    public void AddItem(int index, bool isMore)
    {
        GameObject item = GameObject.Instantiate(itemObject);

        // These fields are set right after instantiation, before the cell's Start reads them to
        // fill its texts.
        item.GetComponent<MusicCell>().cellType = index;
        item.GetComponent<MusicCell>().isMore = isMore;

        //setParent后child的锚点不会改变
        
        item.GetComponent<Transform>().SetParent(Content.GetComponent<Transform>(), false);
        
        messages.Add(item);

        // Each row takes 100 plus 20 of spacing. With a starting height of 450, three rows (360)
        // leave the height unchanged, and a fourth row grows it to 480.
        if (contentSize.y <= messages.Count * (itemHeight + 20f))//20为spacing
        {
            Content.GetComponent<RectTransform>().sizeDelta = new Vector2(contentSize.x, messages.Count * (itemHeight + 20f));
        }
    }

    public void updateCell()
    {
        for (int i = 0; i < Content.transform.childCount; i++)
        {
            Content.transform.GetChild(i).gameObject.GetComponent<MusicCell>().currentMusic();
        }
    }

    public void closeClick()
    {
        if (isClose)
        {
            this.gameObject.SetActive(false);
            if (m_type == 3)
            {
                // Mode 3 comes from the "more" cell and falls back to mode 1 once the panel
                // closes.
                m_type = 1;
            }
        }
    }

    public void buyMusicView(int type)
    {
        m_choose = type;
        //打开弹框
        buyMusic.SetActive(true);
    }

    public void buyMusicClick()
    {
        if (GameManager.Instance.GoldCount >= GameDataController.Instance.MusicCostList[m_choose])
        {
            PlayerPrefs.SetInt("MusicType", m_choose);
            PlayerPrefs.SetInt("musicList" + m_choose.ToString(),1);
            unlockMusic();
        }
        GameManager.Instance.SubGoldCount(GameDataController.Instance.MusicCostList[m_choose]);
    }

    public void tryOutMusicClick()
    {
        // Unlocks without writing the PlayerPrefs flag, so the cell then shows the trial marker.
        unlockMusic();
    }

    public void unlockMusic()
    {
        GameManager.MUSIC_TYPE = m_choose;
        GameManager.list_music[m_choose] = 1;
        closeBuyMusic();
        updateCell();
        TSUIController.Instance.UpdateMusic();
    }

    public void closeBuyMusic()
    {
        buyMusic.SetActive(false);
    }
}
