using UnityEngine;

public class ColorChangeListener : MonoBehaviour {

	// Palette slots, as read through GameDataController.GetCurrThemeColor.
	public enum COLOR_INDEX
	{
		BLUE_1 = 3
	};
}
