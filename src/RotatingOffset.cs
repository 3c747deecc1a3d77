/*
 * Every timeOffset seconds, scaled by GameManager.Instance.TSActionWaitRate, starts a linear
 * iTween rotation that turns this object by minus rotateOffset degrees around local z over speed
 * seconds.
 */
using UnityEngine;

public class RotatingOffset : MonoBehaviour {
    private float totalTime;
    [Header("是否执行")]
    public bool bCanUpdate;
    [Header("等待间隔")]
    public float timeOffset;
    [Header("旋转间距")]
    public float rotateOffset;
    [Header("动画时间")]
    public float speed;

    private float oldTimeOffset;
    private Vector3 newRotation;
    void Start() {
        totalTime = 0;
        // Start forces bCanUpdate to true, overriding the Inspector value.
        bCanUpdate = true;
        newRotation = transform.localEulerAngles;
        oldTimeOffset = timeOffset;
    }

    // Update is called once per frame
    void Update() {

        // The rate is applied to the saved base every frame, so a base of 2 with rate 0.5 fires a
        // step every second.
        timeOffset = oldTimeOffset * GameManager.Instance.TSActionWaitRate;
        totalTime += Time.deltaTime;
        //更新时间间隔

        if (totalTime >= timeOffset && bCanUpdate) {
            // Reading the current angle means each step adds to wherever the previous tween left
            // off.
            newRotation = transform.localEulerAngles;
            totalTime = 0;
            newRotation.z -= rotateOffset;
            //进行旋转
            iTween.RotateTo(gameObject, iTween.Hash("rotation", newRotation, "time", speed, "easetype", iTween.EaseType.linear));
        }
    }
}
