using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gold fly effect: copies of an item pop up at GameManager.GemPopupPoint, fly to the item
/// displayer, and each one adds its count there when it arrives.
/// </summary>
public class CollectingEffectController : MonoBehaviour {

	[Tooltip("The item copied for each piece; it is tinted through its Image")]
	public GameObject _itemPrefab;
	[Tooltip("Where the pieces fly to; its label must hold an integer")]
	public ItemDisplayer _itemDisplayer;
	// How far around the popup point the pieces appear.
	private const float SPREAD_RADIUS = 50f;

	public static CollectingEffectController s_instance;

	public static CollectingEffectController Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<CollectingEffectController>();
			}
			return s_instance;
		}
	}

	void Awake()
	{
		s_instance = this;
	}

	/// <summary>
	/// Spawns quantity pieces of colour color, each worth addCount.
	/// </summary>
	public void CollectItem(int quantity, int addCount, Color color)
	{
		Transform popupPoint = GameManager.Instance.GemPopupPoint.transform;
		for (int i = 0; i < quantity; i++)
		{
			GameObject item = Instantiate(_itemPrefab, popupPoint);
			Vector3 offset = Random.insideUnitSphere * SPREAD_RADIUS;
			item.transform.position = popupPoint.position + new Vector3(offset.x, offset.y, 0);

			Image image = item.GetComponent<Image>();
			if (image != null)
			{
				image.color = color;
			}

			StartCoroutine(FlyToDisplayer(item, addCount, Random.Range(0.5f, 1.0f)));
		}
	}

	/// <summary>
	/// The same, with the pieces popping up at a screen position.
	/// </summary>
	public void CollectItemAtPosition(int quantity, Vector3 screenPosition, int addCount, Color color)
	{
		GameManager.Instance.GemPopupPoint.transform.position = screenPosition;
		CollectItem(quantity, addCount, color);
	}

	/// <summary>
	/// Moves the piece to the displayer in flyTime seconds. Real time is used, so the pieces also
	/// arrive while the game is paused.
	/// </summary>
	private IEnumerator FlyToDisplayer(GameObject item, int addCount, float flyTime)
	{
		Vector3 start = item.transform.position;
		float startTime = Time.realtimeSinceStartup;
		float t = 0;
		while (t < 1)
		{
			yield return null;
			// GameManager clears the leftover pieces after a while.
			if (item == null)
			{
				yield break;
			}
			t = Mathf.Clamp((Time.realtimeSinceStartup - startTime) / flyTime, 0, 1);
			if (_itemDisplayer != null)
			{
				item.transform.position = start + (_itemDisplayer.transform.position - start) * t;
			}
		}

		if (_itemDisplayer != null)
		{
			_itemDisplayer.AddItem(addCount);
		}
		Destroy(item);
	}
}
