/*
 * Turns a horizontal drag into the aim angle of the ball. DragStart, Draging and DragEnd must come
 * in that order, because DragStart finds the BallController by tag and caches it with the ball
 * object for the other two. While dragging, the slide area follows the pointer's x, and its local
 * x is turned into a scale of (x - minPos) / maxPos. GaveDirections then maps that scale onto the
 * ball's allowed rotation range, shows or hides the aim arrow and sets animator flags. DragEnd
 * marks the ball as able to shoot and hands over to BallController.DragEnd.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PreciseShotController : MonoBehaviour
{
	public GameObject SlideBorder;
	public GameObject SlideArea;
	public float minPos;
	public float maxPos;

	private Vector3 touchPosition;
	private GameObject obj_Ball;
	private BallController bc;	

	public bool canDragAndRelease;
	private Vector3 tempRota;
	private int slideType;
	private Vector2 movePosition;
	private Vector2 savePosition; 

	// Use this for initialization
	void Start() 
	{
		canDragAndRelease = true;
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void DragStart()
	{
		touchPosition =Camera.main.ScreenToWorldPoint (Input.mousePosition);

		savePosition = touchPosition;

		transform.position = new Vector3(touchPosition.x, transform.position.y, 0);
		transform.localPosition = new Vector3(transform.localPosition.x-150, transform.localPosition.y, 0);

		obj_Ball = GameObject.FindGameObjectWithTag("BallController");
		bc = obj_Ball.GetComponent <BallController> ();

		// Only x follows the pointer, and the slide area keeps its own y. MovePosition applies the
		// move on the next physics step, so the local x read just after can still be the previous
		// frame's.
		movePosition = new Vector3(touchPosition.x, SlideArea.transform.position.y, touchPosition.z);
		SlideArea.GetComponent<Rigidbody2D> ().MovePosition (movePosition);

		float currentPos = SlideArea.GetComponent<RectTransform>().localPosition.x -minPos;
		float showArrowScaleMax = currentPos / maxPos;
	}
	
	public void Draging()
	{
		if(canDragAndRelease)
		{
			// The previous pointer position is kept so that the direction of this frame's move can
			// be compared below.
			savePosition = touchPosition;
			touchPosition =Camera.main.ScreenToWorldPoint (Input.mousePosition);

			movePosition = new Vector3(touchPosition.x, SlideArea.transform.position.y, touchPosition.z);
			SlideArea.GetComponent<Rigidbody2D> ().MovePosition (movePosition);

			// Example: with minPos -200 and maxPos 400, a local x of 0 gives (0 + 200) / 400 =
			// 0.5.
			float currentPos = SlideArea.GetComponent<RectTransform>().localPosition.x -minPos;
			float showArrowScaleMax = currentPos / maxPos;
			GaveDirections(showArrowScaleMax);

			// At either end of the slide (scale under 0.01 or over 0.99), if the pointer keeps
			// moving outward, the handle follows the pointer instead. At the right end it is
			// shifted 300 local units left.
			if(showArrowScaleMax < 0.01f && touchPosition.x < savePosition.x)
			{
				transform.position = new Vector3(touchPosition.x, transform.position.y, 0);
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
			}
			else if(showArrowScaleMax > 0.99f && touchPosition.x > savePosition.x)
			{
				transform.position = new Vector3(touchPosition.x, transform.position.y, 0);
				transform.localPosition = new Vector3(transform.localPosition.x-300, transform.localPosition.y, 0);
			}
		}
	}
	
	public void DragEnd()
	{
		bc.canShoot = true;
		bc.DragEnd();
	}

	void GaveDirections(float scale)
	{
		// This is the rotation before this frame's change; it is compared afterwards to tell which
		// way the ball turned.
		tempRota = obj_Ball.transform.eulerAngles;
		if (bc.bIsDisplayLaser) 
		{
			bc.laserSys.GetComponent<eageramoeba.Lasers.laser> ().onM = true;
		}
		if(bc.bHasMinus)
		{
			// Scale 0 gives the range maximum and scale 1 gives the maximum minus 90. For example,
			// a maximum of 30 becomes -60 at full scale, which reads back as 300.
			obj_Ball.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0,bc.fArrowRotateRangeMax -90*scale);

			// Euler angles are read back in 0..360, so a negative minimum is checked as 360 plus
			// that minimum, and the turn direction is the shortest turn across 0.
			if((obj_Ball.transform.eulerAngles.z >= 0 && obj_Ball.transform.eulerAngles.z <= bc.fArrowRotateRangeMax)
			   || (obj_Ball.transform.eulerAngles.z >= 360+bc.fArrowRotateRangeMin && obj_Ball.transform.eulerAngles.z < 360))
			{
				if(GameManager.Instance.isCanShowArrow)
				{
					// DeltaAngle returns the signed shortest difference, so a negative value means
					// the angle decreased even when it wrapped past 0.
					if(Mathf.DeltaAngle(tempRota.z, obj_Ball.transform.eulerAngles.z) < 0)
					{
						AnimEvents.Instance.BallObject.GetComponent<Animator>().SetBool("AimAtRightAnimation", true);
					}
					else
					{
						AnimEvents.Instance.BallObject.GetComponent<Animator>().SetBool("AimAtLeftAnimation", true);
					}
					bc.arrow.SetActive(true);
					bc.arrow.transform.localRotation =  obj_Ball.GetComponent<RectTransform>().localRotation;
				}
			}
			else
			{
				// Outside the range the arrow is hidden and the await flags are set. Their left
				// and right are the reverse of the aim flags for the same turn direction.
				if(Mathf.DeltaAngle(tempRota.z, obj_Ball.transform.eulerAngles.z) < 0)
				{
					AnimEvents.Instance.BallObject.GetComponent<Animator>().SetBool("AwaitLeftAnimation", true);
				}
				else
				{
					AnimEvents.Instance.BallObject.GetComponent<Animator>().SetBool("AwaitRightAnimation", true);
				}
				bc.arrow.SetActive(false);
			}
		}
		else
		{
			// The base is chosen from fArrowRotateRangeMin. If it is below 45 or in (180, 270],
			// the angle runs down from the maximum; otherwise it runs up from the minimum. For
			// example, a minimum of 100 and a scale of 0.5 give 145.
			if(bc.fArrowRotateRangeMin < 45 || (bc.fArrowRotateRangeMin > 180 && bc.fArrowRotateRangeMin <= 270))
			{
				obj_Ball.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0,bc.fArrowRotateRangeMax -90*scale);
			}
			else
			{
				obj_Ball.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0,bc.fArrowRotateRangeMin +90*scale);
			}

			// A plain comparison is enough here because this range is not split across 0. Equal
			// old and new angles set no animator flag, but the arrow is still shown.
			if(obj_Ball.transform.eulerAngles.z <= bc.fArrowRotateRangeMax &&
			   obj_Ball.transform.eulerAngles.z >= bc.fArrowRotateRangeMin)
			{
				if(GameManager.Instance.isCanShowArrow)
				{
					if(tempRota.z > obj_Ball.transform.eulerAngles.z)
					{
						AnimEvents.Instance.BallObject.GetComponent<Animator>().SetBool("AimAtRightAnimation", true);
					}
					else if(tempRota.z < obj_Ball.transform.eulerAngles.z)
					{
						AnimEvents.Instance.BallObject.GetComponent<Animator>().SetBool("AimAtLeftAnimation", true);
					}
					bc.arrow.SetActive(true);
					bc.arrow.transform.localRotation =  obj_Ball.GetComponent<RectTransform>().localRotation;
				}
			}
			else
			{
				if(tempRota.z < obj_Ball.transform.eulerAngles.z)
				{
					AnimEvents.Instance.BallObject.GetComponent<Animator>().SetBool("AwaitRightAnimation", true);
				}
				else if(tempRota.z > obj_Ball.transform.eulerAngles.z)
				{
					AnimEvents.Instance.BallObject.GetComponent<Animator>().SetBool("AwaitLeftAnimation", true);
				}
				bc.arrow.SetActive(false);
			}
		}
	}
}
