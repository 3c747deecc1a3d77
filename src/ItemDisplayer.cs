/*
 * Keeps a collected-item count only as the text of _itemDisplay: AddItem parses that text, adds
 * quantity and writes it back, so int.Parse throws if the text isn't a whole number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDisplayer : MonoBehaviour {

	[Tooltip("Reference to the Text component displaying the item collected quantity")]
	public Text _itemDisplay;
	int _itemQuantity;

	//-----------------------------------------------------------------------------
	public void AddItem(int quantity){
		_itemQuantity = int.Parse (_itemDisplay.text);
		_itemQuantity += quantity;
		_itemDisplay.text = _itemQuantity.ToString ();
	}
	//-----------------------------------------------------------------------------
}
