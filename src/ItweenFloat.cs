/*
 * After fDelay, moves this object with iTween to a local target worked out from its saved start
 * position or from obj_Point. With bIsRepeat it ping-pongs between its position when the tween
 * began and that target.
 */
using System.Collections;
using UnityEngine;

public class ItweenFloat : MonoBehaviour {
    [Header("0-上 1-右 2-下 3-左 4-到某个点")]
    public int iWhichDir;
    public bool bIsRepeat;
    public float fDis;
    public float fDelay;
    public float fDuringTime;
    public float fWaitTime;
    [Header("0-easeInOutExpo 1-liner")]
    public int iAniType;
    public GameObject obj_Point;
    private Vector3 oldVec;
    // Use this for initialization
    void Start() {
        // Direction offsets are taken from this saved start, and z is set to 0 for the directional
        // targets.
        oldVec = this.transform.localPosition;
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
        // An iAniType other than 0 or 1 adds no easeType, which leaves iTween's default curve.
        if (iAniType == 0) {
            ht.Add("easeType", iTween.EaseType.easeInOutExpo);
        } else if (iAniType == 1) {
            ht.Add("easeType", iTween.EaseType.linear);
        }
        ht.Add("islocal", true);
        switch (iWhichDir) {
            case 0:
                // fDis 50 from start (10, 20) gives (10, 70); cases 1 to 3 shift right, down and
                // left in the same way.
                ht.Add("position", new Vector3(oldVec.x, oldVec.y + fDis, 0));
                break;
            case 1:
                ht.Add("position", new Vector3(oldVec.x + fDis, oldVec.y, 0));
                break;
            case 2:
                ht.Add("position", new Vector3(oldVec.x, oldVec.y - fDis, 0));
                break;
            case 3:
                ht.Add("position", new Vector3(oldVec.x - fDis, oldVec.y, 0));
                break;
            case 4:
                // Case 4 needs obj_Point set, and it uses that object's local position as-is in
                // this object's parent space.
                ht.Add("position", obj_Point.transform.localPosition);
                break;
            default:
                // Any other value falls back to moving up.
                ht.Add("position", new Vector3(oldVec.x, oldVec.y + fDis, 0));
                break;
        }
        // iTween waits fWaitTime more on top of fDelay before the first move.
        ht.Add("delay", fWaitTime);
        if (bIsRepeat) {
            ht.Add("loopType", "pingPong");
        }

        iTween.MoveTo(this.gameObject, ht);
    }
}
