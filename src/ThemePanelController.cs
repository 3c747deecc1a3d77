using System.Collections;
using UnityEngine;

/// <summary>
/// The theme list that holds the skin cells.
/// </summary>
public class ThemePanelController : MonoBehaviour {

	/// <summary>
	/// The selected tab.
	/// </summary>
	public static int itemType;

	public GUIAnim m_BlackBg;
	public GUIAnim m_ThemeGroup;

	// How long the out animation runs before the panel is turned off.
	private const float CLOSE_TIME = 0.5f;

	/// <summary>
	/// Plays the out animation, then turns the panel off.
	/// </summary>
	public void closeClick()
	{
		m_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
		m_ThemeGroup.MoveOut(GUIAnimSystem.eGUIMove.Self);
		StartCoroutine(ClosePanel());
	}

	private IEnumerator ClosePanel()
	{
		yield return new WaitForSeconds(CLOSE_TIME);
		gameObject.SetActive(false);
	}
}
