/*
 * Drives the skin selection panel. When enabled, it marks each skin cell as owned or not owned
 * from the PlayerPrefs key "SkinList" plus the cell index, puts the selection square on the cell
 * matching GameManager.THEME_TYPE, and hides the buy popup. Choosing an owned skin applies it,
 * resets the dark and light theme values to 0, and refreshes the theme and ball through
 * TSUIController. Choosing an unowned skin stores its index in m_choose and opens the popup, where
 * buySkinClick or unlockSkin act on that index. Separately, clearData and showSkinList rebuild a
 * scrolling list of itemObject copies inside Content.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinPanelController : MonoBehaviour {
    /* Buy Skin */
    public GameObject buySkin;
    /// <summary>
    /// Filter used by showSkinList: 1 adds every skin, 2 adds only skins whose list_skin entry is
    /// 1.
    /// </summary>
    public int m_type;
    /// <summary>
    /// Set by buySkinView and read by buySkinClick and unlockSkin, so the popup must be opened
    /// before either runs.
    /// </summary>
    private int m_choose;
    public GameObject itemObject;

    public GameObject Content;
    public GameObject[] obj_SkinCells;

    public Image img_SelectedSquare;

    List<GameObject> messages = new List<GameObject>();
    private Vector2 contentSize;
    float itemHeight;

    public static SkinPanelController s_instance;
    public static SkinPanelController Instance
    {
        get
        {
            // The first access without an assigned instance searches the scene, and the result
            // stays null if no panel exists.
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<SkinPanelController>();
            }
            return s_instance;
        }
    }


    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        UpdateSkinCell();
        // The popup stays active but is hidden by zero scale; buySkinView shows it again by
        // setting the scale to one.
        buySkin.transform.localScale = Vector3.zero;
    }

    void OnDisable()
    {
    }

    void UpdateSkinCell()
    {
        GameObject t_square = img_SelectedSquare.gameObject;

        // The square is hidden first and reappears only if some cell index equals THEME_TYPE.
        t_square.transform.localScale = Vector3.zero;

        for (int i = 0; i < obj_SkinCells.Length; i++)
        {
            {
                // GetInt returns 0 for a key that was never written, so an unrecorded skin counts
                // as not owned.
                if (PlayerPrefs.GetInt("SkinList" + i.ToString()) == 0)
                {
                    obj_SkinCells[i].GetComponent<SkinCell>().ChangeCellStatus(ShopPanelController.STATUS_NO_HAVE);
                }
                else
                {
                    obj_SkinCells[i].GetComponent<SkinCell>().ChangeCellStatus(ShopPanelController.STATUS_HAVE);
                }

                if (i == GameManager.THEME_TYPE)
                {
                    // Reparenting and then zeroing the local position centres the square on the
                    // chosen cell.
                    t_square.transform.parent = obj_SkinCells[i].transform;
                    t_square.transform.localPosition = Vector3.zero;
                    t_square.transform.localScale = Vector3.one;
                }
            }
        }
    }

    public void clearData()
    {
        messages.Clear();
        contentSize = new Vector2(0f, 450f);

        for (int i = 0; i < Content.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed during the
            // loop and every child is visited.
            Destroy(Content.transform.GetChild(i).gameObject);
        }
    }

    public void showSkinList()
    {
        int nCnt = 0;
        // The current size is the baseline, so AddItem can only grow Content, never shrink it.
        contentSize = this.Content.GetComponent<RectTransform>().sizeDelta;
        itemHeight = 150f;

        for (int i = 0; i < GameManager.list_skin.Count; i++)
        {
            if (m_type == 1)
                AddItem(i, false);
            else if (m_type == 2 && GameManager.list_skin[i] == 1)
            {
                AddItem(i, false);
                nCnt++;
            }
        }
    }

    public void AddItem(int index, bool isMore)
    {
        GameObject gObj = Instantiate(itemObject);
        gObj.GetComponent<SkinCell>().cellType = index;
        gObj.GetComponent<SkinCell>().isMore = isMore;
        gObj.GetComponent<Transform>().SetParent(Content.GetComponent<Transform>(), false);
        messages.Add(gObj);

        // Each row takes 170 (150 plus 20 spacing); with a 450 baseline the third item needs 510,
        // which is more than 450, so the height becomes 510.
        if (contentSize.y <= messages.Count * (itemHeight + 20f))
        {
            Content.GetComponent<RectTransform>().sizeDelta = new Vector2(contentSize.x, messages.Count * (itemHeight + 20f));
        }
    }

    IEnumerator StartUpdateThemeDisplay()
    {
        TSUIController.Instance.FadeCamera(1);
        // Waiting twice the transition time lets the fade finish before the theme changes.
        yield return new WaitForSeconds(Transitioner.Instance._transitionBlockAnimationTime * 2);
        TSUIController.Instance.UpdateThemeDisplay();
        TSUIController.Instance.UpdateBall();
    }

    public void ChooseSkinWithIndex(int iCellType)
    {
        // A list_skin value of 1 means the skin is owned.
        if(GameManager.list_skin[iCellType]==1)
        {
            GameManager.THEME_TYPE = iCellType;
            PlayerPrefs.SetInt("ThemeType", iCellType);

            GameManager.THEME_TYPE_DARK = 0;
            PlayerPrefs.SetInt("DarkTheme", GameManager.THEME_TYPE_DARK);

            GameManager.THEME_TYPE_LIGHT = 0;
            PlayerPrefs.SetInt("LightTheme", GameManager.THEME_TYPE_LIGHT);

            TSUIController.Instance.UpdateThemeDisplay();
            TSUIController.Instance.UpdateBall();

            UpdateSkinCell();
        }
        else
            buySkinView(iCellType);
    }

    /* Buy Skin */

    public void buySkinClick()
    {
        string price = "3000";
        // When gold is below 3000 nothing is applied, but the cells still refresh and the popup
        // still closes.
        if (GameManager.Instance.GoldCount >= int.Parse(price))
        {
            GameManager.THEME_TYPE = m_choose;
            PlayerPrefs.SetInt("ThemeType", m_choose);

            GameManager.THEME_TYPE_DARK = 0;
            PlayerPrefs.SetInt("DarkTheme", GameManager.THEME_TYPE_DARK);

            GameManager.THEME_TYPE_LIGHT = 0;
            PlayerPrefs.SetInt("LightTheme", GameManager.THEME_TYPE_LIGHT);

            // Ownership is written to PlayerPrefs for UpdateSkinCell and to list_skin for
            // ChooseSkinWithIndex and showSkinList.
            PlayerPrefs.SetInt("SkinList" + m_choose.ToString(), 1);
            GameManager.list_skin[m_choose] = 1;

            TSUIController.Instance.UpdateThemeDisplay();
            TSUIController.Instance.UpdateBall();

            GameManager.Instance.SubGoldCount(int.Parse(price));
        }
        UpdateSkinCell();
        closeBuySkin();
    }

    public void tryOutSkinClick()
    {
        unlockSkin();
    }

    public void buySkinView(int type)
    {
        m_choose = type;

        buySkin.transform.localScale = Vector3.one;
    }

    public void unlockSkin()
    {
       
        // This sets THEME_TYPE and list_skin in memory only and writes no ThemeType or SkinList
        // key.
        GameManager.THEME_TYPE = m_choose;

        GameManager.THEME_TYPE_DARK = 0;
        PlayerPrefs.SetInt("DarkTheme", GameManager.THEME_TYPE_DARK);
        GameManager.THEME_TYPE_LIGHT = 0;
        PlayerPrefs.SetInt("LightTheme", GameManager.THEME_TYPE_LIGHT);

        GameManager.list_skin[m_choose] = 1;

        closeBuySkin();
        TSUIController.Instance.UpdateThemeDisplay();
        TSUIController.Instance.UpdateBall();


        UpdateSkinCell();
    }

    public void closeBuySkin()
    {
        buySkin.transform.localScale = Vector3.zero;
    }


    public void updateCell()
    {
        for (int i = 0; i < Content.transform.childCount; i++)
        {
            // Every child of Content is expected to carry a SkinCell component.
            Content.transform.GetChild(i).gameObject.GetComponent<SkinCell>().currentSkin();
        }
    }
}
