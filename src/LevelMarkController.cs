/*
 * Marks which page of the level list is selected with a row of dots and two arrows: ShowMarkPoint
 * gives the chosen dot one sprite and every other dot another, both loaded from Resources, and
 * hides an arrow at either end of the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMarkController : MonoBehaviour
{

    #region 变量
    public GameObject[] objs_Mark;



    public int iCurrGroup;


    public Image img_LeftArrow;
    public Image img_RightArrow;



    public static LevelMarkController s_instance;
    public static LevelMarkController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<LevelMarkController>();
            }
            return s_instance;
        }
    }
    #endregion

    #region 方法
    void Start()
    {

    }

    void Update()
    {

    }

    public void ShowMarkPoint(int iIndex)
    {
        for (int i = 0; i < objs_Mark.Length; i++)
        {
            if (i == iIndex)
            {
                objs_Mark[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("level_point");
            }
            else
            {
                objs_Mark[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("level_select_circle");
            }
        }

        // With three marks, index 0 hides the left arrow and shows the right, index 2 hides the
        // right and shows the left, and index 1 shows both; a single mark hides the left arrow and
        // leaves the right one as it was.
        if (iIndex == 0)
        {
            img_LeftArrow.transform.localScale = Vector3.zero;
            if (objs_Mark.Length > 1)
            {
                img_RightArrow.transform.localScale = Vector3.one;
            }
        }
        else if (iIndex == objs_Mark.Length - 1)
        {
            img_RightArrow.transform.localScale = Vector3.zero;
            img_LeftArrow.transform.localScale = Vector3.one;
        }
        else
        {
            img_LeftArrow.transform.localScale = Vector3.one;
            img_RightArrow.transform.localScale = Vector3.one;
        }

    }




    #endregion

}
