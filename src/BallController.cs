/*
 * Controls the aiming ball: on release it launches a copy of shootball along its own up direction
 * and hands the game from aiming to flight. Awake caches the transform and LineRenderer. Start
 * pulls the canvas, arrow and path arrows from GameManager, places the arrow on the ball,
 * optionally spawns random obstacles under BlockParent and switches the laser off. DragEnd is the
 * entry point that fires the shot; canDragAndRelease ensures one release launches only once.
 * DragEnd also clears GameManager.is_canTouch, which sends later touches on the area handler to
 * its non-aiming branch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using eageramoeba.Lasers;

[RequireComponent(typeof(LineRenderer))]
public class BallController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Canvas thisCanvas;

    private Transform goTransform;
    private LineRenderer lineRenderer;

    private Ray2D ray;
    private RaycastHit2D hit;
    private RaycastHit2D[] hits;
    private Vector2 inDirection;

    public bool bHasSecondBall;

    private int nPoints;

    private int nLength;

    private float cameraDis;

    public GameObject shootball;
    public GameObject[] PathInArrow;//弹道上箭头

    public GameObject arrow;

    private Vector3 beginPos;
    private Vector3 currentPos;
    private Vector3 diff;
    private Vector3 rotation;
    public GameObject Block_reflect;
    public GameObject Block_sawtooth;
    public GameObject laserSys;

    public GameObject[] zhangaiPoints;//4个障碍物生成区
    public GameObject[] zhangaiPoints2;//生成长方形和锯齿62个
    public GameObject BlockParent;

    public bool bIsGenerateBlocks;
    public bool bIsDisplayLaser;
    public float fArrowRotateRangeMin;
    [SerializeField] public bool bHasMinus;
    public float fArrowRotateRangeMax;
    /// <summary>
    /// iMaxRang is the exclusive upper bound of the random obstacle count per row or side, so a
    /// value of 5 yields at most 4.
    /// </summary>
    public int iMaxRang;

    // 预测线--
    public GameObject obj_Sight;        // 预测线
    public GameObject obj_SightArea;    // 预测线--位置
    public GameObject obj_SightBall;    // 预测线上 模拟小球

    [HideInInspector]
    [SerializeField]
    public bool canDragAndRelease;//控制一次拖拽只发射一次
    private bool misTouchState = false;
    // 指向拖拽位置
    private Vector3 touchPosition;
    // 取消偏移量
    private float cancelOffset;

    //箭头的正反方向
    Vector3 tempRota;
    /// <summary>
    /// Holds the z component of the local rotation quaternion read in Start, not an angle in
    /// degrees.
    /// </summary>
    float fLastRotateZ;
    float tempZ;

    /** 移动物体的保留数据，必须为全局变量，第一次调用时进行存储 */
    public GameObject saveObject;
    /** 前一次的夹角 */
    private float SaveLastAngle;
    private int slideType;
    public bool canShoot;
    public int nReflections = 2;

    /// <summary>
    /// Maps value to path-arrow size: it is divided by 500 and clamped to 0..0.6. So 150 gives 0.3
    /// and a scale of 0.8, and anything from 300 up gives 1.1.
    /// </summary>
    public void SetPathInArrow(float value)
    {
        if (Time.timeScale == 1)
        {
            value = value / 500;
            value = Mathf.Clamp(value, 0f, 0.6f);
            // Every path arrow except the first has its local x reset to 0, lining them up on the
            // parent's vertical axis.
            for (int i = 1; i < PathInArrow.Length; i++)
            {
                PathInArrow[i].transform.localPosition = new Vector3(0, PathInArrow[i].transform.localPosition.y, PathInArrow[i].transform.localPosition.z);
            }
            for (int i = 0; i < PathInArrow.Length; i++)
            {
                // The scale runs from 0.5 to 1.1 with the value; it is skipped entirely when the
                // game is paused or slowed.
                PathInArrow[i].transform.localScale = Vector3.one * 0.5f + Vector3.one * value;
            }
        }
    }

    void Awake()
    {
        // These are cached before any Start runs; RequireComponent makes sure the LineRenderer
        // exists.
        goTransform = this.GetComponent<Transform>();
        lineRenderer = this.GetComponent<LineRenderer>();

        nLength = 400;

        cameraDis = this.transform.position.z;
    }

    // Use this for initialization
    void Start()
    {
        // Shared scene objects come from GameManager, so that singleton must be set up before this
        // Start runs.
        thisCanvas = GameManager.Instance.mainCanvas;
        arrow = GameManager.Instance.arrow;
        // The shared arrow is moved onto the ball and takes its local rotation. isCanShowArrow is
        // then cleared, which also blocks DragEnd until the flag is set again.
        arrow.transform.position = this.transform.position;
        arrow.transform.localRotation = this.transform.localRotation;
        GameManager.Instance.isCanShowArrow = false;
        PathInArrow = GameManager.Instance.pathInArrow;

        fLastRotateZ = this.transform.localRotation.z;

        //随机障碍物，确定是否有障碍物
        if(bIsGenerateBlocks)
        {
            ReCreateBlocks2();//随机障碍物
        }

        cancelOffset = 20;
        // Arms the single launch that DragEnd consumes.
        canDragAndRelease = true;

        // The flag is forced off just before the check, so the laser's onM is switched off on
        // every start.
        bIsDisplayLaser = false;
        if (!bIsDisplayLaser)
        {
            laserSys.GetComponent<laser>().onM = false;
        }
    }

    #region 设置障碍物的位置和大小
    /// <summary>
    /// 生成长方形障碍物
    /// </summary>
    void ReCreateBlocks()
    {
        //左边随机出现反射板 反射板大小：8,4
        int randNum = UnityEngine.Random.Range(1, iMaxRang);
        // Places 1 to iMaxRang-1 reflect plates on each of four sides. Each side takes its fixed
        // coordinate from its own anchor in zhangaiPoints (2 left, 1 right, 0 top, 3 bottom) and a
        // random coordinate along the side.
        for (int i = 0; i < randNum; i++)
        {
            GameObject _temp = GameObject.Instantiate(Block_reflect);
            _temp.transform.parent = BlockParent.transform;
            // Plates are sized through scale rather than RectTransform size; both float ranges
            // include their end values.
            _temp.transform.localScale = new Vector3(UnityEngine.Random.Range(1f, 8f), UnityEngine.Random.Range(1f, 4f), 1);
            _temp.transform.localPosition = new Vector3(zhangaiPoints[2].transform.localPosition.x, UnityEngine.Random.Range(1f, 700f), 0);
        }
        //右边随机出现反射板 反射板大小：8,6
        randNum = UnityEngine.Random.Range(1, iMaxRang);
        for (int i = 0; i < randNum; i++)
        {
            GameObject _temp = GameObject.Instantiate(Block_reflect);
            _temp.transform.parent = BlockParent.transform;
            _temp.transform.localScale = new Vector3(UnityEngine.Random.Range(1f, 8f), UnityEngine.Random.Range(1f, 6f), 1);
            _temp.transform.localPosition = new Vector3(zhangaiPoints[1].transform.localPosition.x, UnityEngine.Random.Range(1f, 700f), 0);
        }
        //上边随机出现反射板 反射板大小：8,4
        randNum = UnityEngine.Random.Range(1, iMaxRang);
        for (int i = 0; i < randNum; i++)
        {
            GameObject _temp = GameObject.Instantiate(Block_reflect);
            _temp.transform.parent = BlockParent.transform;
            _temp.transform.localScale = new Vector3(UnityEngine.Random.Range(1f, 8f), UnityEngine.Random.Range(1f, 4f), 1);
            _temp.transform.localPosition = new Vector3(UnityEngine.Random.Range(1f, 700f), zhangaiPoints[0].transform.localPosition.y, 0);
        }
        //下边随机出现反射板 反射板大小：8,4
        randNum = UnityEngine.Random.Range(1, iMaxRang);
        for (int i = 0; i < randNum; i++)
        {
            GameObject _temp = GameObject.Instantiate(Block_reflect);
            _temp.transform.parent = BlockParent.transform;
            _temp.transform.localScale = new Vector3(UnityEngine.Random.Range(1f, 8f), UnityEngine.Random.Range(1f, 4f), 1);
            // The bottom side spans -700..700, while the other sides use 1..700.
            _temp.transform.localPosition = new Vector3(UnityEngine.Random.Range(-700, 700f), zhangaiPoints[3].transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// 生成长方形和锯齿障碍物
    /// </summary>
    public void ReCreateBlocks2()
    {
        //左边随机出现a个障碍物(xy宽度固定为44)
        int randNum = UnityEngine.Random.Range(0, iMaxRang);
        float blockSizeScale = 2f;  //随机步长数值大小
        int blockSizeScale2 = 10;  //随机步长个数
        // Each of the six rows in zhangaiPoints2 gets 0 to iMaxRang-1 blocks. Each block is a coin
        // flip between the reflect and sawtooth prefabs, placed at the row's y and within 450
        // units either side of its x.
        for (int i = 0; i < randNum; i++)
        {
            // Both prefabs must carry SawToothSharpController, since its result is used without a
            // check.
            GameObject _temp = UnityEngine.Random.Range(0, 2) == 0 ? GameObject.Instantiate(Block_reflect): GameObject.Instantiate(Block_sawtooth);
            _temp.transform.parent = BlockParent.transform;
            _temp.GetComponent<RectTransform>().localPosition = new Vector3(UnityEngine.Random.Range(zhangaiPoints2[0].transform.localPosition.x - 450f, zhangaiPoints2[0].transform.localPosition.x + 450f), zhangaiPoints2[0].transform.localPosition.y, 0);
            // Scale is reset to 1 because assigning transform.parent keeps the world scale and can
            // change the local one; size then comes only from the width and height set below.
            _temp.transform.localScale = new Vector3(1,1,1);
            SawToothSharpController toothObj = _temp.GetComponent<SawToothSharpController>() ;
            // Sizes step by 20 from 44: Random.Range(0, 10) gives 0..9, so width and height fall
            // in 44..224. For example, 3 steps give 104.
            toothObj.m_normalWidth = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
            toothObj.m_normalHeight = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
        }
        //下边随机出现a个障碍物(xy宽度固定为44)
        randNum = UnityEngine.Random.Range(0, iMaxRang);
        for (int i = 0; i < randNum; i++)
        {
            GameObject _temp = UnityEngine.Random.Range(0, 2) == 0 ? GameObject.Instantiate(Block_reflect) : GameObject.Instantiate(Block_sawtooth);
            _temp.transform.parent = BlockParent.transform;
            _temp.transform.localPosition = new Vector3(UnityEngine.Random.Range(zhangaiPoints2[1].transform.localPosition.x - 450f, zhangaiPoints2[1].transform.localPosition.x + 450f), zhangaiPoints2[1].transform.localPosition.y, 0);
            _temp.transform.localScale = new Vector3(1, 1, 1);
            SawToothSharpController toothObj = _temp.GetComponent<SawToothSharpController>();
            toothObj.m_normalWidth = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
            toothObj.m_normalHeight = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
        }
        //右边随机出现a个障碍物(xy宽度固定为44)
        randNum = UnityEngine.Random.Range(0, iMaxRang);
        for (int i = 0; i < randNum; i++)
        {
            GameObject _temp = UnityEngine.Random.Range(0, 2) == 0 ? GameObject.Instantiate(Block_reflect) : GameObject.Instantiate(Block_sawtooth);
            _temp.transform.parent = BlockParent.transform;
            _temp.transform.localPosition = new Vector3(UnityEngine.Random.Range(zhangaiPoints2[2].transform.localPosition.x - 450f, zhangaiPoints2[2].transform.localPosition.x + 450f), zhangaiPoints2[2].transform.localPosition.y, 0);
            _temp.transform.localScale = new Vector3(1, 1, 1);
            SawToothSharpController toothObj = _temp.GetComponent<SawToothSharpController>();
            toothObj.m_normalWidth = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
            toothObj.m_normalHeight = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
        }
        //上边随机出现a个障碍物(xy宽度固定为44)
        randNum = UnityEngine.Random.Range(0, iMaxRang);
        for (int i = 0; i < randNum; i++)
        {
            GameObject _temp = UnityEngine.Random.Range(0, 2) == 0 ? GameObject.Instantiate(Block_reflect) : GameObject.Instantiate(Block_sawtooth);
            _temp.transform.parent = BlockParent.transform;
            _temp.transform.localPosition = new Vector3(UnityEngine.Random.Range(zhangaiPoints2[3].transform.localPosition.x - 450f, zhangaiPoints2[3].transform.localPosition.x + 450f), zhangaiPoints2[3].transform.localPosition.y, 0);
            _temp.transform.localScale = new Vector3(1, 1, 1);
            SawToothSharpController toothObj = _temp.GetComponent<SawToothSharpController>();
            toothObj.m_normalWidth = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
            toothObj.m_normalHeight = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
        }
        //横1
        randNum = UnityEngine.Random.Range(0, iMaxRang);
        // The two extra rows, entries 4 and 5, follow the same rules as the sides.
        for (int i = 0; i < randNum; i++)
        {
            GameObject _temp = UnityEngine.Random.Range(0, 2) == 0 ? GameObject.Instantiate(Block_reflect) : GameObject.Instantiate(Block_sawtooth);
            _temp.transform.parent = BlockParent.transform;
            _temp.transform.localPosition = new Vector3(UnityEngine.Random.Range(zhangaiPoints2[4].transform.localPosition.x - 450f, zhangaiPoints2[4].transform.localPosition.x + 450f), zhangaiPoints2[4].transform.localPosition.y, 0);
            _temp.transform.localScale = new Vector3(1, 1, 1);
            SawToothSharpController toothObj = _temp.GetComponent<SawToothSharpController>();
            toothObj.m_normalWidth = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
            toothObj.m_normalHeight = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
        }
        //横2
        randNum = UnityEngine.Random.Range(0, iMaxRang);
        for (int i = 0; i < randNum; i++)
        {
            GameObject _temp = UnityEngine.Random.Range(0, 2) == 0 ? GameObject.Instantiate(Block_reflect) : GameObject.Instantiate(Block_sawtooth);
            _temp.transform.parent = BlockParent.transform;
            _temp.transform.localPosition = new Vector3(UnityEngine.Random.Range(zhangaiPoints2[5].transform.localPosition.x - 450f, zhangaiPoints2[5].transform.localPosition.x + 450f), zhangaiPoints2[5].transform.localPosition.y, 0);
            _temp.transform.localScale = new Vector3(1, 1, 1);
            SawToothSharpController toothObj = _temp.GetComponent<SawToothSharpController>();
            toothObj.m_normalWidth = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
            toothObj.m_normalHeight = 44 + 20 * UnityEngine.Random.Range(0, blockSizeScale2);
        }
    }

    /// <summary>
    /// 删除子障碍物
    /// </summary>
    public void DeleteBlocks()
    {
        // Destroy is deferred to the end of the frame, so the children stay in place while this
        // loop walks them and every child gets removed.
        foreach (Transform _child in BlockParent.gameObject.transform)
        {
            Debug.Log("所有该脚本的物体下的子物体名称:" + _child.name);
            GameObject.Destroy(_child.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// 限制2D角度
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public float CheckAngle(float value)
    {
        // Wraps an angle above 180 into the negative range by subtracting 360 and returns other
        // values unchanged: 270 gives -90, while 90 stays 90 and 180 stays 180.
        float angle = value - 180;
        if (angle > 0)
        {
            return angle - 180;
        }

        return angle + 180;
    }

    //ispoiner事件

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void DragEnd()
    {
        // Fires only while the arrow is allowed and the launch is still armed. Clearing
        // canDragAndRelease below means further releases do nothing until the flag is set true
        // again.
        if (GameManager.Instance.isCanShowArrow && canDragAndRelease)
        {
            canShoot = false;
            misTouchState = false;
            // touchPosition is taken from the pointer position at release, converted to world
            // space.
            touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (bIsDisplayLaser)
            {
                laserSys.GetComponent<laser>().onM = false;
            }
            // TestBall3 runs before the arrow is hidden; it aims with this object's own up vector,
            // not the arrow's.
            TestBall3();
            arrow.SetActive(false);
            LevelInfoController.instance.sightObject.GetComponent<Animator>().SetBool("WithdrawAnimation", true);
            canDragAndRelease = false;
            GameManager.Instance.dottedLine.SetActive(false);
            //记录箭头的lua
            GameManager.Instance.arrowRotation = arrow.transform.localRotation;
        }
    }

    /// <summary>
    /// 前置预测弹道
    /// </summary>
    public void TestBall2()
    {
        Debug.Log("fenrovan  TestBall2");
    }

    /// <summary>
    /// 发射弹道
    /// </summary>
    public void TestBall3()
    {
        Debug.Log("fenrovan  TestBall3");

        // 点击发射按键音效
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.FIRE_BALL);

        // 是否能点击 发射功能 不可点击 可使用提示功能 在小球禁用触摸后
        GamePanelController.Instance.btn_UseHint.interactable = false;

        // The hint cooldown image is dimmed to half alpha along with disabling the hint button.
        Color gray = GamePanelController.Instance.HintCD.color;
        gray.a = 0.5f;
        GamePanelController.Instance.HintCD.color = gray;

        //虚拟发射一次小球
        GameObject _ball =
            GameObject.Instantiate(shootball, this.transform.parent);
        // The launched ball is a new instance under the same parent at the same local position,
        // leaving this aiming ball in place.
        _ball.transform.localPosition = this.transform.localPosition;


        // The force is a fixed 5000 along goTransform.up, so the ball's rotation alone sets the
        // direction.
        _ball.GetComponent<Rigidbody2D>().AddForce(goTransform.up * 5000);

        // Requires an object tagged EndPoint with a LookRotate component; its target becomes the
        // new ball.
        GameObject endPoint = GameObject.FindGameObjectWithTag("EndPoint");
        endPoint.GetComponent<LookRotate>().other = _ball.transform;

        // Clearing is_canTouch ends the aiming phase for the whole game, not just for this ball.
        GameManager.Instance.is_canTouch = false;

        // 清空预测线
        LevelInfoController.instance.obj_SightareaMin.transform.localScale = Vector3.zero;
        // Both predicted-line areas are hidden by zero scale rather than by deactivation.
        LevelInfoController.instance.obj_SightareaMax.transform.localScale = Vector3.zero;
    }
}
