/*
 * Starts an iTween animation on BlockArea when the scene starts. Depending on moveType, it is a
 * horizontal move, a vertical move, or a rotation about z, each driven by moveDistance. PauseMove
 * and ResumeMove pause and continue that tween.
 */
using System.Collections;
using UnityEngine;

public class AutoMoveBlockController : MonoBehaviour
{
    public GameObject BlockArea;    // 需要移动的物体

    [Header("速度")]
    public float speed; // 速度
    [Header("循环延迟时间")]
    public float DelayTime; // 循环时间

    [Header("是否循环")]
    public bool isPingPong; // 是否循环
    public bool isLoop; // 是否循环

    [Header("移动距离")]
    public float moveDistance;  // 移动距离

    [Header("移动类型1,左右 2,上下 3,旋转")]
    public int moveType = 1;        // 类型

    // Use this for initialization
    void Start()
    {
        // Any moveType other than 1 or 2 falls through to rotation; each move keeps the other
        // local axis at its current value.
        if (moveType == 1)
        {
            moveAction(moveDistance, BlockArea.transform.localPosition.y);
        }
        else if (moveType == 2)
        {
            moveAction(BlockArea.transform.localPosition.x, moveDistance);
        }
        else
        {
            rotateAction();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    // 左右
    public void moveLeftAndRightBlock()
    {

    }

    // 上下
    public void moveUpAndDownBlock()
    {
    }

    // 移动
    public void moveAction(float posX, float posY)
    {
        Hashtable ht = new Hashtable();
        // speed is passed as the tween duration, so a larger value gives a slower move.
        ht.Add("time", speed);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("islocal", true);
        // Moves repeat only when isLoop is set, and then always as pingPong; isPingPong is not
        // read here.
        if (isLoop)
        {
            ht.Add("loopType", "pingPong");
            ht.Add("delay", DelayTime);
        }
        ht.Add("position", new Vector3(posX, posY));

        iTween.MoveTo(BlockArea, ht);
    }

    // 旋转
    public void rotateAction()
    {
        Hashtable ht = new Hashtable();
        ht.Add("time", speed);
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("islocal", true);
        ht.Add("rotation", new Vector3(0, 0, moveDistance));
        // isPingPong wins over isLoop when both are set; with neither set, the rotation runs once.
        if (isPingPong)
        {
            ht.Add("loopType", "pingPong");
            ht.Add("delay", DelayTime);
        }
        else if (isLoop)
        {
            ht.Add("loopType", "loop");
            ht.Add("delay", DelayTime);
        }
        iTween.RotateTo(BlockArea, ht);
    }

    // 停止移动
    public void PauseMove()
    {
        iTween.Pause(BlockArea);
    }

    /**
     * 暂停移动之后 重新开始
     * */
    public void ResumeMove()
    {
        iTween.Resume(BlockArea);
    }

}
