/*
 * Animates a toggle switch with iTween. DoOpenAnimation disables the object's first 2D collider,
 * snaps the inner image's rotation to zero, and shortly after shrinks the close image and fades
 * both inner image and object to 0.3 alpha. DoCloseAnimation fades both back to full alpha,
 * rotates the inner image to 180 degrees and scales the close image back up; it leaves colliders
 * as they are. ChangeAlphaMax and ChangeAlphaMin fade the object to the configured bound after
 * aniDelayTime, and their completion callbacks turn the box collider on or off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SwitchProperty : MonoBehaviour
{

    public float fAlphaMin;
    /// <summary>
    /// Duration of the closing rotation and of both ChangeAlpha fades.
    /// </summary>
    public float showAniTime = 0.2f;
    public float fAlphaMax = 1.0f;

    public string str_SwitchName;

    /// <summary>
    /// Delay used only by ChangeAlphaMax and ChangeAlphaMin.
    /// </summary>
    public float aniDelayTime;

    public Image img_Inner;
    public Image img_Close;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void DoOpenAnimation()
    {
        // Only the first collider type found, checked in the order box, circle, polygon, is
        // disabled.
        if (gameObject.GetComponent<BoxCollider2D>())
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (gameObject.GetComponent<CircleCollider2D>())
        {
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
        }
        else if (gameObject.GetComponent<PolygonCollider2D>())
        {
            gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        }

        Hashtable hash = new Hashtable();
        hash.Add("time", 0.1f);
        hash.Add("rotation", Vector3.zero);
        hash.Add("islocal", true);
        hash.Add("delay", 0);

        iTween.RotateTo(img_Inner.gameObject, hash);
        iTween.ScaleTo(img_Close.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.1f, "delay", 0.1f));
        // These fades start after a 0.1 s delay, the same time the rotation takes to finish.
        iTween.FadeTo(img_Inner.gameObject, iTween.Hash("alpha", 0.3f, "time", 0.1f, "delay", 0.1f));
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.3f, "time", 0.1f, "delay", 0.1f));
    }

    public void DoCloseAnimation()
    {
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 1f, "time", 0.1f));
        iTween.FadeTo(img_Inner.gameObject, iTween.Hash("alpha", 1f, "time", 0.1f));

        Hashtable hash = new Hashtable();
        hash.Add("time", showAniTime);
        hash.Add("easeType", iTween.EaseType.easeInOutExpo);
        hash.Add("rotation", new Vector3(0, 0, 180));
        hash.Add("islocal", true);
        hash.Add("delay", 0);
        iTween.RotateTo(img_Inner.gameObject, hash);
        iTween.ScaleTo(img_Close.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.1f, "delay", 0.1));
    }

    void HideCenterBall()
    {
        // Instantly applies the zero scale that DoOpenAnimation reaches by tweening.
        img_Close.transform.localScale = Vector3.zero;
    }

    public void ChangeAlphaMax()
    {

        Hashtable hash = new Hashtable();
        hash.Add("time", showAniTime);
        hash.Add("easeType", iTween.EaseType.easeInOutExpo);
        // iTween calls the oncomplete method by name on this object, so renaming ChangeAlphaMaxEnd
        // requires changing this string too.
        hash.Add("oncomplete", "ChangeAlphaMaxEnd");
        hash.Add("alpha", fAlphaMax);
        hash.Add("delay", aniDelayTime);

        iTween.FadeTo(gameObject, hash);
    }

    void ChangeAlphaMaxEnd()
    {
        // Unlike DoOpenAnimation, the completion handlers touch only a BoxCollider2D, so the
        // object needs one.
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void ChangeAlphaMin()
    {
        Hashtable hash = new Hashtable();
        hash.Add("time", showAniTime);
        hash.Add("easeType", iTween.EaseType.easeInOutExpo);
        hash.Add("oncomplete", "ChangeAlphaMinEnd");
        hash.Add("alpha", fAlphaMin);
        hash.Add("delay", aniDelayTime);

        iTween.FadeTo(gameObject, hash);
    }
    void ChangeAlphaMinEnd()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }

}
