/*
 * Drives the level-select screen. Each time the panel is enabled it unblocks input, rebuilds every
 * level button from the saved progress, checks for unclaimed page rewards, and plays an entrance
 * animation that scrolls to the page holding the last reached level. Pages sit side by side 750
 * units apart under one parent, and scrolling moves that parent to -currPageNum * 750. Picking a
 * level is a chain of calls: GotoGame records the level and plays the selection shot, then
 * StartGotoGameCoroutine plays the exit animation and opens the game screen. Going back uses
 * GotoMain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Page, scrolling and tween callbacks all share currPageNum. iTween reaches this component by
/// method name through the "onstart" and "oncomplete" keys, so renaming those methods breaks the
/// callbacks.
/// </summary>
public class LevelPanelController : MonoBehaviour {
	public GameObject obj_Page1;
	public GameObject obj_Page2;
	public GameObject obj_Halo;

	/// <summary>
	/// Written only by the CalTotalNum context-menu action, which sums the buttons over all pages.
	/// </summary>
	public int				iTotalLevelsNum = 0;
	public Text 			txt_currChapter;
	public GameObject[]		obj_LevelBtnPos;
	public Button			btn_LevelBtn;
	public Button			btn_NextBtn;
	public Button			btn_BackBtn;

	public GameObject obj_Point0;
	public GameObject obj_Point1;
	public GameObject obj_Point2;

	public GameObject 		obj_ShootBall;
	public Transform 		tran_Shooter;

	//Scrolled to UI
	public GameObject[] 	obj_Level_Pages;
	public GameObject 		obj_Level_Pages_Parent;
	public GameObject 		obj_LevelMaskPanel;
	public Text				txt_CurrLevelMark;
	public Image			RedPoint;
	/// <summary>
	/// Zero-based index of the page now shown. It sets both the parent's scroll position and the "n
	/// / total" page mark.
	/// </summary>
	public int 				currPageNum;

	//Ranking ArchieveButton

	public GUIAnim 			ArchieveObject;
	public Button			ArchieveButton;
	/// <summary>
	/// Whether the achievement group is moved in. ArchieveClick flips it on each call.
	/// </summary>
	private bool 			m_Bottom_IsOn = false;

	public GameObject RankingObject;
	public GameObject TaskObject;
	public GameObject MaskObject;

	public GameObject Sight;
	public GameObject Ball;


	public Image			img_Cover;

	public static LevelPanelController s_instance;

	/// <summary>
	/// Lazily looks up the scene instance the first time it is used and caches it in s_instance.
	/// </summary>
	public static LevelPanelController Instance
	{
		get
		{
			if(s_instance == null)
			{
				s_instance = FindObjectOfType<LevelPanelController>();
			}
			return s_instance;
		}
	}

	void Start()
	{
		TSAppEventTrackerController.Instance.LogEventBehavior (TSAppEventTrackerController.LOG_INTOLEVEL_SELECT, string.Empty, string.Empty, string.Empty);
	}

	/// <summary>
	/// Runs on every activation, so the buttons, page and tweens are rebuilt each time the screen
	/// comes back from the game or main menu.
	/// </summary>
	void OnEnable()
	{
		EnableClickEvent ();

		// Setting up to a zero vector resets the shooter's aim before a new selection.
		tran_Shooter.up = new Vector3(0f,0f,0f);

		InitLevelPanel();
		TSUIController.Instance.UpdateThemeDisplay();
		ShowLevelMaskPanel();
		GameManager.Instance.RefreshGoldText();
		checkTask();
		// Started last, so the scroll inside it works on pages InitLevelPanel has already laid
		// out.
		StartCoroutine( LevelStartAni() );
	}

	/// <summary>
	/// Slides the mask and back button in, starts the sight animation, then slides the ranking and
	/// task buttons in after 0.2s. After another 0.3s it scrolls to the page of the last reached
	/// level.
	/// </summary>
	IEnumerator LevelStartAni()
	{
		
		GameManager.Instance.ShowGoldGroup();

		Color ballColor = Ball.GetComponent<Image>().color;
		ballColor.a = 1.0f;
		Ball.GetComponent<Image>().color = ballColor;


		iTween.MoveTo(MaskObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal",true,"position", new Vector3(0f,0f,0f), "time", 0.5f));
		iTween.MoveTo(btn_BackBtn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal",true,"position", new Vector3(-295f,602,0f), "time", 0.5f));
		Sight.GetComponent<Animator>().SetBool("PrepareAnimation",true);
		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(RankingObject, iTween.Hash("easeType", iTween.EaseType.linear, "isLocal",true,"position", new Vector3(-276f,-372f,0f), "time", 0.4f));
		iTween.MoveTo(TaskObject, iTween.Hash("easeType", iTween.EaseType.linear, "isLocal",true,"position", new Vector3(276f,-372f,0f), "time", 0.4f));

		yield return new WaitForSeconds(0.3f);

		// Stays true only if no page bound reaches the last level. The panel then falls back to
		// the final page.
		bool isClear = true;
		for(int i = 0 ; i < GameManager.Instance.Chapter1_PageLevels.Length;++i)
		{
			// Chapter1_PageLevels holds each page's upper level bound, so the first bound at or
			// above the last level picks its page. With bounds {20, 40, 60} and last level 25, i =
			// 1 and the panel scrolls to the second page.
			if(GameManager.Instance.s_aLastLevel[0] <= GameManager.Instance.Chapter1_PageLevels[i])
			{
				Debug.Log("dbg ShowLevelSelect =="+i);
				MoveToPage(i);
				isClear = false;
				break;
			}
		}

		if( isClear )
		{
			MoveToPage(GameManager.Instance.Chapter1_PageLevels.Length -1);
		}
		txt_CurrLevelMark.CrossFadeAlpha(100f,0.5f,false);

	}

	/// <summary>
	/// Reverse of LevelStartAni: it moves the mask and back button off screen and fades the page
	/// mark. After 0.1s it slides the ranking and task buttons out over 0.4s, so it ends about 0.5s
	/// after it starts.
	/// </summary>
	IEnumerator LevelEndAni()
	{
		GameManager.Instance.HideGoldGroup();


		iTween.MoveTo(MaskObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal",true,"position", new Vector3(0f,1188f,0f), "time", 0.4f));
		iTween.MoveTo(btn_BackBtn.gameObject, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal",true,"position", new Vector3(-295f,1165f,0f), "time", 0.4f));

		Sight.GetComponent<Animator>().SetBool("WithdrawAnimation",true);
		txt_CurrLevelMark.CrossFadeAlpha(0f,0.4f,true);
		yield return new WaitForSeconds(0.1f);

		iTween.MoveTo(RankingObject, iTween.Hash("easeType", iTween.EaseType.linear, "isLocal",true,"position", new Vector3(-770f,-372f,0f), "time", 0.4f));
		iTween.MoveTo(TaskObject, iTween.Hash("easeType", iTween.EaseType.linear, "isLocal",true,"position", new Vector3(770f,-372f,0f), "time", 0.4f));


	}



	/// <summary>
	/// Editor-only tool that sums every page's buttons into iTotalLevelsNum.
	/// </summary>
	[ContextMenu("CalTotalNum")]
	public void 	CalTotalNum()
	{
		int levelCount = 0;
		for(int i = 0; i < obj_Level_Pages.Length; ++i)
		{
			LevelPageProperty temp_LevelProperty = obj_Level_Pages[i].GetComponent<LevelPageProperty>();
			levelCount += temp_LevelProperty.obj_Levels.Length;
		}
		iTotalLevelsNum = levelCount;
	}


	/// <summary>
	/// Shows RedPoint when at least one page has every level at status 2 and its list_task entry is
	/// still 0. Otherwise the point stays hidden.
	/// </summary>
	public void checkTask()
	{
		
		RedPoint.gameObject.SetActive(false);
		for ( int i = 0; i < GameManager.Instance.Chapter1_PageLevels.Length ; i++ )
		{
			// Set false as soon as any level on the page is below status 2.
			bool isClaer = true;
			int pageStart = 0;
			if( i > 0 )
			{
				// Page i covers status indices from the previous page's bound up to its own. With
				// bounds {20, 40}, page 1 checks indices 20 to 39.
				pageStart = GameManager.Instance.Chapter1_PageLevels[i-1];
			}

			for(int j = pageStart; j < GameManager.Instance.Chapter1_PageLevels[i] ; j ++)
			{
				if (GameManager.Instance.s_aLevelStatus[0][j]!= 2)
				{
					isClaer = false;
				}

			}

			// One qualifying page is enough. Later pages can turn the point on but never off.
			if (isClaer && GameManager.list_task[i] == 0)
			{
				RedPoint.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Editor-only tool that lays pages out 750 apart and numbers all buttons from 1 across pages,
	/// in page then button order.
	/// </summary>
	[ContextMenu("ArrayLevels")]
	public void ArrayLevels()
	{
		int level = 0;
		for(int i  = 0; i < obj_Level_Pages.Length ; ++ i)
		{
			obj_Level_Pages[i].SetActive(true);
			Vector3 tempInitPos = obj_Level_Pages[i].transform.localPosition;
			obj_Level_Pages[i].transform.localPosition = new Vector3(i * 750f, tempInitPos.y, tempInitPos.z);
			LevelPageProperty temp_pageproperty = obj_Level_Pages[i].GetComponent<LevelPageProperty>();

			for(int j = 0; j < temp_pageproperty.obj_Levels.Length; ++j)
			{
				level++;
				Button btnTem = temp_pageproperty.obj_Levels[j].GetComponent<Button>();
				// InitLevelPanel, PlaySelectAni and TestUpdateStatus all int.Parse this label, so
				// labels must stay plain numbers.
				btnTem.name = "LevelBtn ("+level+")";
				btnTem.GetComponent<LevelBtnController>().txt_Level.text = level.ToString();
				btnTem.GetComponent<LevelBtnController>().GetComponent<Button>().enabled = true;
 
			}
		}
	}



	/// <summary>
	/// Editor-only tool that applies each button's saved status, using its label minus 1 as the
	/// status index.
	/// </summary>
	[ContextMenu("TestUpdateStatus")]
	public void TestUpdateStatus()
	{
		for(int i  = 0; i < obj_Level_Pages.Length ; ++ i)
		{
			obj_Level_Pages[i].SetActive(true);
			LevelPageProperty temp_pageproperty = obj_Level_Pages[i].GetComponent<LevelPageProperty>();

			for(int j = 0; j < temp_pageproperty.obj_Levels.Length; ++j)
			{
				Button btnTem = temp_pageproperty.obj_Levels[j].GetComponent<Button>();
				btnTem.GetComponent<LevelBtnController>().UpdateLevelBtnStatus(GameManager.Instance.s_aLevelStatus[0][int.Parse(btnTem.GetComponent<LevelBtnController>().txt_Level.text) - 1]);
			}
		}
	}

	void Update()
	{
	}

	public void ShowLevelMaskPanel()
	{
		txt_CurrLevelMark.gameObject.SetActive(true);
	}

	public void HideLevelMaskPanel()
	{
		txt_CurrLevelMark.gameObject.SetActive(false);
	}

	/// <summary>
	/// iLevel is zero-based: GotoGame(4) stores 4 as currentLevel and animates the button labelled
	/// "5".
	/// </summary>
	public void GotoGame(int iLevel)
	{
		GameManager.Instance.currentLevel = iLevel;
		HideLevelMaskPanel();
		// Only starts the selection shot. The scene switch waits for StartGotoGameCoroutine.
		PlaySelectAni(iLevel + 1);
	}

	/// <summary>
	/// Works on the current page only. Other buttons shrink to zero and are then deactivated, while
	/// a ball is fired at the matching button and the shooter turns toward it.
	/// </summary>
	void PlaySelectAni(int iLevel)
	{

		GameObject currObj = obj_Level_Pages[currPageNum];
		GameObject[] levels = currObj.GetComponent<LevelPageProperty>().obj_Levels;
		for (int i = 0; i < levels.Length; i++)
		{
			if (levels[i].GetComponent<LevelBtnController>().txt_Level.text != iLevel.ToString())
			{
				// The button is passed as oncompleteparams, so HideOtherLevelBtns gets the object
				// to deactivate. InitLevelPanel reactivates it and resets its scale on the next
				// enable.
				iTween.ScaleTo(levels[i].gameObject, iTween.Hash
				("local", true
					, "scale", Vector3.zero
					, "time", 0.2f
					, "oncomplete", "HideOtherLevelBtns"
					, "oncompletetarget", gameObject
					, "oncompleteparams", levels[i].gameObject
					, "easetype", iTween.EaseType.easeInBack));
			}
			else
			{
				LevelBtnController lbc = levels[i].GetComponent<LevelBtnController>();
				lbc.HideSaw();

				// The ball is parented next to the shooter and placed at its local position, so it
				// starts where the shooter is drawn.
				GameObject shotBall = Instantiate(obj_ShootBall, tran_Shooter.parent);
				shotBall.transform.localPosition = tran_Shooter.localPosition;
				shotBall.GetComponent<Rigidbody2D>().AddForce(((levels[i].transform.position - tran_Shooter.position).normalized)*10000);

				// Z is dropped so the shooter only turns in the screen plane, facing the chosen
				// button.
				tran_Shooter.up = new Vector3((levels[i].transform.position - tran_Shooter.position).x
					,(levels[i].transform.position - tran_Shooter.position).y, 0f );
			}
		}
	}

	void HideOtherLevelBtns(GameObject obj)
	{
		obj.SetActive(false);
	}

	/// <summary>
	/// Runs both coroutines at once. The exit animation plays while StartGotoGame waits.
	/// </summary>
	public void StartGotoGameCoroutine()
	{
		StartCoroutine(LevelEndAni());

		StartCoroutine(StartGotoGame(GameManager.Instance.currentLevel));
	}

	IEnumerator StartGotoGame(int iLevel)
	{
		// 0.6s is longer than LevelEndAni's roughly 0.5s, so the game screen opens after the exit
		// tween.
		yield return new WaitForSeconds(0.6f);

		TSUIController.Instance.ShowGame(GameManager.Instance.currentChapter, iLevel);
		GameManager.Instance.iLoseTimes = 0;
		yield return 1;
	}

	/// <summary>
	/// Compares each button's numeric label with the chapter's last reached level. Higher labels
	/// are locked, the equal one is current and sets currPageNum, lower ones show their saved
	/// result.
	/// </summary>
	public void InitLevelPanel()
	{
		// currPageNum starts at 0 and stays there if no label equals the last level.
		int currLevel = GameManager.Instance.s_aLastLevel[GameManager.Instance.currentChapter];
		int currMaxLevel = GameManager.Instance.designLevel[GameManager.Instance.currentChapter];
		currPageNum = 0;
		Vector3 tempInitPos;
		for (int i = 0; i < obj_Level_Pages.Length; i++)
		{
			tempInitPos = obj_Level_Pages[i].transform.localPosition;
			obj_Level_Pages[i].transform.localPosition = new Vector3(i * 750f, tempInitPos.y, tempInitPos.z);

			LevelPageProperty temp_pageproperty = obj_Level_Pages[i].GetComponent<LevelPageProperty>();
			for (int j = 0; j < temp_pageproperty.obj_Levels.Length; ++j)
			{
				temp_pageproperty.obj_Levels[j].SetActive(true);
				temp_pageproperty.obj_Levels[j].transform.localScale = Vector3.one;
				LevelBtnController temp_btnController = temp_pageproperty.obj_Levels[j].GetComponent<LevelBtnController>();
				int tempLevel = int.Parse(temp_btnController.txt_Level.text);
				// A locked button has its Button component disabled, so it cannot be clicked.
				if (currLevel < tempLevel)
				{
					temp_btnController.ShowPanelWithIndex(LevelBtnController.PANEL_CANNOT);
					temp_btnController.txt_Level.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);
					temp_btnController.txt_Level.GetComponent<Text>().color = GameDataController.Instance.GetCurrThemeColor(2);
					temp_btnController.GetComponent<Button>().enabled = false;
				}
				else if (currLevel == tempLevel)
				{
					temp_btnController.ShowPanelWithIndex(LevelBtnController.PANEL_CURR);
					temp_btnController.ShowSaw();
					currPageNum = i;
					temp_btnController.txt_Level.transform.localScale = Vector3.one * 1.0f;
					temp_btnController.GetComponent<Button>().enabled = true;
				}
				else if (currLevel > tempLevel)
				{
					temp_btnController.txt_Level.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
					temp_btnController.GetComponent<Button>().enabled = true;
					// A star value of 1 shows the skip panel in place of the saved status.
					if(GameManager.Instance.s_aLevelStars[0][tempLevel -1] == 1)
					{
						temp_btnController.UpdateLevelBtnStatus(LevelBtnController.PANEL_SKIP);
					}
					else
					{
						temp_btnController.UpdateLevelBtnStatus(GameManager.Instance.s_aLevelStatus[0][tempLevel - 1]);
					}
					temp_btnController.ShowSaw();
				}
			}
		}
		// Jumps the parent to the current page at once, without a tween. LevelStartAni later
		// animates to the page it picks.
		tempInitPos = obj_Level_Pages_Parent.transform.localPosition;
		obj_Level_Pages_Parent.transform.localPosition = new Vector3(-currPageNum * 750f, tempInitPos.y, tempInitPos.z);
		// Example: currPageNum 1 with 5 pages gives "2 / 5".
		txt_CurrLevelMark.text = (currPageNum + 1).ToString() + " / " + obj_Level_Pages.Length.ToString();
	}

	/// <summary>
	/// FingerEvent is switched off and the cover image is shown, so input is blocked on two levels.
	/// EnableClickEvent undoes both.
	/// </summary>
	public void DisableClickEvent()
	{
		this.gameObject.GetComponent<FingerEvent>().enabled = false;
		img_Cover.gameObject.SetActive (true);
	}

	public void EnableClickEvent()
	{
		this.gameObject.GetComponent<FingerEvent>().enabled = true;
		img_Cover.gameObject.SetActive (false);
	}

	public void LeaderBoardBtnClick()
	{
		TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
		if (NorvaZoUtils.Instance.isTapTap)
		{
			TSUIController.Instance.ShowTip(LocalizationService.Instance.GetTextByKey("Wait"), true);
		}
		else
		{
			NorvaZoUtils.Instance.ShowLeaderBoard();
		}
		// Set in both branches, whether or not the leaderboard was shown.
		GameManager.Instance.waitForAds = true;
	}



	/// <summary>
	/// 0 pages left and 1 pages right. Any other value does nothing, and a move past the first or
	/// last page is ignored.
	/// </summary>
	public void MoveToNextPage(int iDir)
	{
		TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.SCROLL);
		if (iDir == 0) // left
		{
			if (currPageNum > 0)
			{
				currPageNum--;
				{
					Debug.Log("dbg  currPageNum ==  "+currPageNum);
					iTween.MoveTo(obj_Level_Pages_Parent, iTween.Hash("easeType", iTween.EaseType.easeInOutQuart
						, "isLocal", true
						, "onstart", "MoveNextPageAnimationStart"
						, "onstarttarget", gameObject
						, "oncomplete", "MoveNextPageAnimationEnd"
						, "oncompletetarget", gameObject
						, "position", new Vector3(-currPageNum * 750f, obj_Level_Pages_Parent.transform.localPosition.y, obj_Level_Pages_Parent.transform.localPosition.z)
						, "time", 0.2f));
				}
			}
		}
		else if (iDir == 1) // right
		{
			if (currPageNum < obj_Level_Pages.Length - 1)
			{
				currPageNum++;
				{
					Debug.Log("dbg  currPageNum ==  "+currPageNum);
					iTween.MoveTo(obj_Level_Pages_Parent, iTween.Hash("easeType", iTween.EaseType.easeInOutQuart
						, "isLocal", true
						, "onstart", "MoveNextPageAnimationStart"
						, "onstarttarget", gameObject
						, "oncomplete", "MoveNextPageAnimationEnd"
						, "oncompletetarget", gameObject
						, "position", new Vector3(-currPageNum * 750f, obj_Level_Pages_Parent.transform.localPosition.y, obj_Level_Pages_Parent.transform.localPosition.z)
						, "time", 0.2f));
				}
			}
		}
	}

	/// <summary>
	/// Sets the page without range checks. It tweens over 0.4s, twice the arrow scrolling time.
	/// </summary>
	public void MoveToPage(int page)
	{
		TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.SCROLL);
		currPageNum = page;
		{
			iTween.MoveTo(obj_Level_Pages_Parent, iTween.Hash("easeType", iTween.EaseType.easeInOutQuart
				, "isLocal", true
				, "onstart", "MoveNextPageAnimationStart"
				, "onstarttarget", gameObject
				, "oncomplete", "MoveNextPageAnimationEnd"
				, "oncompletetarget", gameObject
				, "position", new Vector3(-currPageNum * 750f, obj_Level_Pages_Parent.transform.localPosition.y, obj_Level_Pages_Parent.transform.localPosition.z)
				, "time", 0.4f));
		}
	}

	/// <summary>
	/// iTween "onstart" callback. It locks every button tagged LevelBtn during the scroll so taps
	/// do not land mid-slide.
	/// </summary>
	void MoveNextPageAnimationStart()
	{
		// FindGameObjectsWithTag returns only active objects, so buttons hidden by PlaySelectAni
		// are skipped.
		GameObject[] btns = GameObject.FindGameObjectsWithTag("LevelBtn");
		for (int i = 0; i < btns.Length; i++)
		{
			btns[i].GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// iTween "oncomplete" callback. It unlocks the buttons and refreshes the page mark once the
	/// scroll ends.
	/// </summary>
	void MoveNextPageAnimationEnd()
	{
		GameObject[] btns = GameObject.FindGameObjectsWithTag("LevelBtn");
		for (int i = 0; i < btns.Length; i++)
		{
			btns[i].GetComponent<Button>().interactable = true;
		}
		txt_CurrLevelMark.text = (currPageNum + 1).ToString() + " / " + obj_Level_Pages.Length.ToString();
	}

	void EnableBtns()
	{
		btn_BackBtn.interactable = true;
	}

	void DisableBtns()
	{
		btn_BackBtn.interactable = false;
	}

	/// <summary>
	/// Same pattern as starting a game: the exit animation and the delayed switch run together.
	/// </summary>
	public void GotoMain()
	{
		TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK_REVERSE);
		StartCoroutine(LevelEndAni());
		StartCoroutine(StartGotoMain());
	}

	/// <summary>
	/// After 0.5s it shows the main screen and deactivates this panel, so OnEnable runs again on
	/// the next visit.
	/// </summary>
	IEnumerator StartGotoMain()
	{
		yield return new WaitForSeconds(0.5f);

		TSUIController.Instance.ShowMain(false);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Spawns a halo under trans. Every child with a GUIAnim is tinted with theme colour 3 and
	/// starts its move-out animation.
	/// </summary>
	public void DisplayBeatenLevelHalo(Transform trans)
	{
		GameObject GOHalo = Instantiate(obj_Halo, trans);
		GOHalo.transform.localPosition = Vector3.zero;
		Transform[] lightingTrans = GOHalo.GetComponentsInChildren<Transform>();
		foreach (Transform childTrans in lightingTrans)
		{
			if(childTrans.GetComponent<GUIAnim>())
			{
				childTrans.GetComponent<Image>().color = GameDataController.Instance.GetCurrThemeColor(3);
				childTrans.GetComponent<GUIAnim>().MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
			}
		}
	}
		
	/// <summary>
	/// Each click flips m_Bottom_IsOn and moves the achievement group in or out to match.
	/// </summary>
	public	void ArchieveClick()
	{
		m_Bottom_IsOn = !m_Bottom_IsOn;

		if (m_Bottom_IsOn)
		{
			ArchieveObject.MoveIn(GUIAnimSystem.eGUIMove.SelfAndChildren);
		}
		else
		{
			ArchieveObject.MoveOut(GUIAnimSystem.eGUIMove.SelfAndChildren);
		}
	}
				
	private void EnableArchieveButton()
	{
		ArchieveButton.interactable = true;
	}
	
	private void DisableArchieveButton()
	{
		ArchieveButton.interactable = false;
	}
	
	public	void taskClick()
	{
		TSUIController.Instance.ShowTask();
	}

	
}
