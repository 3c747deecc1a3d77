/*
 * Routes pointer input on a touch area to one of three drag targets. OnPointerDown picks the
 * target from game state and the object under the pointer, and records it in dragType, obj_Ball,
 * mbc or slider. OnDrag and OnPointerUp then forward to that same target, so a press must come
 * first for those fields to be set. While GameManager.is_canTouch is false, input goes to the
 * tagged ball on special levels and opens the pause panel on other levels. Once the win screen
 * shows, none of the three handlers reacts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AreaController : MonoBehaviour, IPointerDownHandler,IDragHandler,IPointerUpHandler
{
    public GameObject obj_Ball;
    public BallController bc;
    public MoveBlockController mbc;
    public PreciseShotController slider;
    public GameObject Slider_Move;

    private bool misTouchState = false;
    private Vector3 touchPosition;

    Vector3 beginPos;
    Vector3 currentPos;
    Vector3 diff;
    Vector3 rotation;
    
    public int dragType;

    private void Start()
    {
        // Defaults to the block-drag route; OnPointerDown overwrites it on every press that
        // reaches the touchable branch.
        dragType = 1;//默认检查非弹道
    }

    /// <summary>
    /// Points this object and the ball's arrow away from touchPosition, because the offset is
    /// negated: a touch below-left aims up-right. The factor of 10 only scales a vector whose
    /// direction alone is used.
    /// </summary>
    void GaveDirections()
    {
        var force = 10;
        var dir = touchPosition - transform.position;
        transform.up = new Vector3(-dir.x * force, -dir.y * force, 0);
        bc.arrow.transform.up = new Vector3(-dir.x * force, -dir.y * force, 0);
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (GameManager.Instance.isShowWin == false)
        {
            if (GameManager.Instance.is_canTouch == false)
            {
                if (LevelInfoController.instance.is_SpecialLevel)
                {
                    // The ball is looked up again on each press and kept in obj_Ball, which OnDrag
                    // and OnPointerUp reuse for the rest of the gesture.
                    obj_Ball = GameObject.FindGameObjectWithTag("PlayerTrigger");//小球
                    obj_Ball.GetComponent<NewShootBallController>().DragStart();//向下滑动
                }
                else
                {
                    GamePanelController.Instance.PauseClick();
                }
            }
            else
            {
                // A press on an object named exactly BlockArea drags the move block that owns it;
                // a hit on any other object starts the precise-shot slider.
                if (eventData.pointerCurrentRaycast.gameObject.name == "BlockArea")
                {
                    mbc = eventData.pointerCurrentRaycast.gameObject.GetComponentInParent<MoveBlockController>();
                    // canDragAndRelease is re-enabled before DragStart on each press.
                    mbc.canDragAndRelease = true;
                    mbc.DragStart();
                    dragType = 1;
                }
                else
                {
                    AnimEvents.Instance.BallObject.GetComponent<Animator>().SetBool("PrepareAnimation", true);
                    slider = Slider_Move.GetComponent<PreciseShotController>();
                    slider.canDragAndRelease = true;
                    slider.DragStart();
                    // dragType 3 sends later drag and release events to the slider; the value 2 is
                    // accepted but does nothing in either switch.
                    dragType = 3;
                }
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (GameManager.Instance.isShowWin == false)
        {
            if (GameManager.Instance.is_canTouch)
            {
                // Forwards to the target chosen at press time, using the mbc or slider reference
                // that press assigned.
                switch (dragType)
                {
                    case 1:
                        mbc.Draging();
                        break;
                    case 2:
                        break;
                    case 3:
                        slider.Draging();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (LevelInfoController.instance.is_SpecialLevel)
                {
                    obj_Ball.GetComponent<NewShootBallController>().Draging();//向下滑动

                }
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!GameManager.Instance.isShowWin)
        {
            if (GameManager.Instance.is_canTouch)
            {
                switch (dragType)
                {
                    case 1:
                        mbc.DragEnd();
                        break;
                    case 2:
                        break;
                    case 3:
                        slider.DragEnd();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (LevelInfoController.instance.is_SpecialLevel)
                {
                    obj_Ball.GetComponent<NewShootBallController>().DragEnd();//向下滑动

                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
