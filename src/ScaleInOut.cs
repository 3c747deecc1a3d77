/*
 * Pulses this object's scale by fixed steps each frame. It shrinks from its start size until x
 * falls below minscale, pauses for waitTime, then grows until x exceeds maxscale and shrinks
 * again. runTimes limits how many pauses lead to another pulse, and -1 means forever. OnEnable
 * resets the pause count.
 */
using UnityEngine;

public class ScaleInOut : MonoBehaviour {
    [Header("最小之后等待时间")]
    public float waitTime;
    [Header("最小目标比例")]
    public float minscale = 0.8f;
    [Header("最大目标比例")]
    public float maxscale = 1;
    [Header("步进距离")]
    public float scaleOffset = 0.01f;
    [Header("速度")]
    public int speed = 40;
    [Header("是否缩放Y轴")]
    public bool enableScaleY = true;
    [Header("是否启动脚本")]
    public bool enableScript = true;
    [Header("次数")]
    public int runTimes = 2;

    private bool isTurn = false;

    private Vector3 oldlocalScale;
    private Vector3 newlocalScale;
    private int revTime;
    // Use this for initialization
    void Start() {
        oldlocalScale = this.transform.localScale;
        newlocalScale = oldlocalScale;
    }

    void OnEnable() {
        revTime = 0;
        Debug.Log("xzzz  OnEnable  ");
    }

    // Update is called once per frame
    void Update() {
        if (enableScript) {
            if (isTurn == true) {
                // Steps are per frame, so with scaleOffset 0.01, going from 1 to below 0.8 takes
                // about 21 frames at any frame rate.
                newlocalScale.x += scaleOffset;
                if (enableScaleY) {
                    newlocalScale.y += scaleOffset;
                } else {
                    // With enableScaleY off, y still changes by a tenth of the x step.
                    newlocalScale.y += scaleOffset / 10;
                }
                transform.localScale = newlocalScale;
                if (newlocalScale.x > maxscale) {
                    isTurn = false;
                }
            } else {
                newlocalScale.x -= scaleOffset;
                if (enableScaleY) {
                    newlocalScale.y -= scaleOffset;
                } else {
                    newlocalScale.y -= scaleOffset / 10;
                }
                transform.localScale = newlocalScale;
                if (newlocalScale.x < minscale) {
                    isTurn = true;
                    // Only the low point pauses the loop; EnableThisScript resumes it after
                    // waitTime.
                    enableScript = false;
                    Invoke("EnableThisScript", waitTime);
                }
            }
        }
    }

    void EnableThisScript() {
        revTime++;
        if (runTimes == -1) {
            enableScript = true;
            return;
        }
        // revTime counts pauses: with runTimes 2, pauses 1 and 2 resume the pulse and pause 3
        // leaves it stopped.
        if (revTime <= runTimes) {//数字译表示闪烁几下
            enableScript = true;
        } else {
            enableScript = false;
        }

    }
}
