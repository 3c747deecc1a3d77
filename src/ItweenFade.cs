/*
 * Fades this object's alpha with iTween after fDelay. When bIsRepeat is set, it keeps fading back
 * to the starting alpha and forward again, with fWaitTime pauses, by chaining Invoke calls and
 * iTween oncomplete callbacks. Separately, Update watches the alpha of obj_TargetObj's Image and
 * turns its 2D collider off while alpha is at or below 0.2, and back on above that.
 */
using System.Collections;
using UnityEngine;

public class ItweenFade : MonoBehaviour {
    /// <summary>
    /// iWhichDir only selects the easing curve; the end alpha always comes from fTargetAlpha.
    /// </summary>
    [Header("0-增加透明度 1-减少透明度 2-线性目标透明度")]
    public int iWhichDir;
    public bool bIsRepeat;
    public float fTargetAlpha;
    public float fDelay;
    public float fDuringTime;
    public float fWaitTime;
    public GameObject obj_TargetObj;
    private float oldAlpha;
    private float currAlpha;
    // Use this for initialization
    void Start() {
        // The return alpha is read once from obj_TargetObj's Image, not from this object, before
        // the first fade begins.
        oldAlpha = this.obj_TargetObj.GetComponent<UnityEngine.UI.Image>().color.a;
        StartAction();
    }

    // Update is called once per frame
    void Update() {
        currAlpha = this.obj_TargetObj.GetComponent<UnityEngine.UI.Image>().color.a;
        // This is checked every frame, so the collider follows the fade. Collider types are tried
        // in the order box, polygon, circle, and only the first one found is toggled.
        if (currAlpha <= 0.2f) {
            if (obj_TargetObj.GetComponent<BoxCollider2D>()) {
                obj_TargetObj.GetComponent<BoxCollider2D>().enabled = false;
            } else if (obj_TargetObj.GetComponent<PolygonCollider2D>()) {
                obj_TargetObj.GetComponent<PolygonCollider2D>().enabled = false;
            } else if (obj_TargetObj.GetComponent<CircleCollider2D>()) {
                obj_TargetObj.GetComponent<CircleCollider2D>().enabled = false;
            }
        } else {
            if (obj_TargetObj.GetComponent<BoxCollider2D>()) {
                obj_TargetObj.GetComponent<BoxCollider2D>().enabled = true;
            } else if (obj_TargetObj.GetComponent<PolygonCollider2D>()) {
                obj_TargetObj.GetComponent<PolygonCollider2D>().enabled = true;
            } else if (obj_TargetObj.GetComponent<CircleCollider2D>()) {
                obj_TargetObj.GetComponent<CircleCollider2D>().enabled = true;
            }
        }
    }

    //开始执行动画
    void StartAction() {
        // Invoke finds methods by name, so renaming any method in the chain breaks the chain.
        Invoke("StartToPlayAnimation", fDelay);
    }

    void StartActionWithDelay() {
        Invoke("StartToPlayAnimation", fWaitTime);
    }

    //开始播放动画
    void StartToPlayAnimation() {
        Hashtable ht = new Hashtable();
        switch (iWhichDir) {
            case 0:
                ht.Add("easeType", iTween.EaseType.easeOutExpo);
                break;
            case 1:
                ht.Add("easeType", iTween.EaseType.easeInExpo);
                break;
            case 2:
                ht.Add("easeType", iTween.EaseType.linear);
                break;
            default:
                // Any other iWhichDir sets no easing and instead names an onstart callback.
                ht.Add("onstart", "ChangeAlphaStart");
                break;
        }
        if (bIsRepeat) {
            // Without bIsRepeat nothing is chained, so the fade plays once and stays at
            // fTargetAlpha.
            ht.Add("oncomplete", "PlayAnimationEnd");
        }
        ht.Add("time", fDuringTime);
        // This sends the callbacks back to this object, so PlayAnimationEnd and
        // StartActionWithDelay are looked up here.
        ht.Add("oncompletetarget", this.gameObject);
        ht.Add("alpha", fTargetAlpha);
        iTween.FadeTo(this.gameObject, ht);
    }

    //动画播放完毕
    void PlayAnimationEnd() {
        // When repeating, the loop is: fade, wait fWaitTime, fade back, wait fWaitTime, then fade
        // again. With fDuringTime 1 and fWaitTime 2 one loop takes six seconds.
        Invoke("AnimationReverse", fWaitTime);
    }

    //动画反向播放
    void AnimationReverse() {
        Hashtable ht = new Hashtable();
        ht.Add("time", fDuringTime);
        // Easing is mirrored on the way back, so the return reverses the forward curve.
        switch (iWhichDir) {
            case 0:
                ht.Add("easeType", iTween.EaseType.easeInExpo);
                break;
            case 1:
                ht.Add("easeType", iTween.EaseType.easeOutExpo);
                break;
            case 2:
                ht.Add("easeType", iTween.EaseType.linear);
                break;
            default:
                break;
        }
        ht.Add("alpha", oldAlpha);
        ht.Add("oncompletetarget", this.gameObject);
        ht.Add("oncomplete", "StartActionWithDelay");
        iTween.FadeTo(this.gameObject, ht);
    }
}
