/*
 * Shows the ball-skin shop. Each enable refreshes every cell's owned or locked state from
 * GameManager.list_ball and moves the selection frame onto the cell for the current BALL_TYPE.
 * CellBtnClick selects an owned ball or buys a locked one, saving the choice and the ownership in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class BallPanelController : MonoBehaviour
{
    public int m_type;
    int m_choose;
    public GameObject itemObject;//实例化生成的物体
    public GameObject Content;//Content在那里行走
    public Image img_SelectedSquare;
    public GameObject[] obj_BallCells;

    Vector2 contentSize;
    float itemHeight;
    List<GameObject> messages = new List<GameObject>();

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
        // 更新小球皮肤 更新花纹
        UpdateBallCell();
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// 更新cell状态
    /// </summary>
    void UpdateBallCell()
    {
        // 清空一次小球缩放大小
        img_SelectedSquare.transform.localScale = Vector3.zero;

        // The frame was hidden by zero scale and is shown again only on the cell whose index
        // equals BALL_TYPE, so an out-of-range type leaves it hidden. list_ball is indexed by cell
        // position and must be at least as long as obj_BallCells.
        for (int i = 0; i < obj_BallCells.Length; i++)
        {
            //item处于锁定状态
            if (GameManager.list_ball[i] == 0)
            {
                obj_BallCells[i].GetComponent<BallShareCell>().ChangeCellStatus(ShopPanelController.STATUS_NO_HAVE);
            }
            else
            {
                obj_BallCells[i].GetComponent<BallShareCell>().ChangeCellStatus(ShopPanelController.STATUS_HAVE);
            }

            //计算当前选中的小球信息
            if (i == GameManager.BALL_TYPE)
            {
                // Parenting the frame to the cell and zeroing its local position centres it on
                // that cell.
                img_SelectedSquare.transform.parent = obj_BallCells[i].transform;
                img_SelectedSquare.transform.localPosition = Vector3.zero;
                img_SelectedSquare.transform.localScale = Vector3.one;
            }
        }
    }

    // 购买 制作小球
    public void CellBtnClick(int iBtnIndex)
    {
        // The price comes from the cell, where ChangeCellStatus fills it from the data table for
        // locked balls.
        int price = obj_BallCells[iBtnIndex].GetComponent<BallShareCell>().ballPrice;

        // 直接显示
        if (GameManager.list_ball[iBtnIndex] == 1)
        {
            GameManager.BALL_TYPE = iBtnIndex;
            PlayerPrefs.SetInt("BallType", GameManager.BALL_TYPE);
            // 更新小球UI
            UpdateBallCell();
            TSUIController.Instance.UpdateBall();
        }
        else
        {
            // 购买
            if (GameManager.Instance.GoldCount >= price)
            {
                GameManager.BALL_TYPE = iBtnIndex;
                PlayerPrefs.SetInt("BallType", GameManager.BALL_TYPE);
                // Ownership is saved per index under a key such as list_ball3 for index 3.
                PlayerPrefs.SetInt("list_ball" + iBtnIndex.ToString(), 1);
                GameManager.list_ball[iBtnIndex] = 1;
                TSUIController.Instance.UpdateBall();
                UpdateBallCell();     // 更新小球UI
            }
            // 购买减少
            GameManager.Instance.SubGoldCount(price);
        }
    }
}
