/*
 * Builds and animates a UI obstacle block made of a central area (m_normalArea) and four child
 * strips (upObject, downObject, leftObject, rightObject) that hold spawned saw-tooth copies. Start
 * and the editor command SetSaw size the area and its collider from blockType and the inspector
 * sizes. On the rectangular path they also store realWidth and realHeight, which addSawTooth,
 * autoMoveSaw, showSaw and hideSaw read afterwards, so those methods expect Start or SetSaw to
 * have run first. The strips sit either outside the block edges (isShowSaw true) or pulled inward,
 * and iTween moves them between those states once (showSaw, hideSaw) or in an endless ping-pong
 * (autoMoveSaw).
 */
using UnityEngine;
using System.Collections;

public class SawToothSharpController : MonoBehaviour
{
    [Header("是否为普通障碍快")]
    public bool isNormalBlock;

    [Header("障碍块类型 0普通障碍 1五角星 2圆形")]
    public int blockType;

    [Header("五角星缩放")]
    public float m_starScaleX;
    public float m_starScaleY;

    [Header("普通障碍块的大小24的倍数")]
    public int m_normalWidth;
    public int m_normalHeight;

    /// <summary>
    /// Padded rectangle size, m_normalWidth + 6 and m_normalHeight + 6, set only by the rectangular
    /// path of Start and SetSaw; it stays 0 when blockType is 1 or 2.
    /// </summary>
    private int realWidth;
    private int realHeight;

    [Header("锯齿障碍快大小")]
    public int m_sawWidth;
    public int m_sawHeight;

    [Header("锯齿是否可以移动和移动时间")]
    public bool canSawMove;
    public float sawMoveTime;
    public float sawDelayTime;

    /// <summary>
    /// Chooses where addSawTooth parks the strips and which targets autoMoveSaw uses; showSaw sets
    /// it to true and hideSaw to false.
    /// </summary>
    public bool isShowSaw;

    /// <summary>
    /// When true on a non-normal rectangular block, Start rebuilds the teeth at runtime; when
    /// false, whatever children the strips already have are kept.
    /// </summary>
    public bool isCreateNewSaw;

    public GameObject BlockShadow;

    public GameObject m_normalArea;

    public GameObject m_sawTooth;

    public GameObject sawToothShadow;

    public GameObject upObject;
    public GameObject downObject;
    public GameObject leftObject;
    public GameObject rightObject;


    [Header("颜色值0-不变色 1-移动 2-渐隐 3-开关控制渐隐 4-开关控制尖刺")]
    public int iColorType;

    // Use this for initialization
    void Start()
    {
        // Same branching as SetSaw, except that old teeth are removed with deferred Destroy and
        // the strip animation may be started.
        if (blockType == 1)
        {
            RectTransform rect = m_normalArea.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(m_normalWidth, m_normalHeight);
            m_normalArea.GetComponent<RectTransform>().localScale = new Vector3(m_starScaleX, m_starScaleY, 1);
        }
        else if (blockType == 2)
        {
            RectTransform rect = m_normalArea.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(m_normalWidth, m_normalHeight);
            if (m_normalArea.GetComponent<CircleCollider2D>())
            {
                // m_normalWidth / 2 is integer division done before conversion to float, so a
                // width of 25 gives a radius of 12, not 12.5.
                m_normalArea.GetComponent<CircleCollider2D>().radius = m_normalWidth / 2;
            }
        }
        else
        {
            // Example: a 48 by 48 block becomes 54 by 54, and the box collider becomes 50 by 50,
            // which is 2 units larger than the requested size and centred on the area.
            realWidth = m_normalWidth + 6;
            realHeight = m_normalHeight + 6;
            m_normalArea.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            m_normalArea.GetComponent<BoxCollider2D>().size = new Vector2(realWidth - 4, realHeight - 4);
            m_normalArea.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);

            RectTransform rect = m_normalArea.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(realWidth, realHeight);
            if (!isNormalBlock)
            {

                // Teeth are built before the move starts, so autoMoveSaw tweens strips that
                // already hold their children and sit where addSawTooth placed them.
                if (isCreateNewSaw)
                {
                    addSawTooth(false);
                }
                if (canSawMove)
                {
                    autoMoveSaw();
                }
            }

        }



    }
    /// <summary>
    /// Starts four looping iTween moves in local space; with pingPong each strip travels from
    /// wherever it stands when the tween begins to its target and back, without end. When isShowSaw
    /// is true the targets are the inward points hideSaw uses (±20); otherwise each target lies 7
    /// units inside its edge, e.g. realHeight 54 gives 54 / 2 - 7 = 20 for upObject.
    /// </summary>
    public void autoMoveSaw()
    {
        Hashtable moveupOption = new Hashtable();
        moveupOption.Add("time", sawMoveTime);
        moveupOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        moveupOption.Add("islocal", true);
        moveupOption.Add("loopType", "pingPong");
        if (isShowSaw)
        {
            moveupOption.Add("position", new Vector3(0, -20, 1));
        }
        else
        {
            moveupOption.Add("position", new Vector3(0, realHeight / 2 - 7, 1));
        }

        moveupOption.Add("delay", sawDelayTime);
        iTween.MoveTo(upObject, moveupOption);

        Hashtable movedownOption = new Hashtable();
        movedownOption.Add("time", sawMoveTime);
        movedownOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        movedownOption.Add("islocal", true);
        movedownOption.Add("loopType", "pingPong");
        if (isShowSaw)
        {
            movedownOption.Add("position", new Vector3(0, 20, 1));
        }
        else
        {
            movedownOption.Add("position", new Vector3(0, -realHeight / 2 + 7, 1));
        }

        movedownOption.Add("delay", sawDelayTime);
        iTween.MoveTo(downObject, movedownOption);

        Hashtable moveleftOption = new Hashtable();
        moveleftOption.Add("time", sawMoveTime);
        moveleftOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        moveleftOption.Add("islocal", true);
        moveleftOption.Add("loopType", "pingPong");
        if (isShowSaw)
        {
            moveleftOption.Add("position", new Vector3(20, 0, 1));
        }
        else
        {
            moveleftOption.Add("position", new Vector3(-realWidth / 2 + 7, 0, 1));
        }

        moveleftOption.Add("delay", sawDelayTime);
        iTween.MoveTo(leftObject, moveleftOption);

        Hashtable moverightOption = new Hashtable();
        moverightOption.Add("time", sawMoveTime);
        moverightOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        moverightOption.Add("islocal", true);
        moverightOption.Add("loopType", "pingPong");
        if (isShowSaw)
        {
            moverightOption.Add("position", new Vector3(-20, 0, 1));
        }
        else
        {
            moverightOption.Add("position", new Vector3(realWidth / 2 - 7, 0, 1));
        }

        moverightOption.Add("delay", sawDelayTime);
        iTween.MoveTo(rightObject, moverightOption);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Editor context-menu command that re-applies the sizes and rebuilds the teeth with
    /// DestroyImmediate, so the changes take effect at once in the editor.
    /// </summary>
    [ContextMenu("SetSaw")]
    public void SetSaw()
    {
        if (blockType == 1)
        {
            RectTransform rect = m_normalArea.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(m_normalWidth, m_normalHeight);
            m_normalArea.GetComponent<RectTransform>().localScale = new Vector3(m_starScaleX, m_starScaleY, 1);
        }
        else if (blockType == 2)
        {
            RectTransform rect = m_normalArea.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(m_normalWidth, m_normalHeight);
            if (m_normalArea.GetComponent<CircleCollider2D>())
            {
                m_normalArea.GetComponent<CircleCollider2D>().radius = m_normalWidth / 2;
            }
        }
        else
        {
            realWidth = m_normalWidth + 6;
            realHeight = m_normalHeight + 6;

            RectTransform rect = m_normalArea.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(realWidth, realHeight);
            m_normalArea.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            m_normalArea.GetComponent<BoxCollider2D>().size = new Vector2(realWidth - 4, realHeight - 4);
            m_normalArea.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);


            if (!isNormalBlock)
            {

                // DestroyImmediate removes a child from its parent straight away, so the forward
                // index loop skips the child that slides into slot j and each pass clears
                // ceil(n/2) of n children. Five passes plus the one inside addSawTooth empty a
                // strip holding up to 63 children.
                for (int i = 0; i < 5; i++)
                {
                    for (int j = 0; j < upObject.transform.childCount; j++)
                    {
                        DestroyImmediate(upObject.transform.GetChild(j).gameObject);
                    }
                    for (int j = 0; j < downObject.transform.childCount; j++)
                    {
                        DestroyImmediate(downObject.transform.GetChild(j).gameObject);
                    }
                    for (int j = 0; j < leftObject.transform.childCount; j++)
                    {
                        DestroyImmediate(leftObject.transform.GetChild(j).gameObject);
                    }
                    for (int j = 0; j < rightObject.transform.childCount; j++)
                    {
                        DestroyImmediate(rightObject.transform.GetChild(j).gameObject);
                    }
                    
                }
                
                addSawTooth(true);
            }

        }
    }

    /// <summary>
    /// Clears the four strips, parks them according to isShowSaw, then spawns m_normalWidth /
    /// m_sawWidth teeth on top and bottom and m_normalHeight / m_sawWidth on left and right, with
    /// the remainder dropped. bImmediate selects DestroyImmediate for editor use. With Destroy, the
    /// old children stay in place until the end of the frame, so the forward loop reaches every one
    /// of them, but they briefly coexist with the new teeth.
    /// </summary>
    private void addSawTooth(bool bImmediate)
    {
        for (int i = 0; i < upObject.transform.childCount; i++)
        {
            if (bImmediate)
            {
                DestroyImmediate(upObject.transform.GetChild(i).gameObject);
            }
            else
            {
                Destroy(upObject.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < downObject.transform.childCount; i++)
        {
            if (bImmediate)
            {
                DestroyImmediate(downObject.transform.GetChild(i).gameObject);
            }
            else
            {
                Destroy(downObject.transform.GetChild(i).gameObject);
            }
        }
        for (int i = 0; i < leftObject.transform.childCount; i++)
        {
            if (bImmediate)
            {
                DestroyImmediate(leftObject.transform.GetChild(i).gameObject);
            }
            else
            {
                Destroy(leftObject.transform.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < rightObject.transform.childCount; i++)
        {
            if (bImmediate)
            {
                DestroyImmediate(rightObject.transform.GetChild(i).gameObject);
            }
            else
            {
                Destroy(rightObject.transform.GetChild(i).gameObject);
            }
        }


        // Shown: each strip sits 3 units outside its padded edge, e.g. y = 27 + 3 = 30 for
        // upObject when realHeight is 54. Hidden: each strip is moved 10 units past the centre
        // toward the opposite side.
        if (isShowSaw)
        {
            upObject.transform.localPosition = new Vector3(0, realHeight / 2 + 3, 1);
            downObject.transform.localPosition = new Vector3(0, -realHeight / 2 - 3, 1);
            leftObject.transform.localPosition = new Vector3(-realWidth / 2 - 3, 0, 1);
            rightObject.transform.localPosition = new Vector3(realWidth / 2 + 3, 0, 1);
        }
        else
        {
            upObject.transform.localPosition = new Vector3(0, -10, 1);
            downObject.transform.localPosition = new Vector3(0, 10, 1);
            leftObject.transform.localPosition = new Vector3(10, 0, 1);
            rightObject.transform.localPosition = new Vector3(-10, 0, 1);
        }
        // realWidth - 6 equals m_normalWidth. With a width of 48 and m_sawWidth 24, this gives two
        // teeth per side. Top teeth start at -27 + 3 = -24 and step by 24, giving -24 and 0;
        // bottom teeth are turned 180° and shifted one more step, giving 0 and 24.
        for (int i = 0; i < (realWidth - 6) / m_sawWidth; i++)
        {
            GameObject tempSaw = Instantiate(m_sawTooth, Vector3.zero, Quaternion.identity);
            tempSaw.transform.SetParent(upObject.transform, false);
            tempSaw.transform.localScale = new Vector3(1, 1, 1);
            tempSaw.transform.localPosition = new Vector3(-realWidth / 2 + 3 + m_sawWidth * i, 0, 0);


            GameObject tempSaw2 = Instantiate(m_sawTooth, Vector3.zero, Quaternion.identity);
            tempSaw2.transform.SetParent(downObject.transform, false);
            tempSaw2.transform.localScale = new Vector3(1, 1, 1);
            tempSaw2.transform.Rotate(new Vector3(0, 0, 180));
            tempSaw2.transform.localPosition = new Vector3(-realWidth / 2 + 3 + m_sawWidth * i + m_sawWidth, 0, 0);
        }

        // The vertical sides also step by m_sawWidth. With realHeight 54 and m_sawWidth 24, left
        // teeth (turned 90°) land at y = 0 and -24, and right teeth (turned -90°) at 24 and 0, the
        // same one-step offset used for top and bottom.
        for (int i = 0; i < (realHeight - 6) / m_sawWidth; i++)
        {
            GameObject tempSaw = Instantiate(m_sawTooth, Vector3.zero, Quaternion.identity);
            tempSaw.transform.SetParent(leftObject.transform, false);
            tempSaw.transform.localScale = new Vector3(1, 1, 1);
            tempSaw.transform.Rotate(new Vector3(0, 0, 90));
            tempSaw.transform.localPosition = new Vector3(0, realHeight / 2 - 3 - m_sawWidth * i - m_sawWidth, 0);


            GameObject tempSaw2 = Instantiate(m_sawTooth, Vector3.zero, Quaternion.identity);
            tempSaw2.transform.SetParent(rightObject.transform, false);
            tempSaw2.transform.localScale = new Vector3(1, 1, 1);
            tempSaw2.transform.Rotate(new Vector3(0, 0, -90));
            tempSaw2.transform.localPosition = new Vector3(0, realHeight / 2 - 3 - m_sawWidth * i, 0);
        }

    }
    /// <summary>
    /// One-shot tweens, with no loop, that carry each strip onto its padded edge, e.g. y = 27 for
    /// realHeight 54. The targets come from realWidth and realHeight, so on a star or circle block,
    /// where both are 0, every strip is sent to the centre.
    /// </summary>
    public void showSaw()
    {
        isShowSaw = true;

        Hashtable moveupOption = new Hashtable();
        moveupOption.Add("time", sawMoveTime);
        moveupOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        moveupOption.Add("islocal", true);
        moveupOption.Add("position", new Vector3(0, realHeight / 2));
        moveupOption.Add("delay", sawDelayTime);
        iTween.MoveTo(upObject, moveupOption);

        Hashtable movedownOption = new Hashtable();
        movedownOption.Add("time", sawMoveTime);
        movedownOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        movedownOption.Add("islocal", true);

        movedownOption.Add("position", new Vector3(0, -realHeight / 2));
        movedownOption.Add("delay", sawDelayTime);
        iTween.MoveTo(downObject, movedownOption);

        Hashtable moveleftOption = new Hashtable();
        moveleftOption.Add("time", sawMoveTime);
        moveleftOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        moveleftOption.Add("islocal", true);
        moveleftOption.Add("position", new Vector3(-realWidth / 2, 0));
        moveleftOption.Add("delay", sawDelayTime);
        iTween.MoveTo(leftObject, moveleftOption);

        Hashtable moverightOption = new Hashtable();
        moverightOption.Add("time", sawMoveTime);
        moverightOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        moverightOption.Add("islocal", true);
        moverightOption.Add("position", new Vector3(realWidth / 2, 0));
        moverightOption.Add("delay", sawDelayTime);
        iTween.MoveTo(rightObject, moverightOption);

       
    }

    /// <summary>
    /// Tweens each strip once to 20 units past the centre, the same points autoMoveSaw aims at when
    /// isShowSaw is true. The flag changes at call time, before the tweens finish.
    /// </summary>
    public void hideSaw()
    {
        isShowSaw = false;

        Hashtable moveupOption = new Hashtable();
        moveupOption.Add("time", sawMoveTime);
        moveupOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        moveupOption.Add("islocal", true);
        moveupOption.Add("position", new Vector3(0, -20, 1));
        moveupOption.Add("delay", sawDelayTime);
        iTween.MoveTo(upObject, moveupOption);

        Hashtable movedownOption = new Hashtable();
        movedownOption.Add("time", sawMoveTime);
        movedownOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        movedownOption.Add("islocal", true);
        movedownOption.Add("position", new Vector3(0, 20, 1));
        movedownOption.Add("delay", sawDelayTime);
        iTween.MoveTo(downObject, movedownOption);

        Hashtable moveleftOption = new Hashtable();
        moveleftOption.Add("time", sawMoveTime);
        moveleftOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        moveleftOption.Add("islocal", true);
        moveleftOption.Add("position", new Vector3(20, 0, 1));
        moveleftOption.Add("delay", sawDelayTime);
        iTween.MoveTo(leftObject, moveleftOption);

        Hashtable moverightOption = new Hashtable();
        moverightOption.Add("time", sawMoveTime);
        moverightOption.Add("easeType", iTween.EaseType.easeInOutExpo);
        moverightOption.Add("islocal", true);

        moverightOption.Add("position", new Vector3(-20, 0, 1));
        moverightOption.Add("delay", sawDelayTime);
        iTween.MoveTo(rightObject, moverightOption);

    }

    /// <summary>
    /// Fades m_normalArea to alpha 0 over 0.2 seconds and disables a collider at once rather than
    /// after the fade. The checks run box, then circle, then polygon, and only the first collider
    /// found is disabled.
    /// </summary>
    public void FadeNormal()
    {
        iTween.FadeTo(m_normalArea, iTween.Hash("amount", 0, "time", 0.2f));
        if (m_normalArea.GetComponent<BoxCollider2D>())
        {
            m_normalArea.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (m_normalArea.GetComponent<CircleCollider2D>())
        {
            m_normalArea.GetComponent<CircleCollider2D>().enabled = false;
        }
        else if (m_normalArea.GetComponent<PolygonCollider2D>())
        {
            m_normalArea.GetComponent<PolygonCollider2D>().enabled = false;
        }
    }
}
