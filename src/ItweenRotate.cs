/*
 * Rotates this object with iTween around local z to a fixed angle, after fDelay plus fWaitTime. It
 * uses easeInOutExpo easing, or linear easing when bIsLiner is set, and with bIsRepeat it
 * ping-pongs between the starting and target angles.
 */
using System.Collections;
using UnityEngine;

public class ItweenRotate : MonoBehaviour {
    public int iWhichDir;
    public bool bIsLiner;
    public bool bIsRepeat;
    public float fTargetRotate;
    public float fDelay;
    public float fDuringTime;
    public float fWaitTime;
    private Quaternion oldRotation;
    // Use this for initialization
    void Start() {
        oldRotation = this.transform.localRotation;
        StartAction();
    }

    // Update is called once per frame
    void Update() {

    }

    //开始执行动画
    void StartAction() {
        Invoke("StartToPlayAnimation", fDelay);
    }

    //开始播放动画
    void StartToPlayAnimation() {
        Hashtable ht = new Hashtable();
        ht.Add("time", fDuringTime);
        if (!bIsLiner) {
            ht.Add("easeType", iTween.EaseType.easeInOutExpo);
        } else {
            ht.Add("easeType", iTween.EaseType.linear);
        }
        ht.Add("islocal", true);
        // iWhichDir 1 negates the angle, so fTargetRotate 30 targets -30 degrees, while every
        // other value targets +30. The x and y rotations are always set to 0.
        switch (iWhichDir) {
            case 0:
                ht.Add("rotation", new Vector3(0, 0, fTargetRotate));
                break;
            case 1:
                ht.Add("rotation", new Vector3(0, 0, -fTargetRotate));
                break;
            default:
                ht.Add("rotation", new Vector3(0, 0, fTargetRotate));
                break;
        }
        ht.Add("delay", fWaitTime);
        if (bIsRepeat) {
            ht.Add("loopType", "pingPong");
        }

        iTween.RotateTo(this.gameObject, ht);
    }
}
