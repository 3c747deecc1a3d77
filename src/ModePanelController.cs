/*
 * Shows chapter progress bars and keeps the hint button behind a one-hour cooldown that is
 * measured from a timestamp stored in PlayerPrefs. OnEnable resets the countdown, refreshes the
 * theme and fills each chapter's progress. It then compares the stored time with the current time.
 * If less than an hour has passed, the button is disabled and a coroutine counts the remaining
 * seconds down once per second. When the count reaches zero, or if the hour is already over, the
 * button is enabled and shows the localized hint text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModePanelController : MonoBehaviour {

	public static ModePanelController s_instance;

	/// <summary>
	/// init singleton class
	/// </summary>
	public static ModePanelController Instance
	{
		get
		{
			if( s_instance == null )
			{
				s_instance = FindObjectOfType<ModePanelController>();
			}
			return s_instance;
		}
	}

	public Text[] txt_ChapterPrg;
	public Image[] img_ChapterPrg;
	public Image[] img_ChapterLocker;

	public Text txt_DebugText;

	public Text txt_GetHintText;
	public Button btn_GetHintBtn;

	long countDownNum = 0;

	// Use this for initialization
	void Start () {
	}

	void OnEnable()
	{
		countDownNum = 0;
		TSUIController.Instance.UpdateThemeDisplay();

		RefreshChapterData();
		CheckCountDown();
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void GetHintBtenClick()
	{
		TSSoundController.Instance.PlaySound( TSSoundController.SOUND_TYPE.CLICK );
	}

	void CheckCountDown()
	{
		long diffTime = GetTimeOffset();

		if( diffTime < (60 * 60) )
		{
			btn_GetHintBtn.interactable = false;

			// Remaining seconds of the hour: if 1800 seconds have passed, 3600 − 1800 = 1800
			// remain.
			countDownNum = (60 * 60) - diffTime;
			// The coroutine is started and stopped by name because the string form of
			// StopCoroutine only ends coroutines that were started by name. Stopping first keeps
			// two loops from decrementing the same counter.
			StopCoroutine( "StartUpdateCountDownText" );
			StartCoroutine( "StartUpdateCountDownText" );
		}
		else
		{
			countDownNum = 0;
			btn_GetHintBtn.interactable = true;
            txt_GetHintText.text = LocalizationService.Instance.GetTextByKey("Hints");
		}
	}

	//取得時間間隔
	long GetTimeOffset()
	{
		long oldMillSecond = 0;
		string olddata = PlayerPrefs.GetString( "OldMillSecond" , "131666251749291991" );
		oldMillSecond = long.Parse( olddata );
		long newMillSecond = DateTime.Now.ToFileTime();
		long subMillSecond = newMillSecond-oldMillSecond;
		DateTime dt=DateTime.FromFileTime( subMillSecond );

		// Both stamps are file times in 100-nanosecond ticks, so dividing by 10,000,000 gives
		// whole seconds. For example, 18,000,000,000 ticks is 1800 seconds.
		long offsetSecond = subMillSecond/10000000 ;

		return offsetSecond;
	}

	void StartCountDown()
	{
			btn_GetHintBtn.interactable = false;

		PlayerPrefs.SetString( "OldMillSecond" , DateTime.Now.ToFileTime().ToString() );


		countDownNum = 60 * 60;
		StopCoroutine( "StartUpdateCountDownText" );
		StartCoroutine( "StartUpdateCountDownText" );
	}

	/// <summary>
	/// 更新時間內容
	/// </summary>
	/// <returns>The update count down text.</returns>
	IEnumerator StartUpdateCountDownText()
	{
		while( countDownNum > 0 )
		{
			yield return new WaitForSeconds( 1.0f );
			countDownNum--;
			// With 3599 seconds left, this reads 00:59:59.
			txt_GetHintText.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                countDownNum / 3600,
                countDownNum / 60 ,
				countDownNum % 60);
		}

		// 如果倒數結束
		if( countDownNum <= 0 )
		{
			btn_GetHintBtn.interactable = true;
			countDownNum = 0;
            txt_GetHintText.text = LocalizationService.Instance.GetTextByKey("Hints");
			StopCoroutine( StartUpdateCountDownText() );
		}
	}

	public void RefreshChapterData()
	{
		int[] I_grades = GameManager.Instance.s_aLastLevel;
		int I_count = 0;
		for( int i = 0 ; i < I_grades.Length ; i++ )
		{
			// Counts above 40 are clamped, so 52 shows 40/40 with a full bar, while 10 shows 10/40
			// with a quarter fill.
			if( I_grades[i] > 40 ){
				I_count = 40; 
			}else{
				I_count = I_grades[i];
			}
			txt_ChapterPrg[i].text = I_count + "/40";
			// Multiplying by 1.0f makes this a float division; integer division would give 0 for
			// every count below 40.
			img_ChapterPrg[i].fillAmount = I_count / (40 * 1.0f) ;
		}
	}

	public void GotoStart()
	{
		TSSoundController.Instance.PlaySound( TSSoundController.SOUND_TYPE.CLICK );
		StartCoroutine( StartGotoStart() );
	}

	IEnumerator StartGotoStart()
	{
		TSUIController.Instance.FadeCamera( 0 );
		yield return new WaitForSeconds( GameManager.Instance.fAnimationDuringTime * 2f );
		TSUIController.Instance.ShowMain( false );
	}

	public void Buy12Hints()
	{
	}

}
