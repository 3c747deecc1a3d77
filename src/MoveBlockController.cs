/*
 * Sizes a draggable block and its edge colliders, and moves the block with the pointer through its
 * Rigidbody2D. SetSize runs from the component's context menu. It applies FrameWidth and Height to
 * the border, and Width and Height to the area and its collider. It turns the children named
 * collider1/collider2 into horizontal strips 10 units high and collider3/collider4 into vertical
 * strips 10 units wide. The drag handlers move the area to the pointer's world position, and
 * DragEnd stores the area's local position in GameManager's list at blockNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveBlockController : MonoBehaviour {
	public int blockNumber;
	public GameObject BlockBorder;
	public GameObject BlockArea;
	public float FrameWidth;
	public float Width;
	public float Height;
	private Vector3 touchPosition;
	public bool canDragAndRelease;
	// Use this for initialization
	void Start () {
		canDragAndRelease = true;

	}

	// Update is called once per frame
	void Update () {

	}
	[ContextMenu("SetSize")]
		public void SetSize()
		{
			


		BlockBorder.GetComponent<RectTransform>().sizeDelta = new Vector2(FrameWidth,Height);
		BlockArea.GetComponent<RectTransform>().sizeDelta = new Vector2(Width,Height);
		BoxCollider2D AreaCollider = BlockArea.GetComponent<BoxCollider2D>();
		Vector2 AreaVector2 =new Vector2(Width,Height);
		AreaCollider.size = (AreaVector2);
			foreach(Transform ShapeTran in BlockBorder.transform)
			{

			if(ShapeTran.name == "collider1" || ShapeTran.name == "collider2")
			{
				AreaCollider = ShapeTran.gameObject.GetComponent<BoxCollider2D>();
				AreaVector2=AreaCollider.size;
				AreaVector2.x = FrameWidth;
				AreaVector2.y = 10;
				AreaCollider.size = (AreaVector2);

			}
			if(ShapeTran.name == "collider3" || ShapeTran.name == "collider4")
			{
				AreaCollider = ShapeTran.gameObject.GetComponent<BoxCollider2D>();
				AreaVector2=AreaCollider.size;
				AreaVector2.x = 10;
				AreaVector2.y = Height;
				AreaCollider.size = (AreaVector2);
			}
			

			}

		}
	public void DragStart()
	{
		
		touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// MovePosition moves the body during the next physics step rather than setting the
		// transform at once.
		BlockArea.GetComponent<Rigidbody2D>().MovePosition( touchPosition);
	}
	public void Draging()
	{
		
		if(canDragAndRelease)
		{
		touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		BlockArea.GetComponent<Rigidbody2D>().MovePosition( touchPosition);
		}
	}
	public void DragEnd()
	{
		
		if(canDragAndRelease)
		{
		touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		canDragAndRelease = true;
		GameManager.Instance.list_moveBlock_Vec[blockNumber] = BlockArea.GetComponent<RectTransform>().localPosition;
		}
	}
}
