using UnityEngine;

/// <summary>
/// The guide: one page for each guide. ShowGuide(1), (2) and (3) show pages[0], [1] and [2].
/// </summary>
public class GuidePanelController : MonoBehaviour {

	public GameObject[] pages;

	private static GuidePanelController s_instance;

	public static GuidePanelController Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<GuidePanelController>();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Shows guide index (1-based) and hides the other pages.
	/// </summary>
	public void ShowPanelWithIndex(int index)
	{
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].SetActive(i == index - 1);
		}
	}

	/// <summary>
	/// The guide's own close button: the panel closes itself.
	/// </summary>
	public void closeClick()
	{
		gameObject.SetActive(false);
	}
}
