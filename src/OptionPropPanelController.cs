/*
 * Drives a pre-shot option panel. Each time it is enabled, it plays its move-in animations, clears
 * both toggles and switches their functions off, then shows the two prop counts and the free-video
 * count read from GameManager. The start button plays a sound, moves the panel out and asks
 * GamePanelController to refresh option status. The four shop buttons open the shop view on tabs 0
 * to 3, and watching a free video goes through GameManager before the remaining count is read
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionPropPanelController : MonoBehaviour
{
	public Toggle tog_Fuzhuxian;
	public Toggle tog_Jingxi;
	public Text txt_OptionProp;
	public Text txt_SublineCount;
	public Text txt_AccurateCount;
	public Text txt_freecount;
	public Image img_BlackBg;
	public Button Btn_Watchvideo;
	public GameObject watchVideoObject;
	public GameObject obj_ContentGroup;

	// Use this for initialization
	void Start () {

	}

	void OnEnable()
	{
		TSUIController.Instance.UpdateThemeDisplay();

		img_BlackBg.GetComponent<GUIAnim>().MoveIn(GUIAnimSystem.eGUIMove.Self);
		obj_ContentGroup.GetComponent<GUIAnim>().MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
		// Toggles are reset on every enable, and the matching switches are also turned off in
		// FunctionSwitchController, so a reopened panel always starts with both options off.
		tog_Fuzhuxian.isOn =false;
		tog_Jingxi.isOn =false;
		FunctionSwitchController.Instance.DoFuncSwitchOff("Toggle_fuzhuxian");
		FunctionSwitchController.Instance.DoFuncSwitchOff("Toggle_jingxi");
		RefreshPropText();
		RefreshFreeCountText();
	}

	void RefreshPropText()
	{
		txt_SublineCount.text = GameManager.Instance.GetPropCountByType( GameManager.PropType.PROP_SUBLINE).ToString();
		txt_AccurateCount.text = GameManager.Instance.GetPropCountByType( GameManager.PropType.PROP_ACCURATE).ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RefreshFreeCountText()
	{
		// The count is stored in the static GameManager.i_FreeCoinTime. A count of zero or less
		// hides the video object and disables its button, and the old text is left as it was.
		GameManager.i_FreeCoinTime = GameManager.Instance.GetFreeCoinTime();
		if( GameManager.i_FreeCoinTime > 0)
		{
			watchVideoObject.SetActive(true);
			txt_freecount.text = GameManager.i_FreeCoinTime.ToString();
			Btn_Watchvideo.interactable = true;
		}
		else
		{
			watchVideoObject.SetActive(false);
			Btn_Watchvideo.interactable = false;
		}

		// The game panel's own free-count display is refreshed after this one, including after
		// every watched video.
		GamePanelController.Instance.RefreshFreeCountText();
	}

	public void StartBtnClick()
	{
		TSSoundController.Instance.PlaySound( TSSoundController.SOUND_TYPE.FIRE_BALL);
		// This only starts the move-out animations; the object is deactivated only through
		// ClosePanel.
		AnimationMoveOut();
		GamePanelController.Instance.RefreshOptionStatus();
	}

	public void ShopBtnClick()
	{
		TSUIController.Instance.openShopView( 0);
	}

	public void BallBtnClick()
	{
		TSUIController.Instance.openShopView( 3);
	}

	public void ThemeBtnClick()
	{
		TSUIController.Instance.openShopView( 1);
	}

	public void ShooterBtnClick()
	{
		TSUIController.Instance.openShopView( 2);
	}

	public void WatchVideoBtnClick()
	{
		GameManager.Instance.WatchFreeVideo();
		RefreshFreeCountText();
	}

	public void ClosePanel()
	{
		gameObject.SetActive(false);
	}

	void AnimationMoveOut()
	{
		img_BlackBg.GetComponent<GUIAnim>().MoveOut(GUIAnimSystem.eGUIMove.Self);
		obj_ContentGroup.GetComponent<GUIAnim>().MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
	}
}
