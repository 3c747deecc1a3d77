using UnityEngine;

/// <summary>
/// The tool panel. Its buy button opens confirm 14; the confirm's Yes ends in BuyThemeSuccess.
/// </summary>
public class ToolPanelController : MonoBehaviour {

	private static ToolPanelController s_instance;

	public static ToolPanelController Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<ToolPanelController>();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Unlocks the light theme for good, stops its countdown, and switches to it.
	/// </summary>
	public void BuyThemeSuccess()
	{
		PlayerPrefs.SetInt("LightThemeEnabled", 1);
		GameManager.Instance.lightThemeEnabled = 1;
		GameManager.Instance.StopLightThemeCD();

		// Skin 1 is the light theme.
		GameManager.list_skin[1] = 1;
		PlayerPrefs.SetInt("SkinList" + 1, 1);

		GameManager.THEME_TYPE = 1;
		PlayerPrefs.SetInt("ThemeType", GameManager.THEME_TYPE);
		TSUIController.Instance.UpdateThemeDisplay();

		TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_BUY_LIGHT_THEME);
	}
}
