/*
 * Star-rating panel with a lazily found singleton. On enable it hides every star image, plays the
 * move-in animations and keeps the rate button disabled until a star is picked. StarBtnClick
 * stores the chosen count and shows that many stars. RateBtnClick saves CanRate as 1, refreshes
 * the settings panel's rate button if that panel is active, sends four or more stars to Rate and
 * fewer to GotoEmail, sets GameManager.waitForRating, and then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePanelController : MonoBehaviour
{
	public Button[] btnStarGroup;
	public Image[] imgStarGroup;
	public Text txtRate;
	public Button btnRate;
	public GUIAnim m_BlackBg;
	public GUIAnim m_RatePanelGroup;

	public static RatePanelController s_instance;
	public static RatePanelController Instance
	{
		get
		{
			if (s_instance == null)
			{
				// The search runs only on first access or after the cached object is destroyed; if
				// no such object exists in the scene, it returns null.
				s_instance = GameObject.FindObjectOfType<RatePanelController>();
			}
			return s_instance;
		}
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Defaults to 5, but every star click overwrites it, and rating is only possible after a
	/// click.
	/// </summary>
	private int iStarCount = 5;
	void OnEnable()
	{
		TSUIController.Instance.UpdateThemeDisplay();

		// The loop is bounded by the button array but indexes the image array, so imgStarGroup
		// must be at least as long.
		for (int i = 0; i < btnStarGroup.Length; i++) 
		{
			imgStarGroup [i].transform.localScale = Vector3.zero;
		}

		m_BlackBg.MoveIn(GUIAnimSystem.eGUIMove.Self);
		m_RatePanelGroup.MoveIn(GUIAnimSystem.eGUIMove.Self);
		btnRate.interactable = false;
	}

	void OnDisnable()
	{
	}

	public void StarBtnClick(int btnIndex)
	{
		Debug.Log("xzz StarBtnClick ==  " + btnIndex);
		iStarCount = btnIndex;
		for (int i = 0; i < btnStarGroup.Length; i++) 
		{
			// btnIndex is a count, not an index: 3 shows images 0, 1 and 2 and hides the rest.
			if (i < btnIndex) 
			{
				imgStarGroup [i].transform.localScale = Vector3.one;
			}
			else
			{
				imgStarGroup [i].transform.localScale = Vector3.zero;
			}
		}

		btnRate.interactable = true;
	}

	public void RateBtnClick()
	{
		if (iStarCount >= 4) 
		{
			PlayerPrefs.SetInt("CanRate",  1);
			if (TSUIController.Instance.settingPanel.activeInHierarchy) 
			{
				SettingPanelController.Instance.updateRateBtn();
			}
			NorvaZoUtils.Instance.Rate();
		}
		else
		{
			PlayerPrefs.SetInt("CanRate",  1);
			if (TSUIController.Instance.settingPanel.activeInHierarchy) 
			{
				SettingPanelController.Instance.updateRateBtn();
			}
			NorvaZoUtils.Instance.GotoEmail("");		
		}
		GameManager.Instance.waitForRating = true;
		AnimationMoveOut();
	}

	public void CloseBtnClick()
	{
		AnimationMoveOut();
	}

	public void ClosePanel()
	{
		gameObject.SetActive(false);
	}
	void AnimationMoveOut()
	{
		m_BlackBg.MoveOut(GUIAnimSystem.eGUIMove.Self);
		m_RatePanelGroup.MoveOut(GUIAnimSystem.eGUIMove.Self);
		// Deactivation waits 0.1 seconds after the move-out animations start.
		Invoke("ClosePanel",0.1f);
	}
}
