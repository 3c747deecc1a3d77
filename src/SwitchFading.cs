/*
 * Provides two public methods that fade this object with iTween, using easeInOutExpo over
 * showAniTime seconds after aniDelayTime, either up to fAlphaMax or down to fAlphaMin; nothing in
 * this class calls them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SwitchFading : MonoBehaviour {
    /// <summary>
    /// This defaults to 0, so ChangeAlphaMin fades fully out unless it is set.
    /// </summary>
    public float fAlphaMin;//透明度最小值
    public float fAlphaMax = 1;//透明度最大值
    public float showAniTime;//显示动画时间
    public float aniDelayTime;//延时时间
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// 变化透明度到最大值
    /// </summary>
    public void ChangeAlphaMax() {
        // A new table is built on each call, so every fade uses the current field values.
        Hashtable hashTable = new Hashtable();
        hashTable.Add("time", showAniTime);
        hashTable.Add("easeType", iTween.EaseType.easeInOutExpo);
        hashTable.Add("alpha", fAlphaMax);
        hashTable.Add("delay", aniDelayTime);
        iTween.FadeTo(this.gameObject, hashTable);
    }
    /// <summary>
    /// 变化透明度到最小值
    /// </summary>
    public void ChangeAlphaMin() {
        Hashtable hashTable = new Hashtable();
        hashTable.Add("time", showAniTime);
        hashTable.Add("easeType", iTween.EaseType.easeInOutExpo);
        hashTable.Add("alpha", fAlphaMin);
        hashTable.Add("delay", aniDelayTime);
        iTween.FadeTo(this.gameObject, hashTable);
    }
}
