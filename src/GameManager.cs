/*
 * Holds the game's saved progress, currencies, timers and ad pacing in one scene-wide manager, and
 * drives the flow from one level to the next. Awake loads everything from PlayerPrefs: the level
 * arrays come as JSON through InitPrefData, and counters get their daily resets. Start then picks
 * the level or menu to open, and Update counts down the gift and light-theme timers against
 * deadlines held as Unix seconds. A finished level goes through CheckForWin, which saves progress
 * with UpdateScores, may show an ad, and then hands off to the game panel; NextBtnClick loads the
 * next level prefab by name. Several methods are reached only by name through Invoke or
 * SendMessage, so renaming them breaks those calls without a compile error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GoogleMobileAdsMediationTestSuite.Api;
using System.Globalization;

/// <summary>
/// One instance is expected in the scene. Instance finds it on first use, and Start keeps its
/// object alive across scene loads.
/// </summary>
public class GameManager : MonoBehaviour {


	/// <summary>
	/// When false, Awake turns off Unity's debug logger for the whole run.
	/// </summary>
	public bool bIsDebug;

	public delegate void OnShareSuccess(string platform);

	public delegate void OnShareCancel(string platform);

	/// <summary>
	/// Picks which of the two prop counters AddPropCount, SubPropCount and GetPropCountByType read
	/// and which PlayerPrefs key they save to.
	/// </summary>
	public enum PropType
	{
		PROP_SUBLINE, PROP_ACCURATE
	};
	public enum GetCurrentColorKey { BALL = 3 };
	/// <summary>
	/// These are the values stored per level in s_aLevelStatus. An unplayed level holds -1
	/// (COIN_STATUS_3), and UpdateLevelStatus only ever raises a stored value, so 2 (COIN_STATUS_0)
	/// is the top. Start treats a chapter as finished only when every level holds COIN_STATUS_0.
	/// </summary>
	public const int COIN_STATUS_3 = -1, COIN_STATUS_2 = 0, COIN_STATUS_1 = 1, COIN_STATUS_0 = 2;


	
	/// <summary>
	/// Saved under lights_total_score; this class only loads it and writes it back.
	/// </summary>
	public int s_iTotalScore;
	/// <summary>
	/// Best score per chapter, with -1 meaning none. When nothing is saved, InitPrefData builds one
	/// slot per chapter.
	/// </summary>
	public int[] s_aBestScore = {-1};
	/// <summary>
	/// One-based number of the next level to play, per chapter. Winning zero-based level 4 raises
	/// it to 6, and Start then opens index 6 - 1 = 5.
	/// </summary>
	public int[] s_aLastLevel = {1};
	/// <summary>
	/// One int per level per chapter. UpdateLevelStars only writes 2 here, and ReportScore counts
	/// the entries equal to 2.
	/// </summary>
	public List<int[]> s_aLevelStars = new List<int[]>();
	/// <summary>
	/// One coin status per level per chapter, taking the COIN_STATUS values.
	/// </summary>
	public List<int[]> s_aLevelStatus = new List<int[]>();
	// The level's status before the last win saved the new one; the win panel pays the coins above it.
	public int iLevelStatusBeforeWin = -1;

	/// <summary>
	/// Number of levels in each chapter. Its length is the chapter count, and it sizes every
	/// per-chapter array as well as the per-level lose keys reset in Awake.
	/// </summary>
	public int[] designLevel = { 40 };

	/// <summary>
	/// Reset to 0 by StartNextBtnClick when play moves on to a new level.
	/// </summary>
	public int iLoseTimes;
	
	/// <summary>
	/// Saved positions of moving blocks. Before each new level loads, every entry is set to zero
	/// rather than removed, so the list keeps its length.
	/// </summary>
	public List<Vector3> list_moveBlock_Vec = new List<Vector3>();


	/// <summary>
	/// Set back to true whenever the next level is loaded.
	/// </summary>
	public bool is_canTouch = true;

	/// <summary>
	/// Awake sets these thresholds again to the same numbers, so values edited in the inspector are
	/// replaced at startup.
	/// </summary>
	public int needStar1 = 36;  
	public int needStar2 = 32;  
	public int needStar3 = 30;  
	public int needAdsCnt1 = 45;   
	public int needAdsCnt2 = 95;

	public GameObject levelParent;
	/// <summary>
	/// Level prefabs. BackupLevelName refills this array from levelsname1, and UpdateLevelsName
	/// reads the copy held by gamenames.
	/// </summary>
	public GameObject[] levels1;

	/// <summary>
	/// Level prefab names in play order. InstantiateNewLevel loads levels/&lt;name&gt; by the
	/// zero-based level index, so reordering this array reorders the game.
	/// </summary>
	public string[] levelsname1;

	/// <summary>
	/// Scratch copy filled by LoadLevelsName, for comparing with levelsname1 in the inspector.
	/// </summary>
	public string[] testname1;
	/// <summary>
	/// Filled by CheckLevelName with the prefab loaded for each name. A null entry means Resources
	/// found nothing under that name.
	/// </summary>
	public GameObject[] checkLevels1;
	

	/// <summary>
	/// Its length sets how many list_task flags Awake reads.
	/// </summary>
	public int[] Chapter1_PageLevels;

	public bool bPage1 = true;

	/// <summary>
	/// Loaded in Awake from ForeverHintPrice, then lowered to the saved sale price while a hint
	/// sale is running.
	/// </summary>
	public int i_HintPrice = 100;
	public int SKIPLEVEL_COST = 200;


	/// <summary>
	/// Another GameManager whose levels1 array UpdateLevelsName copies names from.
	/// </summary>
	public GameManager gamenames;


	/// <summary>
	/// Built-in ordered level list. OfficeLevelsName copies it into levelsname1, so a name's
	/// position here becomes its zero-based level index. The page comments only group the entries
	/// for reading.
	/// </summary>
	private string[] backUpLevelNames = {
		//Tutorial levels
		 "Level_1_1",
         "Level_1_2",
         "Level_1_3",
         "Level_1_6",
         "Level_1_25",
         "Level_1_x8",
         "Level_1_x9",
         "Level_1_x12",
         "Level_1_x18",
         "Level_1_x16",
         "Level_1_x19",
         "Level_1_x24",
         "Level_1_13",
         "Level_1_23",
         "Level_1_9",
         "Level_1_x46",
         "Level_1_x49",
         "Level_1_x50",
         "Level_1_x52",
         "Level_1_22-17",
         "Level_1_12",
         "Level_1_x53-1",
         "Level_1_x53-2",
         "Level_1_x53-5",
         "Level_1_19",
         "Level_1_x54-1",
         "Level_1_x54-4",
         "Level_1_x54-5",


        // Page 1 
        "Level_1_x41",
         "Level_1_x5",
         "Level_1_20",
         "Level_1_34",
         "Level_1_5",
         "Level_1_4",
         "Level_1_x7",
         "Level_1_15",
         "Level_1_8",
         "Level_1_11",
         "Level_1_10",
         "Level_1_x20",
         "Level_1_7",
         "Level_1_18",
         "Level_1_17",
         "Level_1_16",
         "Level_1_x47",
         "Level_1_24",
         "Level_1_21",
         "Level_1_28",
         "Level_1_26",
         "Level_1_x48",
         "Level_1_31",
         "Level_1_29",
         "Level_1_30",
         "Level_1_27",
         "Level_1_x56-hard-7-switch",
         "Level_1_x4",
         "Level_1_x22",
         "Level_1_33",
         "Level_1_x25",
         "Level_L_2",
         "Level_1_x28",
         "Level_1_32",
         "Level_1_x53-3",
         "Level_1_x21",
         "Level_L_3",
         "Level_1_x29",
         "Level_1_x40",
         "Level_1_x45",
         "Level_1_x51",
         "Level_L_5",
         "Level_1_x42",
         "Level_1_x44",
         "Level_1_x43",
         "Level_1_x53-4",
         "Level_L_4",
         "Level_1_x54-3",
         "Level_1_x54-2",
         "Level_L_1",
         "Level_L_10",
         "Level_L_7",
         "Level_L_8",
         "Level_L_9",
         "Level_L_6",
         "Level_1_x56-normal-5",


        // Page 2 
        "Level_L_15",
         "Level_L_11",
         "Level_L_13",
         "Level_L_16",
         "Level_L_17",
         "Level_L_12",
         "Level_L_18",
         "Level_L_19",
         "Level_L_20",
         "Level_L_28",
         "Level_L_14",
         "Level_L_25",
         "Level_L_33",
         "Level_L_29",
         "Level_L_34",
         "Level_L_22",
         "Level_L_32",
         "Level_L_30",
         "Level_L_35",
         "Level_L_37",
         "Level_L_26",
         "Level_L_38",
         "Level_L_41",
         "Level_L_40",
         "Level_L_39",
         "Level_L_21",
         "Level_L_42",
         "Level_L_43",
         "Level_L_44",
         "Level_L_51_Easy_1",
         "Level_L_24",
         "Level_L_50",
         "Level_L_49",
         "Level_L_46",
         "Level_L_47",
         "Level_L_23",
         "Level_L_48",
         "Level_L_52_ Middle_1_FS",
         "Level_L_53_Middle_2_Move",
         "Level_L_45",
         "Level_L_27",
         "Level_L_54_Easy_1",
         "Level_L_55_Hard_4_shoot",
         "Level_L_62_Hard_3_Move",
         "Level_L_56_Easy_1_shoot",


        // Page 3 
        "Level_L_31",
         "Level_L_57_Middle_2_FS",
         "Level_L_63_Hard_1",
         "Level_L_64_Easy_1",
         "Level_L_58_Middle_2_FS",
         "Level_L_36",
         "Level_L_69_Hard_3",
         "Level_L_65_Easy_0",
         "Level_L_59_Middle_2_KG",
         "Level_L_70_Hard_3",
         "Level_L_67_Easy_1",
         "Level_L_60_MIddle_1_Move",
         "Level_L_73_HardCircle_2",
         "Level_L_68_Easy_1",
         "Level_L_61_MIddle_1",
         "Level_L_66_Middle_1",
         "Level_L_71_EasyStar_1",
         "Level_L_75_MiddleCircle_1",
         "Level_L_78_Hard_1",
         "Level_L_72_EasyCircle_0",
         "Level_L_76_MiddleTriangular_3",
         "Level_L_79_Hard_2",
         "Level_L_74_EasyStar_0",
         "Level_L_77_MiddleTriangular_1",
         "Level_L_80_Hard_2",
         "Level_L_85_Easy_Switch_2",
         "Level_L_81_Middle_1",
         "Level_L_87_Hard_2",
         "Level_L_86_Easy_3",
         "Level_L_82_MiddleCircle_3",
         "Level_L_84_Middle_Switch_2",

        // Page 4 
        "Level_L_91_Middle_3",
         "Level_L_92_Middle_2",
         "Level_L_83_Middle_2",
         "Level_L_89_Middle_2",
         "Level_L_88_Middle_0",
         "Level_L_90_Middle_2",
         "Level_L_93_Middle_3",
         "Level_L_94_Middle_4",
         "Level_L_95_Easy_1",
         "Level_L_98_Easy_Fengshan",
         "Level_L_96_Easy_1",
         "Level_L_97_Easy_3",
         "Level_L_99_Middle_4",
         "Level_L_100_Easy_1",
         "Level_L_102_Middle_2",
         "Level_L_101_Hard_5",
         "Level_L_103_Middle_4",
         "Level_L_105_Easy_1",
         "Level_L_104_Hard_3",
         "Level_L_106_Easy_FireEmitter_1",
         "Level_L_108_Easy_Fengshan",
         "Level_L_107_Middle_MoveBlock_3",
         "Level_L_109_Middle_moveAndSwitch",
         "Level_L_113_Easy_0_switch",
         "Level_L_110_Middle_4_switch",
         "Level_L_115_easy_0_fengshan",
         "Level_L_116_easy_3",
         "Level_L_111_Middle_4_switch",
         "Level_L_121_Easy_0_switchFengshan",
         "Level_L_122_Easy_1_switchFengshan",
         "Level_L_112_Middle_2_switch",
         "Level_L_123_Middle_2_Fengshan_roate",
         "Level_L_124_Middle_1_Fengshan_roate",
         "Level_L_114_Middle_3_switch",
         "Level_L_125_Easy_1_Fengshan_fade",
         "Level_L_126_Middle_2_Fengshan_saw",
         "Level_L_128_Hard_3_Move_fade",
         "Level_L_127_Easy_1_Move_fade",
         "Level_L_133_Middle_3_Fengshan_FireEmitter",
         "Level_L_129_Hard_3_TouchMove_Roate",
         "Level_L_134_Middle_3_Fengshan_FireEmitter",
         "Level_L_130_Hard_2_TouchMove_Roate",
         "Level_L_131_Hard_3_TouchMove_Move",
         "Level_L_132_Hard_3_TouchMove_Move",
	};

	public GameObject laserSys2D;

	/// <summary>
	/// Start looks up the panels under this canvas by their exact child names.
	/// </summary>
	public Canvas mainCanvas;

	/// <summary>
	/// HintArrowPos and saveArrowPos copy its position to the dotted line.
	/// </summary>
	public GameObject arrow;
	public GameObject dottedLine;
	public GameObject[] pathInArrow;

	/// <summary>
	/// ShowGoldGroup and HideGoldGroup slide this object in and out.
	/// </summary>
	public GameObject obj_GoldGroup;

	/// <summary>
	/// Follows the focus and pause callbacks; it is true while the app is in the background.
	/// </summary>
	private bool isPaused;
	/// <summary>
	/// Zero-based index into levelsname1 and into each row of the per-level arrays.
	/// </summary>
	public int currentLevel;
	public int currentChapter;
	/// <summary>
	/// Saved aim of the hint line. saveArrowPos reads a z of 0 as no saved aim, and moving to the
	/// next level sets z back to 0.
	/// </summary>
	public Quaternion arrowRotation;

	/// <summary>
	/// Cleared on every move to the next level. While it is set, saveArrowPos restores the dotted
	/// line's rotation.
	/// </summary>
	public bool isUseHint;

	public int WatchedVideoCount;
	/// <summary>
	/// Gold label. AddGoldCount, SubGoldCount and AddGoldCollectIPositionType write to it and
	/// animate it through JumpNumber.
	/// </summary>
	public UnityEngine.UI.Text txt_GoldText;


	/// <summary>
	/// Static settings loaded from PlayerPrefs in Awake. On the first run LANGUAGE_TYPE gets a
	/// default that depends on the isTapTap flag.
	/// </summary>
	public static int LANGUAGE_TYPE;
	public static int SOUND_TYPE;
	public static int MUSIC_TYPE;
	public static int BALL_TYPE;
	public static int SIGHT_TYPE;

	/// <summary>
	/// Ownership flags, one per item, where 1 means owned. Awake appends to these static lists; for
	/// skins, music, sounds, balls and sights it also saves entry 0 as owned.
	/// </summary>
	public static List<int> list_skin = new List<int>();
	public static List<int> list_music = new List<int>();
	public static List<int> list_sound = new List<int>();
	public static List<int> list_ball = new List<int>();
	public static List<int> list_sight = new List<int>();
	public static List<int> list_task = new List<int>();

	/// <summary>
	/// Theme indices. A saved -1 for the dark or the light theme becomes 0 in Awake.
	/// </summary>
	public static int THEME_TYPE = 0;
	public static int THEME_TYPE_DARK = 0;
	public static int THEME_TYPE_LIGHT = 0;
	public int curStarsCount;
	public int HintCount;
	public int SubLineCount;
	public int AccurateCount;
	/// <summary>
	/// Gold balance; a player with no saved value starts with 200. Every change is saved to
	/// GoldCount at once.
	/// </summary>
	public int GoldCount;
	public int startTimes;
	public int gameTimes;
	public int FirstRate;
	public bool bIsNewDay;

	/// <summary>
	/// The sale, gift and light-theme times are absolute deadlines in Unix seconds, each paired
	/// with a duration in seconds: 3600 is one hour, 14400 is four hours and 172800 is forty-eight
	/// hours. Update ticks the gift and theme deadlines only while they are above 0.
	/// </summary>
	public static long i_HintSale_time = 0;
	public static long i_HintSale_CD = 3600; //小时
	public static long i_Gift_time = 0;
	public static long i_Gift_CD = 14400; //小时
	public static long i_Theme_time = 0;
	public static long i_Theme_CD = 172800; //小时
	//=================================================================
	public bool isGoToRate;
	public bool isGoToShare;
	public bool bSwitch_RateReward;
	public bool bSwitch_ShareReward;
	//=================================================================
	public int bUseVibrate = 1;
	/// <summary>
	/// Awake mutes every sound through TSSoundController when the saved UseSound value is not 1.
	/// </summary>
	public int bUseSound = 1; //背景音乐默认开
	public int bUseNoti = 1;
	public int i_NativeAdsCount = 0; 
	//=========================================================		
	public float TSActionSpeedRate = 1.0f;
	public float TSActionWaitRate = 1.0f;
	//=========================================================		

	// 特惠商店相关
	public int SPECIAL_SHOP = 0;

	//新手
	public static bool isFirstLogin;

	//chance coin
	public static int i_FreeCoinTime = 5;
	/// <summary>
	/// Date stamp, as yyyyMMdd, of the last free-coin use. When it falls on an earlier day, Awake
	/// refills i_FreeCoinTime to 5.
	/// </summary>
	public static string i_FreeCoinReset = string.Empty;

	/// <summary>
	/// 1 while today's daily reward can still be claimed and 0 once SubDailyReward has claimed it.
	/// Awake sets it back to 1 on a new day.
	/// </summary>
	public static int i_DailyReward = 0;
	/// <summary>
	/// Total number of daily rewards ever claimed. Once it is above 1, Awake unlocks the light
	/// theme.
	/// </summary>
	public static int i_GetDailyReward = 0;
	public static string i_DailyRewardReset = string.Empty;
	/// <summary>
	/// Gold paid by WatchFreeVideo for one free video.
	/// </summary>
	public static int HINT_COIN = 50;

	/// <summary>
	/// Parent of the collect-effect objects. deletCollectingEffect destroys its children ten
	/// seconds after each gold gain.
	/// </summary>
	public GameObject GemPopupPoint;
    //==============================GuideStatus==============================
    
    public bool isCanShowArrow;
    //==========================
    public int modeAdsClickCount = 0;

    private int rateCount = 0;

    /// <summary>
    /// Loaded from RemoveADS in Awake.
    /// </summary>
    public static int REMOVE_ADS = 0;

	/// <summary>
	/// 1 once the light theme is unlocked. While it is 0, Awake keeps a light-theme countdown
	/// running.
	/// </summary>
	public int lightThemeEnabled = 0;

	/// <summary>
	/// fTimeSpend counts seconds of play since the last ResetTimeSpend and grows every frame in
	/// Update. Going to the background before it reaches 300 schedules local notification 4.
	/// </summary>
	private float fTimeSpendTotal;
	private float fTimeSpend;

	/// <summary>
	/// Direction flags passed to JumpNumber.
	/// </summary>
	private const bool ADD = true;
	private const bool SUB = false;

	/// <summary>
	/// Counts newcomer-panel showings during this launch; ShowNewComerOrGiftBox stops at 3.
	/// </summary>
	public int iStartPanelGiftShowCount = 0;

	#region Private Method

	/// <summary>
	/// Realtime seconds at which the app last went to the background. An absence of 10 seconds or
	/// less skips the wakeup ad.
	/// </summary>
	private double lastOnlineTime;

	/// <summary>
	/// Set before leaving the app for a rating page, an ad or a share. On return, the first set
	/// flag in the order rating, share, ads is cleared, and the wakeup ad is skipped.
	/// </summary>
	public bool waitForRating;
	public bool waitForAds;
	public bool waitForShare;

	/// <summary>
	/// Set when the app leaves the foreground and cleared by the first return handler. If both the
	/// focus and the pause callbacks fire on return, only one wakeup ad can show.
	/// </summary>
	private bool showWakeupAds;

	public float fAnimationDuringTime;
	public string[] TaskLevels;
	public bool isShowWin;

	/// <summary>
	/// Start finds these panels by name, so methods that show panels need Start to have run first.
	/// </summary>
	private Transform startPanel;
	private Transform gamePanel;
	private Transform giftboxPanel;
	private Transform newComerPanel;
	private Transform dailyRewardPanel;

	/// <summary>
	/// Cached by the Instance getter.
	/// </summary>
	private static GameManager s_instance;

	/// <summary>
	/// The GB_ fields serve the gift countdown and the BLT_ fields the light-theme countdown in
	/// Update. Both start times are the Unix epoch in local time, set in Awake.
	/// </summary>
	private DateTime GB_startTime;
	private DateTime GB_nowTime;
	private long GB_unixTime;
	/// <summary>
	/// Seconds left on the gift countdown, refreshed every frame while it runs.
	/// </summary>
	public float GB_time;

	private DateTime BLT_startTime;
	private DateTime BLT_nowTime;
	private long BLT_unixTime;
	/// <summary>
	/// Seconds left on the light-theme countdown; StopLightThemeCD sets it to 0.
	/// </summary>
	public float BLT_time;

	/// <summary>
	/// Listeners called with a platform string after a share succeeds or is cancelled.
	/// </summary>
	public OnShareSuccess onShareSuccess;
	public OnShareCancel onShareCancel;

	/// <summary>
	/// Losses in a row since the last win. Once it is above 2, InstantiateNewLevel asks the game
	/// panel to bring out the hint button.
	/// </summary>
	public static int loseTime = 0;
	public static int iStartGameTime = 0;

	/// <summary>
	/// Returns the cached instance and searches the scene for it on first use. It stays null if no
	/// GameManager is loaded.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<GameManager>();
			}
			return s_instance;
		}
	}

    /// <summary>
    /// Editor helper: copies the object names of gamenames.levels1 into levelsname1, keeping their
    /// order.
    /// </summary>
    [ContextMenu("UpdateLevelsName")]
	public void UpdateLevelsName()
	{
		levelsname1=new string[gamenames.levels1.Length];
		for (int i = 0; i < gamenames.levels1.Length; i++) 
		{
			GameObject obj = gamenames.levels1[i];
			levelsname1[i]=obj.name;
		}
	}

	/// <summary>
	/// Editor helper: loads the prefab for each name in levelsname1, so names without a prefab show
	/// up as empty slots in checkLevels1.
	/// </summary>
	[ContextMenu("CheckLevelName")]
	public void CheckLevelName()
	{
		checkLevels1=new GameObject[levelsname1.Length];
		for (int i = 0; i < levelsname1.Length; i++) 
		{
			GameObject gobj = (GameObject)Resources.Load ("levels/" + levelsname1[i]);
			checkLevels1[i]=gobj;
		}
	}

	/// <summary>
	/// Editor helper: logs levelsname1 as a quoted list, one name per line, and refills levels1
	/// with the matching prefabs.
	/// </summary>
	[ContextMenu("BackupLevelName")]
	public void BackupLevelName()
	{
		string tt="strArr = ";
		tt += "[";
		levels1 = new GameObject[levelsname1.Length];
		for (int i = 0; i < levelsname1.Length; i++) 
		{
			tt+="\""+levelsname1[i]+"\"" +",\n" ;

			GameObject gobj = (GameObject)Resources.Load ("levels/" + levelsname1[i]);
			levels1[i]=gobj;
		}
		tt+="]";
		Debug.Log (tt);
	}

	/// <summary>
	/// Editor helper: copies the built-in list into testname1 and leaves the live list untouched.
	/// </summary>
	[ContextMenu("LoadLevelsName")]
	public void LoadLevelsName()
	{
		testname1=new string[backUpLevelNames.Length];
		for (int i = 0; i < backUpLevelNames.Length; i++) 
		{
			string str = backUpLevelNames[i];
			testname1[i]=str;
		}
	}


	/// <summary>
	/// Editor helper: replaces levelsname1, the list used at runtime, with the built-in
	/// backUpLevelNames.
	/// </summary>
	[ContextMenu("OfficeLevelsName")]
	public void OfficeLevelsName()
	{
		levelsname1=new string[backUpLevelNames.Length];
		for (int i = 0; i < backUpLevelNames.Length; i++) 
		{
			string str = backUpLevelNames[i];
			levelsname1[i]=str;
		}
	}

	
	/// <summary>
	/// Loads all saved state, which Unity does before any Start runs. InitPrefData comes first
	/// because Start reads s_aLastLevel and s_aLevelStatus. After that, Awake sorts out a new or
	/// returning player and the new-day resets, then loads counters, theme, hint sale, language and
	/// ownership data, and saves the launch count plus one.
	/// </summary>
	private void Awake()
    {
		if (!bIsDebug)
			UnityEngine.Debug.logger.logEnabled = false;

		bPage1 = true;
		InitPrefData();

		fAnimationDuringTime = 0.2f;

		//1.检测新老玩家
		if (PlayerPrefs.HasKey("cookies"))
        {
            // Only the first-launch branch below writes the cookies key, so its presence marks a
            // returning player.
            isFirstLogin = false;

            //不是第一次启动游戏
            DateTime lastLoginDate = DateTime.ParseExact(PlayerPrefs.GetString("LastLoginDate", "19700101").ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);

            // Today as yyyyMMdd. It is saved as LastLoginDate, and on a new day also as
            // LastWinDate.
            string _strTemp = string.Format("{0:yyyyMMdd}", DateTime.Now);

            // A new day means the saved date falls on an earlier day of the year or in an earlier
            // year. On a new day the per-level lose counters and the daily win counter restart,
            // and bIsNewDay is set.
            if (lastLoginDate.DayOfYear < DateTime.Now.DayOfYear 
				|| lastLoginDate.Year < DateTime.Now.Year)
            {
                for (int i = 0; i < designLevel[0]; i++)
                {
                    // The per-level lose counters are keyed "LastLoseDate"+index and
                    // "TodayLoseCount"+index, with the zero-based level index. CheckForWin reads
                    // and writes the same keys. Yesterday's date makes the next loss the day's
                    // first.
                    PlayerPrefs.SetString("LastLoseDate" + i, string.Format("{0:yyyyMMdd}", DateTime.Now.AddDays(-1)));
                    PlayerPrefs.SetInt("TodayLoseCount" + i, 1);
                }

                // Today's date with a count of 1 makes the next win count as the day's first.
                PlayerPrefs.SetString("LastWinDate", _strTemp);
                PlayerPrefs.SetInt("TodayWinCount", 1);

                bIsNewDay = true;
            }
            else
                bIsNewDay = false;
            

            PlayerPrefs.SetString("LastLoginDate", _strTemp);

        }
        else
		{
			//第一次启动游戏
			isFirstLogin = true;
			// Marks the install as seen; its value is never read here.
			PlayerPrefs.SetInt("cookies", 0);
			string _strTemp = string.Format("{0:yyyyMMdd}", DateTime.Now);
            PlayerPrefs.SetString("FirstLoginDate", _strTemp);
            PlayerPrefs.SetString("LastLoginDate", _strTemp);
            // Yesterday's win date makes CheckForWin treat the first win as the start of a new
            // daily count.
            PlayerPrefs.SetString("LastWinDate", string.Format("{0:yyyyMMdd}", DateTime.Now.AddDays(-1)));
            PlayerPrefs.SetString("LastShareDate", string.Format("{0:yyyyMMdd}", DateTime.Now.AddDays(-1)));
            PlayerPrefs.SetInt("TodayWinCount", 1);
            for (int i = 0; i < designLevel[0]; i++)
            {
                PlayerPrefs.SetString("LastLoseDate" + i, string.Format("{0:yyyyMMdd}", DateTime.Now.AddDays(-1)));
                PlayerPrefs.SetInt("TodayLoseCount" + i, 1);
            }

            PlayerPrefs.SetString("SpecialShop2", string.Format("{0:yyyyMMdd}", DateTime.Now.AddDays(-1)));

            bIsNewDay = true;

			// Sets the lasting hint price, which is read back just below.
			PlayerPrefs.SetInt("ForeverHintPrice",100);
        }

		HintCount=PlayerPrefs.GetInt("HintCount", 0);
		i_HintPrice=PlayerPrefs.GetInt("ForeverHintPrice", 100);
		//Rate update 先从有点击过rate按钮计数开始
		PlayerPrefs.GetInt("CanRate", 0);
		// A player with no saved gold starts with 200.
		GoldCount=PlayerPrefs.GetInt("GoldCount", 200);
		SubLineCount=PlayerPrefs.GetInt("SubLineCount", 0);
		AccurateCount=PlayerPrefs.GetInt("AccurateCount", 0);
		WatchedVideoCount=PlayerPrefs.GetInt("WatchedVideo", 0);
		FirstRate=PlayerPrefs.GetInt("FirstRate", 1);

		THEME_TYPE = PlayerPrefs.GetInt("ThemeType", 0);
		THEME_TYPE_DARK = PlayerPrefs.GetInt("DarkTheme", -1);
		THEME_TYPE_LIGHT = PlayerPrefs.GetInt("LightTheme", -1);
		
		// -1 is the stored default meaning no saved choice, so it falls back to theme 0.
		if (THEME_TYPE_DARK == -1)
		{
			THEME_TYPE_DARK = 0;
		}

		if (THEME_TYPE_LIGHT == -1)
		{
			THEME_TYPE_LIGHT = 0;
		}

		// Returning players get a random theme index from GameDataController. First-time players
		// are set to theme 0, and that choice is saved.
		if (!isFirstLogin)
		{
			GameDataController.Instance.RandCurrThemeIndex();
		}
		else
		{
			THEME_TYPE_DARK = 0;
			PlayerPrefs.SetInt("DarkTheme",THEME_TYPE_DARK);

			THEME_TYPE_LIGHT = 0;
			PlayerPrefs.SetInt("LightTheme",THEME_TYPE_LIGHT);
		}

		startTimes = PlayerPrefs.GetInt("StartTimes", 0);
		
		// Saved gift deadline in Unix seconds; 0 lets ShowNewComerOrGiftBox show the gift box. The
		// value must be a whole number, since Int64.Parse throws otherwise.
		i_Gift_time = Int64.Parse(PlayerPrefs.GetString("GiftTime", "0"));

		i_GetDailyReward = PlayerPrefs.GetInt("GetDailyReward", 0);
		// A second daily-reward claim unlocks the light theme for good.
		if (i_GetDailyReward > 1)
		{
			PlayerPrefs.SetInt("LightThemeEnabled",1);
		}
		lightThemeEnabled = PlayerPrefs.GetInt("LightThemeEnabled",0);

		// Returning players without the light theme get GuideThemePoint set back to 0 at every
		// launch.
		if (!isFirstLogin && lightThemeEnabled != 1)
		{
			PlayerPrefs.SetInt("GuideThemePoint",0);
		}
		

		i_Theme_time = Int64.Parse(PlayerPrefs.GetString("ThemeTime", "0"));

		// With no countdown saved and the theme still locked, a new 48-hour countdown starts.
		if (i_Theme_time == 0 && lightThemeEnabled == 0)
		{
			AddLightThemeCD();
		}

		// While the saved sale end is still ahead, the price drops to the saved sale price if that
		// is lower. For example, price 100 and sale price 60 give 60; once the sale has ended, the
		// next launch reads 100 again from ForeverHintPrice.
		i_HintSale_time = Int64.Parse(PlayerPrefs.GetString("HintScaleTime", "0"));
		if (i_HintSale_time > DateTimeOffset.Now.ToUnixTimeSeconds()) i_HintPrice = Math.Min(i_HintPrice, PlayerPrefs.GetInt("HintSalePrice", i_HintPrice));

		// -1 means no saved language. The default then depends on the isTapTap flag and is saved
		// at once.
		LANGUAGE_TYPE = PlayerPrefs.GetInt("CurrentLanguageType", -1);
		if (LANGUAGE_TYPE == -1)
		{
			if (NorvaZoUtils.Instance.isTapTap)
			{
				LANGUAGE_TYPE = (int)GameDataController.LANGUAGE_TYPE.TYPE_CHINESE_SIMPLE;
				PlayerPrefs.SetInt("CurrentLanguageType", (int)GameDataController.LANGUAGE_TYPE.TYPE_CHINESE_SIMPLE);
				LocalizationService.Instance.Localization = "Chinese";
			}
			else
			{
				LANGUAGE_TYPE = (int)GameDataController.LANGUAGE_TYPE.TYPE_ENGLISH;
				PlayerPrefs.SetInt("CurrentLanguageType", (int)GameDataController.LANGUAGE_TYPE.TYPE_ENGLISH);
				LocalizationService.Instance.Localization = "English";
			}
		}

		SOUND_TYPE = PlayerPrefs.GetInt("SoundType", 0);
		MUSIC_TYPE = PlayerPrefs.GetInt("MusicType", 0);
		BALL_TYPE = PlayerPrefs.GetInt("BallType", 0);
		SIGHT_TYPE = PlayerPrefs.GetInt("SightType", 0);
		SPECIAL_SHOP = PlayerPrefs.GetInt("SpecialShop", 0);
		REMOVE_ADS = PlayerPrefs.GetInt("RemoveADS", 0);

		// The cap of 3 newcomer panels counts per launch.
		iStartPanelGiftShowCount = 0;
		
		//为nc1版本关闭喷漆
		PlayerPrefs.SetInt("SkinList"+0,1);
		// Slot 0 of each list is saved as owned, and the other slots are read with 0 meaning not
		// owned. Skin, music and sound counts come from GameDataController's name lists, while
		// balls are fixed at 12 and sights at 2.
		list_skin.Add(PlayerPrefs.GetInt("SkinList"+0,1));
		for (int i = 1; i < GameDataController.Instance.SkinNameList.Count; i++)
		{
			list_skin.Add(PlayerPrefs.GetInt("SkinList"+i,0));
		}

		PlayerPrefs.SetInt("musicList"+0,1);
		list_music.Add(PlayerPrefs.GetInt("musicList"+0,1));
		for (int i = 1; i < GameDataController.Instance.MusicNameList.Count; i++)
		{
			list_music.Add(PlayerPrefs.GetInt("musicList"+i,0));
		}

		PlayerPrefs.SetInt("soundList"+0,1);
		list_sound.Add(PlayerPrefs.GetInt("soundList"+0,1));
		for (int i = 1; i < GameDataController.Instance.SoundNameList.Count; i++)
		{
			list_sound.Add(PlayerPrefs.GetInt("soundList"+i,0));
		}

		PlayerPrefs.SetInt("list_ball"+0,1);
		list_ball.Add(PlayerPrefs.GetInt("list_ball"+0,1));
		for (int i = 1; i < 12; i++)
		{
			list_ball.Add(PlayerPrefs.GetInt("list_ball"+i,0));
		}

		PlayerPrefs.SetInt("list_sight"+0,1);
		list_sight.Add(PlayerPrefs.GetInt("list_sight"+0,1));
		for (int i = 1; i < 2; i++)
		{
			list_sight.Add(PlayerPrefs.GetInt("list_sight"+i,0));
		}

		// One task flag per chapter-1 page, keyed list_task plus the page index.
		for (int i = 0; i < Chapter1_PageLevels.Length; i++)
		{
			list_task.Add(PlayerPrefs.GetInt("list_task"+i,0));
		}

		// Free-coin uses left today, 5 for a new player. The value is written back so that
		// GetFreeCoinTime, which defaults to 0, reads the same number.
		i_FreeCoinTime = PlayerPrefs.GetInt("FreeCoinTime", 5);
		PlayerPrefs.SetInt("FreeCoinTime",i_FreeCoinTime);

		i_FreeCoinReset = PlayerPrefs.GetString("FreeCoinReset", "19700101");

		// The refill to 5 happens when FreeCoinReset, stamped by SubFreeVideoCount, is from an
		// earlier day. The 19700101 default always counts as earlier.
		if (i_FreeCoinReset != string.Empty)
		{
			DateTime lastLoginDate = DateTime.ParseExact(PlayerPrefs.GetString("FreeCoinReset", "19700101").ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
			if (lastLoginDate.DayOfYear < DateTime.Now.DayOfYear 
				|| lastLoginDate.Year < DateTime.Now.Year)
			{
				i_FreeCoinTime = 5;
				PlayerPrefs.SetInt("FreeCoinTime",i_FreeCoinTime);
			}
		}

		// Loaded and written back, then checked the same daily way below.
		i_DailyReward = PlayerPrefs.GetInt("DailyReward", 0);
		PlayerPrefs.SetInt("DailyReward",i_DailyReward);

		i_DailyRewardReset = PlayerPrefs.GetString("DailyRewardReset", "19700101");
		
		// A claim stamp from an earlier day sets the reward back to 1, available again.
		if (i_DailyRewardReset != string.Empty)
		{
			DateTime lastLoginDate = DateTime.ParseExact(PlayerPrefs.GetString("DailyRewardReset", "19700101").ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
			if (lastLoginDate.DayOfYear < DateTime.Now.DayOfYear 
				|| lastLoginDate.Year < DateTime.Now.Year)
			{
				i_DailyReward = 1;
				PlayerPrefs.SetInt("DailyReward",i_DailyReward);
			}
		}

        bUseNoti = PlayerPrefs.GetInt("UseNoti", 1);
        bUseVibrate = PlayerPrefs.GetInt("UseVibrate", 1);
		bUseSound = PlayerPrefs.GetInt("UseSound", 1);

		if (bUseSound == 1)
		{
			TSSoundController.Instance.MuteAllSound(false);
		}
		else
		{
			TSSoundController.Instance.MuteAllSound(true);
		}

        //===============================================

		PlayerPrefs.SetInt("StartTimes", startTimes += 1);
		needStar1 = 36;  
		needStar2 = 32;  
		needStar3 = 30;
		needAdsCnt1 = 45;   
		needAdsCnt2 = 95;

		isGoToRate=false;
		isGoToShare=false;
		isPaused = false;

        rateCount = PlayerPrefs.GetInt("RateCount", 0);

        modeAdsClickCount = 0;

		TSActionSpeedRate = 1.0f;
		TSActionWaitRate = 1.0f;

		i_NativeAdsCount = 0;

		SKIPLEVEL_COST = 200;

		// Both countdown bases are the Unix epoch in local time. Subtracting one from DateTime.Now
		// gives Unix seconds, which can be compared with the saved deadlines.
		GB_startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
		BLT_startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
	}

	private void ShowMediationTestSuite()
	{
		string sdkKey = "YOUR_ADMOB_APP_ID";
		MediationTestSuite.Show(sdkKey);
	}

	/// <summary>
	/// Runs after every Awake, so saved progress is already loaded. First-time players see the main
	/// menu, and returning players go straight into a level.
	/// </summary>
	void Start()
	{
		Application.runInBackground = true;

		// Keeps the manager and its child objects across scene loads, so Instance keeps finding
		// this object.
		DontDestroyOnLoad(gameObject);

		// Panels are looked up by exact child name; renaming one in the scene leaves its field
		// null.
		startPanel = mainCanvas.transform.Find("StartPanel");
		gamePanel = mainCanvas.transform.Find("GamePanel");
		newComerPanel = mainCanvas.transform.Find("NewComerPanel");
		giftboxPanel = mainCanvas.transform.Find("GiftBoxPanel");
		dailyRewardPanel = mainCanvas.transform.Find("DailyRewardPanel");

		if (isFirstLogin)
		{
			ShowMain (true);
		}
		else 
		{
			// Startup only ever uses chapter 0.
			currentChapter = 0;
			int cc = currentChapter;
			int level = s_aLastLevel [cc];

			// With designLevel 40, a stored last level from 1 to 40 is still playable and opens
			// index level - 1. A value of 41 means every level has been passed.
			if (level < (designLevel [cc] + 1)) 
			{
				currentLevel = level - 1;
				TSUIController.Instance.ShowGame (cc, level - 1);
			} 
			else 
			{
				//do not have new level to unlock
				bool isAllDone = true;
				int cnt = designLevel [cc];
				// Otherwise the first level not yet at COIN_STATUS_0 is replayed, and level now
				// holds a zero-based index.
				for (int i = 0; i < cnt; i++) 
				{
					if (s_aLevelStatus [cc] [i] != COIN_STATUS_0) {
						level = i;
						isAllDone = false;
						break;
					}
				}

				// When every level is at the top status, the player gets the WantMore tip and the
				// level selection screen instead.
				if (isAllDone) 
				{
					TSUIController.Instance.ShowTip (LocalizationService.Instance.GetTextByKey("WantMore"), true);
					TSUIController.Instance.ShowLevelSelect (level);

				}
				else 					
				{
					currentLevel = level;
					TSUIController.Instance.ShowGame (cc, currentLevel);
				}
			}
			// At launch, the newcomer or gift popup is considered only when today's daily reward
			// has already been claimed.
			if (i_DailyReward == 0)
			{
				ShowNewComerOrGiftBox(true);
			}
		}
		// InitOtherScript runs three seconds later and is found by name.
		Invoke("InitOtherScript", 3.0f);

	}

	/// <summary>
	/// Shows the daily reward panel 1.2 seconds later, through Invoke by name.
	/// </summary>
	private void ShowNewDailyReward()
	{
		Invoke("ShowDailyReward", 1.2f);
	}

	/// <summary>
	/// Picks the popup for the main screen. For returning players, an expired gift countdown shows
	/// the gift box. Otherwise, without the no-ads purchase, a login shows the newcomer panel at
	/// most 3 times per launch, and a later return rolls for an interstitial. With the purchase,
	/// the newcomer panel shows only when AlreadyBuyToday is 0, under the same cap.
	/// </summary>
	private void ShowNewComerOrGiftBox(bool bIsLogin)
	{
		if (!isFirstLogin)
		{
			if (i_Gift_time <= 0)
			{
				Invoke("ShowGiftBox", 1.2f);
			}
			else
			{
				if (!ADSController.Instance.IsNoAdsInAppPurchased())
				{
					
					//活跃用户才会强制显示
					if (bIsLogin)
					{
						if (i_Gift_time <= 0)
						{
							Invoke("ShowGiftBox", 1.2f);
						}
						else
						{
							if (iStartPanelGiftShowCount < 3)
							{
								Invoke("ShowNewComer", 1.2f);
								iStartPanelGiftShowCount ++;
							}
						}
						
					}
					else
					{
						// The remote rate is a fraction: 0.25 becomes 25, and a roll from 0 to 99
						// below 25 (25 chances in 100) shows the ad if one is loaded.
						double rate = TSAppEventTrackerController.Instance.GetDoubleRemoteConfigValueByKey("interstitial_back_all");
						int r_withdraw_rate = UnityEngine.Random.Range(0, 100);
						if (r_withdraw_rate < (int)(rate*100))
						{
							// Eligibility is logged before the readiness check, so it is counted
							// even when no ad is loaded.
							TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_ELIGIBLE, "interstitial_back");
							if (ADSController.Instance.isADSStaticReady())
							{
								ADSController.Instance.ShowInterstitialAD((int)ADSController.SUCCESS_TYPE.PAUSE_QUIT_NONE_CLOSE, "interstitial_back");
							}
						}
					}
				}
				else
				{
					int alreadyBuyToday = PlayerPrefs.GetInt("AlreadyBuyToday", 0);
					if (alreadyBuyToday == 0)
					{
						if (iStartPanelGiftShowCount < 3)
						{
							Invoke("ShowNewComer", 1.2f);
							iStartPanelGiftShowCount ++;
						}	
					}
				}
			}
		}
		else
		{
			if (!isFirstLogin && i_Gift_time <= 0)
			{
				Invoke("ShowGiftBox", 1f);
			}
		}
	}

	/// <summary>
	/// Shows the start panel, hides the game panel and then picks a popup. The true value is passed
	/// from Start's first-launch path.
	/// </summary>
	public void ShowMain(bool bIsLogin = false)
    {
		startPanel.gameObject.SetActive(true);
		gamePanel.gameObject.SetActive(false);

		ShowNewComerOrGiftBox(bIsLogin);
    }

	/// <summary>
	/// Sets the light-theme deadline to now plus i_Theme_CD seconds. The current time is taken as
	/// rounded milliseconds since the local epoch, then integer-divided by 1000. For example, a
	/// current time of 1,000,000 s gives a deadline of 1,172,800.
	/// </summary>
	public void AddLightThemeCD()
	{
		var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
		var nowTime = DateTime.Now;
		long unixTime = (long)System.Math.Round((nowTime - startTime).TotalMilliseconds, MidpointRounding.AwayFromZero); 
		i_Theme_time = unixTime/1000 + i_Theme_CD;
		PlayerPrefs.SetString("ThemeTime", i_Theme_time.ToString());
	}

	/// <summary>
	/// Ends the light-theme countdown and saves a cleared deadline.
	/// </summary>
	public void StopLightThemeCD()
	{
		i_Theme_time = 0;
		PlayerPrefs.SetString("ThemeTime", i_Theme_time.ToString());
		BLT_time = 0;
	}

	public void ShowGiftBox()
    {
		giftboxPanel.gameObject.SetActive (true);
    }

	/// <summary>
	/// The panel opens with its close button hidden.
	/// </summary>
	public void ShowDailyReward()
	{
		dailyRewardPanel.gameObject.SetActive(true);
		DailyRewardPanelController.Instance.showCloseBtn(false);
	}
    	
    /// <summary>
    /// Shows the panel only when the isTapTap flag is set and the no-ads purchase was not made.
    /// </summary>
    public void ShowNewComer()
    {
		if (NorvaZoUtils.Instance.isTapTap && !ADSController.Instance.IsNoAdsInAppPurchased())
		{
			newComerPanel.gameObject.SetActive (true);
		}
    }

	/// <summary>
	/// Adds the purchase component and sets up ads. On the first launch it also asks NorvaZoUtils
	/// to add a shortcut.
	/// </summary>
	private void InitOtherScript()
	{
		print("unity,InitOtherScript");
		gameObject.AddComponent<IAPController>();

		ADSController.Instance.InitAdsControllerData();

		if (TSUIController.Instance)
		{
            print("unity,TSUIController");
        }

		if (isFirstLogin)
		{
			NorvaZoUtils.Instance.AddShortCut();
		}
	}

	/// <summary>
	/// Adds to the play time and ticks both countdowns. The seconds left are the deadline minus the
	/// current Unix seconds: a gift deadline of 1,014,400 at 1,000,000 leaves 14400. Once the value
	/// goes negative, the gift deadline becomes 0 and the theme deadline -1 in memory, which stops
	/// further ticking, and both are saved as 0.
	/// </summary>
	private void Update()
	{
		fTimeSpend = fTimeSpend + Time.deltaTime;

		if (i_Gift_time > 0)
		{
			GB_nowTime = System.DateTime.Now;
			GB_unixTime = (long)System.Math.Round((GB_nowTime - GB_startTime).TotalMilliseconds, MidpointRounding.AwayFromZero); 
			GB_time = (i_Gift_time) - GB_unixTime/1000;
			if (GB_time < 0)
			{
				i_Gift_time = 0;
				PlayerPrefs.SetString("GiftTime", "0");
			}
		}

		if (i_Theme_time > 0)
		{
			BLT_nowTime = System.DateTime.Now;
			BLT_unixTime = (long)System.Math.Round((BLT_nowTime - BLT_startTime).TotalMilliseconds, MidpointRounding.AwayFromZero); 
			BLT_time = (i_Theme_time) - BLT_unixTime/1000;
			if (BLT_time < 0)
			{
				i_Theme_time = -1;
				PlayerPrefs.SetString("ThemeTime", "0");
			}
		}
	}

	/// <summary>
	/// Restarts the play-time clock used by the five-minute notification rule.
	/// </summary>
	public void ResetTimeSpend()
	{
		fTimeSpend = 0;
	}

    /// <summary>
    /// Reward path for a share: an open win panel receives AddFirstShareReward by message, and then
    /// the onShareSuccess listener runs.
    /// </summary>
    private void OnNativeShareSuccess(string result)
    {
		UnityEngine.Debug.Log("xzz == OnNativeShareSuccess==" + result);
        if (TSUIController.Instance.winPanel.activeInHierarchy)
        {
            TSUIController.Instance.winPanel.SendMessage("AddFirstShareReward");
        }

        if (onShareSuccess != null)
        {
            onShareSuccess(result);
        }
    }

    /// <summary>
    /// Passes the cancel on to onShareCancel if a listener is set.
    /// </summary>
    private void OnNativeShareCancel(string result)
    {
		UnityEngine.Debug.Log("xzz == OnNativeShareCancel=="+result);
        if (onShareCancel != null)
        {
            onShareCancel(result);
        }
    }

    /// <summary>
    /// On leaving, notification 4 is scheduled if play time is under five minutes, and the wakeup
    /// ad is armed. On return, a pending rating, share or ad return is cleared, and a share return
    /// counts as a success. Without any of these, an absence of more than 10 real seconds shows an
    /// interstitial unless no-ads was bought, and notification 4 is cancelled.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        isPaused = !hasFocus;
        if (isPaused)
        {

			UnityEngine.Debug.Log("xzz 游戏暂停 一切停止");
			// TimeSpan.FromMinutes(5).TotalSeconds is 300.
			if (fTimeSpend < TimeSpan.FromMinutes(5).TotalSeconds)
			{
				TSNotification.Instance.CreateLocalNotificationById (4);
			}

            showWakeupAds = true;
            lastOnlineTime = Time.realtimeSinceStartup;
        }
        else
        {
            if (waitForRating)
            {
				UnityEngine.Debug.Log("xzz waitForRating 通过rate回到游戏界面");
                waitForRating = false;
                showWakeupAds = false;
            }
            else if (waitForShare)
            {
				UnityEngine.Debug.Log("xzz waitForShare share");
                waitForShare = false;
                showWakeupAds = false;
                // A return from a share is treated as a success without any result from the share
                // itself.
                OnNativeShareSuccess("Success");
            }
            else if (waitForAds)
            {
				waitForAds = false;
				showWakeupAds = false;
				UnityEngine.Debug.Log("xzz test waitforads  OnApplicationFocus ==" + Instance.waitForAds);
            }
			else if (showWakeupAds && !waitForAds && !waitForShare && !waitForRating)
			{
                showWakeupAds = false;		
				UnityEngine.Debug.Log("xzz 游戏开始 OnApplicationFocus 万物生机 == " + (Time.realtimeSinceStartup - lastOnlineTime));
                if (Time.realtimeSinceStartup - lastOnlineTime > 10 && !ADSController.Instance.IsNoAdsInAppPurchased())
                {
                    TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_ELIGIBLE, "interstitial_wakeup");
                    if (ADSController.Instance.isADSStaticReady())
                    {
                        ADSController.Instance.ShowInterstitialAD((int)ADSController.SUCCESS_TYPE.WAKEUP_CLOSE, "interstitial_wakeup");
                    }
                }
                
				TSNotification.Instance.CancelNotiById (4);
            }
        }
    }

    /// <summary>
    /// Runs the same flow as OnApplicationFocus. Whichever callback runs second finds showWakeupAds
    /// already cleared.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;

        if (isPaused)
        {

			UnityEngine.Debug.Log("xzz 游戏暂停 一切停止");
			if (fTimeSpend < TimeSpan.FromMinutes(5).TotalSeconds)
			{
				TSNotification.Instance.CreateLocalNotificationById (4);
			}

            showWakeupAds = true;
            lastOnlineTime = Time.realtimeSinceStartup;
           
        }
        else
        {
            if (waitForRating)
            {
				UnityEngine.Debug.Log("xzz waitForRating 通过rate回到游戏界面");
                waitForRating = false;
                showWakeupAds = false;
            }
            else if (waitForShare)
            {
				UnityEngine.Debug.Log("xzz waitForShare share");
                waitForShare = false;
                showWakeupAds = false;
                OnNativeShareSuccess("Success");
            }
            else if (waitForAds)
            {
				waitForAds = false;
				showWakeupAds = false;
				UnityEngine.Debug.Log("xzz test waitforads  OnApplicationPause ==" + Instance.waitForAds);
            }
			else if (showWakeupAds && !waitForAds && !waitForShare && !waitForRating)
			{
				showWakeupAds = false;
				UnityEngine.Debug.Log("xzz 游戏开始 OnApplicationPause 万物生机 == " + (Time.realtimeSinceStartup - lastOnlineTime));
				if (Time.realtimeSinceStartup - lastOnlineTime > 10 && !ADSController.Instance.IsNoAdsInAppPurchased())
				{
					TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_ELIGIBLE, "interstitial_wakeup");
					if (ADSController.Instance.isADSStaticReady())
					{
						ADSController.Instance.ShowInterstitialAD((int)ADSController.SUCCESS_TYPE.WAKEUP_CLOSE, "interstitial_wakeup");
					}
				}
                
				TSNotification.Instance.CancelNotiById (4);
            }
        }
		
    }
	

    /// <summary>
    /// Maps the active localization name to a number: 0 English, 1 Chinese, 2 ChineseTraditional, 3
    /// Japan, 4 Korea. Any other name gives 0.
    /// </summary>
    public int languageType()
    {
        //正确的值 英文 0 简体 1
        int iType = 0;
        if (LocalizationService.Instance.Localization == "English")
            iType = 0;
        else if (LocalizationService.Instance.Localization == "Chinese")
            iType = 1;
        else if (LocalizationService.Instance.Localization == "ChineseTraditional")
            iType = 2;
		else if (LocalizationService.Instance.Localization == "Japan")
			iType = 3;
		else if (LocalizationService.Instance.Localization == "Korea")
			iType = 4;
		
        return iType;
    }

    /// <summary>
    /// Rebuilds the four level arrays from JSON in PlayerPrefs, shaped to designLevel. Rows that
    /// are too short are padded (stars with 0, statuses with -1), rows that are too long are cut,
    /// and a chapter with no saved row gets a new row of zeros. For example, a saved status row [2,
    /// 1] with 40 levels becomes 2, 1 followed by 38 entries of -1. Clearing the lists first keeps
    /// RefreshPrefData from adding rows twice.
    /// </summary>
    private void InitPrefData()
    {        
        s_aLevelStars.Clear();
        s_aLevelStatus.Clear();
        s_iTotalScore = PlayerPrefs.GetInt("lights_total_score", 0);
		// Chapter count. The score and last-level arrays hold one slot per chapter.
		int cnt = designLevel.Length;
        JArray _tempBestScore = JArray.Parse(PlayerPrefs.GetString("lights_best_score", "[]"));
        if (_tempBestScore.Count() == 0)
        {
            s_aBestScore = new int[cnt];
            for (int i = 0; i < s_aBestScore.Length; i++)
            {
                s_aBestScore[i] = -1;
            }
        }
        else
        {
            // A saved array shorter than the chapter count keeps its own length rather than being
            // padded.
            if (_tempBestScore.Count() < cnt)
            {
                s_aBestScore = new int[_tempBestScore.Count()];
            }
            else
            {
                s_aBestScore = new int[cnt];
            }

            for (int i = 0; i < s_aBestScore.Length; i++)
            {
                if (i < _tempBestScore.Count())
                    s_aBestScore[i] = (int)_tempBestScore[i];
                else
                    s_aBestScore[i] = -1;
            }
        }

        // Last levels follow the same load-or-default pattern as the best scores.
        JArray _tempLastLevel = JArray.Parse(PlayerPrefs.GetString("lights_last_level", "[]"));
        if (_tempLastLevel.Count() == 0)
        {
            s_aLastLevel = new int[cnt];
            for (int i = 0; i < s_aLastLevel.Length; i++)
            {
                // With nothing saved, chapter 0 starts at level 1 and later chapters at 0.
                if (i == 0)
                    s_aLastLevel[i] = 1;
                else
                    s_aLastLevel[i] = 0;
            }
        }
        else
        {
            if (_tempLastLevel.Count() < cnt)
                s_aLastLevel = new int[_tempLastLevel.Count()];
            else
                s_aLastLevel = new int[cnt];

            for (int i = 0; i < s_aLastLevel.Length; i++)
            {
                if (i < _tempLastLevel.Count())
                    s_aLastLevel[i] = (int)_tempLastLevel[i];
                else
                    s_aLastLevel[i] = 0;
            }
        }

        // Stars: with nothing saved, every chapter gets a row of zeros; otherwise each saved row
        // is read, then padded or cut to the chapter's level count.
        JArray _tempLevelStars = JArray.Parse(PlayerPrefs.GetString("lights_level_stars", "[]"));
        if (_tempLevelStars.Count() == 0)
        {
			for (int i = 0; i < designLevel.Length; i++) 
			{
				JArray _arrTemp = new JArray();
				int _iTemp = designLevel [i];
				s_aLevelStars.Add (new int[_iTemp]);
				for (int j = 0; j < _iTemp; j++) {
					_arrTemp.Add (0);
					s_aLevelStars [i] [j] = 0;
				}
				// This JArray is only local; nothing is saved until UpdatePrefData runs.
				_tempLevelStars.Add (_arrTemp);
			}
        }
        else
        {
			for (int j = 0; j < designLevel.Length; j++) 
			{
				if (j < _tempLevelStars.Count ()) 
				{
					JArray _arrTemp = (JArray)_tempLevelStars [j];
					int _iTemp = designLevel [j];
					s_aLevelStars.Add (new int[_iTemp]);
					if (_arrTemp.Count () < _iTemp) {
						for (int i = 0; i < _iTemp; i++) {
							if (i >= _arrTemp.Count ()) {
								_arrTemp.Add (0);
								s_aLevelStars [j] [i] = 0;
							} else
								s_aLevelStars [j] [i] = (int)_arrTemp [i];
						}
					} else {
						for (int i = 0; i < _iTemp; i++) 
						{
							s_aLevelStars [j] [i] = (int)_arrTemp [i];
						}
					}
				} 
				else 
				{
					int _iTemp = designLevel [j];
					int[] _arrTemp = new int[_iTemp];
					for (int i = 0; i < _iTemp; i++) 
					{
						_arrTemp [i] = 0;
					}
					s_aLevelStars.Add (_arrTemp);
				}
			}
        }

		// Statuses follow the stars pattern, but padding uses -1.
		JArray _tempLevelStatus = JArray.Parse(PlayerPrefs.GetString("lights_level_status", "[]"));
		if (_tempLevelStatus.Count() == 0)
		{
			for (int i = 0; i < designLevel.Length; i++)
			{
				JArray _arrTemp = new JArray();
				int _iTemp = designLevel[i];
				s_aLevelStatus.Add(new int[_iTemp]);
				for (int j = 0; j < _iTemp; j++)
				{
					_arrTemp.Add(0);
					// An unplayed level starts at -1, COIN_STATUS_3.
					s_aLevelStatus[i][j] = -1;
				}
				_tempLevelStatus.Add(_arrTemp);
			}
		}
		else
		{
			for (int j = 0; j < designLevel.Length; j++)
			{
				if (j < _tempLevelStatus.Count())
				{
					JArray _arrTemp = (JArray)_tempLevelStatus[j];
					int _iTemp = designLevel[j];
					s_aLevelStatus.Add(new int[_iTemp]);
					if (_arrTemp.Count() < _iTemp)
					{
						for (int i = 0; i < _iTemp; i++)
						{
							if (i >= _arrTemp.Count())
							{
								_arrTemp.Add(0);
								s_aLevelStatus[j][i] = -1;
							}
							else
								s_aLevelStatus[j][i] = (int)_arrTemp[i];
						}
					}
					else
					{
						for (int i = 0; i < _iTemp; i++)
						{
							s_aLevelStatus[j][i] = (int)_arrTemp[i];
						}
					}
				}
				else
				{
					int _iTemp = designLevel[j];
					int[] _arrTemp = new int[_iTemp];
					for (int i = 0; i < _iTemp; i++)
					{
						_arrTemp[i] = 0;
					}
					s_aLevelStatus.Add(_arrTemp);
				}
			}
		}
    }

    public void SaveItem(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// Saves the in-memory arrays, then reloads them so they are reshaped to designLevel. Reversing
    /// the order would reload the old saved data and lose the unsaved progress.
    /// </summary>
    public void RefreshPrefData()
    {
        UpdatePrefData();
        InitPrefData();
    }

    /// <summary>
    /// Writes the total score and the four arrays as JSON under their lights_ keys, reusing one
    /// JArray variable for each.
    /// </summary>
    private void UpdatePrefData()
    {     
		PlayerPrefs.SetInt("lights_total_score", s_iTotalScore);

        JArray _tempBestScore = new JArray();        
        for (int i = 0; i < s_aBestScore.Length; i++)
        {
            _tempBestScore.Add(s_aBestScore[i]);
        }
        PlayerPrefs.SetString("lights_best_score", _tempBestScore.ToString());

        _tempBestScore = new JArray();
		for (int i = 0; i < s_aLastLevel.Length; i++)
		{
			_tempBestScore.Add(s_aLastLevel[i]);
		}
		PlayerPrefs.SetString("lights_last_level", _tempBestScore.ToString());

        _tempBestScore = new JArray();
        for (int i = 0; i < s_aLevelStars.Count; i++)
        {
            JArray _tempArr = new JArray();
            for (int j = 0; j < s_aLevelStars[i].Length; j++)
            {
                _tempArr.Add(s_aLevelStars[i][j]);
            }
            _tempBestScore.Add(_tempArr);
        }
        PlayerPrefs.SetString("lights_level_stars", _tempBestScore.ToString());

		_tempBestScore = new JArray();
		for (int i = 0; i < s_aLevelStatus.Count; i++)
		{
			JArray _tempArr = new JArray();
			for (int j = 0; j < s_aLevelStatus[i].Length; j++)
			{
				_tempArr.Add(s_aLevelStatus[i][j]);
			}
			_tempBestScore.Add(_tempArr);
		}
		PlayerPrefs.SetString("lights_level_status", _tempBestScore.ToString());
    }

    /// <summary>
    /// Runs in order: next level, stars, status, then save and reload. UpdateLevelStatus asks
    /// LevelInfoController for the result, so it runs while the finished level is still loaded.
    /// </summary>
    public void UpdateScores()
    {
        UpdateLastLevel();
        UpdateLevelStars();
		UpdateLevelStatus();

		RefreshPrefData();
    }
    
    /// <summary>
    /// Raises the one-based next level to currentLevel + 2 but never lowers it, so replaying an old
    /// level changes nothing. When a level from 5 to 120 that is a multiple of 5 is first cleared,
    /// it logs event 1000 plus the level number (for example 1005). Every first clear also logs the
    /// score event.
    /// </summary>
    private void UpdateLastLevel()
    {
		if (currentLevel + 2 > s_aLastLevel [currentChapter]) 
		{
			s_aLastLevel[currentChapter] = currentLevel + 2;

			if (currentLevel + 1 == 5 || currentLevel + 1 == 10 || currentLevel + 1 == 15 || currentLevel + 1 == 20
				|| currentLevel + 1 == 25 || currentLevel + 1 == 30 || currentLevel + 1 == 35 || currentLevel + 1 == 40
                || currentLevel + 1 == 45 || currentLevel + 1 == 50 || currentLevel + 1 == 55 || currentLevel + 1 == 60
                || currentLevel + 1 == 65 || currentLevel + 1 == 70 || currentLevel + 1 == 75 || currentLevel + 1 == 80
                || currentLevel + 1 == 85 || currentLevel + 1 == 90 || currentLevel + 1 == 95 || currentLevel + 1 == 100
                || currentLevel + 1 == 105 || currentLevel + 1 == 110 || currentLevel + 1 == 115 || currentLevel + 1 == 120)
			{
				TSAppEventTrackerController.Instance.LogEventBehavior((currentLevel + 1 + 1000), string.Empty, string.Empty, string.Empty);
			}
            
    		TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_POST_SCORE, string.Empty, (currentLevel + 1).ToString(), string.Empty);
		}
    }


    /// <summary>
    /// Marks the current level with 2 if its stored value is lower; 2 is the only value written.
    /// </summary>
    private void UpdateLevelStars()
    {
		int[] tempArr = s_aLevelStars [currentChapter];
		if (tempArr.Length == 0 || tempArr == null) 
		{
			int cnt = designLevel [currentChapter];
			tempArr = new int[cnt];
			for (int i = 0; i < cnt; i++) 
			{
				tempArr[i] = 0;
			}
		}

		int newStar = 2;
		if (newStar > tempArr[currentLevel])
		{
			tempArr[currentLevel] = newStar;
			s_aLevelStars[currentChapter] = tempArr;
		}
    }

	/// <summary>
	/// Logs the level end with the new coin status, then keeps the higher of the old and new
	/// values. A replay with a worse result leaves the saved status unchanged.
	/// </summary>
	private void UpdateLevelStatus()
	{
		int[] tempArr = s_aLevelStatus[currentChapter];
		if (tempArr.Length == 0 || tempArr == null)
		{
			int cnt = designLevel[currentChapter];
			tempArr = new int[cnt];
			for (int i = 0; i < cnt; i++)
			{
				tempArr[i] = -1;
			}
		}


		int newStatus = LevelInfoController.instance.GetLevelCoinStatus();
		TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_LEVEL_END, string.Empty, (currentLevel + 1).ToString(), newStatus.ToString());
		if (newStatus > tempArr[currentLevel])
		{
			tempArr[currentLevel] = newStatus;
			s_aLevelStatus[currentChapter] = tempArr;
		}
	}

    /// <summary>
    /// Plays the click sound, hides the game, win and lose panels, and asks TSUIController for the
    /// main screen with false.
    /// </summary>
    public void HomeBtnClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);

        TSUIController.Instance.HideGame();
        TSUIController.Instance.HideWin();
        TSUIController.Instance.HideLose();

        TSUIController.Instance.ShowMain(false);
    }

    /// <summary>
    /// Fades out the countdown text over half a second, then loads the next level in a coroutine.
    /// </summary>
    public void NextBtnClick()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CLICK);
        GamePanelController.Instance.txt_currCountDown.CrossFadeAlpha(0.0f, 0.5f, false);
        StartCoroutine(StartNextBtnClick());
    }

    /// <summary>
    /// If the chapter has another level, it resets per-level state, advances currentLevel, waits
    /// 0.5 seconds, then loads the prefab and resets the panel. After the last level it waits 0.4
    /// seconds (twice fAnimationDuringTime) and shows level selection with the WantMore tip.
    /// </summary>
    IEnumerator StartNextBtnClick()
    {
		int CONFIRM_TYPE_GOTOSTORE = 6;

		isUseHint = false;

        // With 40 levels, index 38 moves on to 39, while index 39 takes the else branch.
        if (currentLevel + 1 < Instance.designLevel [currentChapter]) {
            Instance.iLoseTimes = 0;

            for (int i = 0; i < Instance.list_moveBlock_Vec.Count; i++) {
                Instance.list_moveBlock_Vec [i] = new Vector3 (0, 0, 0);
            }

            currentLevel++;

            // currentLevel has already been advanced during this wait.
            yield return new WaitForSeconds (0.5f);

            Instance.arrowRotation.z = 0;
            Instance.is_canTouch = true;

            Instance.InstantiateNewLevel (currentChapter, currentLevel);
            ClearMoveBlockPos ();

            // Moves the slide control back to local x 150.
            GamePanelController.Instance.slideObject.GetComponent<RectTransform> ().localPosition = new Vector3 (150, 0, 0);
            TSUIController.Instance.HideWin ();
            Instance.HideGoldGroup ();

            GamePanelController.Instance.RefreshLevelDisplay ();
            GamePanelController.Instance.txt_currCountDown.CrossFadeAlpha(5.0f, 0.5f, false);
            dottedLine.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));

            // Guides are tied to zero-based indices: guide 2 at 17 and guide 3 at 4.
            if (currentLevel == 17)
            {
                TSUIController.Instance.ShowGuide(2);
            }
			
			if (currentLevel == 4)
			{
				TSUIController.Instance.ShowGuide(3);
			}
			
        } else {
            yield return new WaitForSeconds (Instance.fAnimationDuringTime * 2);
            TSUIController.Instance.HideWin ();
            TSUIController.Instance.ShowLevelSelect (currentLevel);

            TSUIController.Instance.ShowTip(LocalizationService.Instance.GetTextByKey("WantMore"), true);

        }
    }

    public void ClearMoveBlockPos()
    {
        for (int i = 0; i < list_moveBlock_Vec.Count; i++)
        {
            list_moveBlock_Vec[i] = Vector3.zero;
        }
    }

    /// <summary>
    /// Reports one plus the number of levels marked 2 across all chapters, so 10 marked levels
    /// report 11.
    /// </summary>
    public void ReportScore()
    {
        int iStarsCount = 1;
		double[] arrCollect = new double[Instance.designLevel.Length];
        //计算收集度 计算总分数
		for (int j = 0; j < Instance.designLevel.Length; j++)
		{
			arrCollect [j] = 0;
			for (int i = 0; i < Instance.s_aLevelStars[j].Length; i++)
			{
				if (Instance.s_aLevelStars[j][i] == 2)
				{
					iStarsCount += 1;
					arrCollect[j] += 1;
				}
			}
			arrCollect[j] = arrCollect[j] / designLevel[j];
		}

        //根据积分排名上传分数
        NorvaZoUtils.Instance.ReportScoreImmediately(iStarsCount);
    }

    /// <summary>
    /// Destroys the object tagged Level at once, so only one level is present, then instantiates
    /// levels/&lt;name&gt; for iLevel under levelParent at zero local position and unit scale.
    /// </summary>
    public void InstantiateNewLevel(int iChapter, int iLevel)
    {		
        DestroyImmediate(GameObject.FindGameObjectWithTag("Level"));

        GameObject newLevels1 = (GameObject)Resources.Load("levels/"+levelsname1[iLevel]);
        newLevels1 = Instantiate(newLevels1);

        newLevels1.transform.parent = Instance.levelParent.transform;
        newLevels1.transform.localPosition = Vector3.zero;
        newLevels1.transform.localScale = Vector3.one;
		// After three or more losses in a row, the hint button is brought out by message.
		if (loseTime>2)
		{
			TSUIController.Instance.gamePanel.SendMessage("ScaleOutHintBtn");
		}
    }

    /// <summary>
    /// Counts played games only after more than two launches; Awake saves the launch count.
    /// </summary>
    public void AddGameStartTimes()
    {
        int startTimes = PlayerPrefs.GetInt("StartTimes", 0);
        if (startTimes > 2)
        {
            gameTimes = gameTimes + 1;
            if (gameTimes % 5 == 0 && NorvaZoUtils.Instance.isTapTap)
            {
            }
        }
    }

    /// <summary>
    /// Ends a level. A win records the status it is about to replace and calls UpdateScores; a loss
    /// logs its events. Either result may then show an ad unless no-ads was bought. The win or lose
    /// panel action runs half a second later if an ad was shown, and at once otherwise.
    /// </summary>
    public void CheckForWin(bool bIsWin)
    {
		bool isAds = false;
		// Every result re-enables the hint button and makes its cooldown image opaque.
		GamePanelController.Instance.btn_UseHint.interactable = true;
		Color hintCDColor = GamePanelController.Instance.HintCD.color;
		hintCDColor.a = 1;
		GamePanelController.Instance.HintCD.color = hintCDColor;
        if (bIsWin)
        {
            // This must be read here, before UpdateScores below can raise this slot.
            iLevelStatusBeforeWin = s_aLevelStatus[currentChapter][currentLevel];
            Instance.UpdateScores();
			#region Ads
			loseTime = 0;

			if (!ADSController.Instance.IsNoAdsInAppPurchased())
			{
				// Players whose first launch was on an earlier day take this branch; first-day
				// players take the else branch.
				DateTime lastLoginDate = DateTime.ParseExact(PlayerPrefs.GetString("FirstLoginDate", "19700101").ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
				if (lastLoginDate.DayOfYear < DateTime.Now.DayOfYear 
					|| lastLoginDate.Year < DateTime.Now.Year)
				{
					// Both branches roll against interstitial_success_all. The win counter and
					// date change only when the roll passes.
					double rate = TSAppEventTrackerController.Instance.GetDoubleRemoteConfigValueByKey("interstitial_success_all");
					int r_withdraw_rate = UnityEngine.Random.Range(0, 100);
					if (r_withdraw_rate < (int)(rate*100))
					{
						ADSController.SUCCESS_TYPE success = ADSController.SUCCESS_TYPE.CLICK_BTN_CLOSE;

						int iWinTime = 1;
						//活跃度
						DateTime tempDate = DateTime.ParseExact(PlayerPrefs.GetString("LastWinDate", "19700101").ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
						// If the last counted win was on an earlier day, the count restarts at 1.
						if (tempDate.DayOfYear < DateTime.Now.DayOfYear 
							|| tempDate.Year < DateTime.Now.Year)
						{
							iWinTime = 1;
						}
						else
						{
							iWinTime = PlayerPrefs.GetInt("TodayWinCount", 1);
						}
						
						long rewardTime = TSAppEventTrackerController.Instance.GetLongRemoteConfigValueByKey("rewarded_successforced_A");
						// A counted win whose number is one more than a multiple of rewardTime
						// gets the forced rewarded video, and the others get an interstitial. With
						// rewardTime 3, the 1st, 4th and 7th counted wins of the day get the
						// video.
						if (iWinTime % rewardTime == 1)
						{
							if (ADSController.Instance.isADSForceVideoReady())
							{
								ADSController.Instance.ShowVideoAds((int)success, "rewarded_successforced");
								isAds = true;
							}
						}
						else
						{
							TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_ELIGIBLE, "interstitial_success");
							if (ADSController.Instance.isADSStaticReady())
							{
							   	ADSController.Instance.ShowInterstitialAD((int)ADSController.SUCCESS_TYPE.CLOSED, "interstitial_success");
								isAds = true;
							}
						}

						iWinTime = iWinTime + 1;
						PlayerPrefs.SetInt("TodayWinCount", iWinTime);

						PlayerPrefs.SetString("LastWinDate", string.Format("{0:yyyyMMdd}", DateTime.Now));
					}
				}
				else
				{
					ADSController.SUCCESS_TYPE success = ADSController.SUCCESS_TYPE.CLOSED;
					double rate = TSAppEventTrackerController.Instance.GetDoubleRemoteConfigValueByKey("interstitial_success_all");
					int r_withdraw_rate = UnityEngine.Random.Range(0, 100);
					if (r_withdraw_rate < (int)(rate*100))
					{
						// On the first day, every roll that passes offers only an interstitial.
						int iWinTime = PlayerPrefs.GetInt("TodayWinCount", 1);

						TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_ELIGIBLE, "interstitial_success");
						if (ADSController.Instance.isADSStaticReady())
						{
						   	ADSController.Instance.ShowInterstitialAD((int)success, "interstitial_success");
							isAds = true;
						}
						
						iWinTime = iWinTime + 1;
						PlayerPrefs.SetInt("TodayWinCount", iWinTime);

						PlayerPrefs.SetString("LastWinDate", string.Format("{0:yyyyMMdd}", DateTime.Now));
					}
				}
			}
			#endregion
			if (isAds)
			{
				Invoke("DoWinAction", 0.5f);
			}
			else
			{
				DoWinAction();
			}
				
        }
		else
		{
			// Losses in a row, read by InstantiateNewLevel.
			loseTime = loseTime + 1;
			TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_LEVEL_END, string.Empty, (currentLevel + 1).ToString(), "-2");
			TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_LEVEL_LOSE_SINGLE_EVENT, string.Empty, (currentLevel + 1).ToString(), string.Empty);
			// The LOG_LEVEL_LOSE event is sent only for levels numbered below 122.
			if (currentLevel + 1 < 122)
			{
				TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_LEVEL_LOSE, string.Empty, (currentLevel + 1).ToString(), "-2");
			}
			
			#region Ads
			// The per-level daily loss count picks the ad rate, with one roll per loss. The first
			// loss of the day finds an old date, uses interstitial_failure_first and saves count
			// 2. The second and third losses read 2 and 3 and use interstitial_failure_second;
			// from the fourth on, interstitial_failure_others applies.
			if (!ADSController.Instance.IsNoAdsInAppPurchased())
			{
				int level = Instance.currentLevel;
				int lossTime = -1;

				double rate = 0;
				DateTime tempDate = DateTime.ParseExact(PlayerPrefs.GetString("LastLoseDate" + level, "19700101").ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
				int r_withdraw_rate = UnityEngine.Random.Range(0, 100);
				if (tempDate.DayOfYear < DateTime.Now.DayOfYear 
					|| tempDate.Year < DateTime.Now.Year)
				{
					lossTime = 1;
					rate = TSAppEventTrackerController.Instance.GetDoubleRemoteConfigValueByKey("interstitial_failure_first");
					if (r_withdraw_rate < (int)(rate*100))
					{
						TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_ELIGIBLE, "interstitial_failure");
						if (ADSController.Instance.isADSStaticReady())
						{
							ADSController.Instance.ShowInterstitialAD((int)ADSController.SUCCESS_TYPE.CLOSED, "interstitial_failure");
							isAds = true;
						}
					}
				}
				else
				{
					lossTime = PlayerPrefs.GetInt("TodayLoseCount" + level, 1);
					if (lossTime == 2 || lossTime == 3)
					{
						rate = TSAppEventTrackerController.Instance.GetDoubleRemoteConfigValueByKey("interstitial_failure_second");
						if (r_withdraw_rate < (int)(rate*100))
						{
							TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_ELIGIBLE, "interstitial_failure");
							if (ADSController.Instance.isADSStaticReady())
							{
								ADSController.Instance.ShowInterstitialAD((int)ADSController.SUCCESS_TYPE.LOST2_3_TIMES, "interstitial_failure");
								isAds = true;
							}
						}
					}
					else
					{
						rate = TSAppEventTrackerController.Instance.GetDoubleRemoteConfigValueByKey("interstitial_failure_others");
						if (r_withdraw_rate < (int)(rate*100))
						{
							TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_ELIGIBLE, "interstitial_failure");
							if (ADSController.Instance.isADSStaticReady())
							{
								ADSController.Instance.ShowInterstitialAD((int)ADSController.SUCCESS_TYPE.AFTER_LOST3_TIMES, "interstitial_failure");
								isAds = true;
							}
						}
					}
				}

				// The count and date are saved whatever the roll gave, but only for players
				// without no-ads.
				lossTime = lossTime + 1;
				PlayerPrefs.SetInt("TodayLoseCount" + level, lossTime);

				PlayerPrefs.SetString("LastLoseDate" + level, string.Format("{0:yyyyMMdd}", DateTime.Now));
			}
			#endregion
			if (isAds)
			{
				Invoke("DoLoseAction", 0.5f);
			}
			else
			{
				DoLoseAction();
			}

		}
    }

    /// <summary>
    /// Plays the cheer sound and hands the win flow to the game panel. CheckForWin calls it by name
    /// through Invoke.
    /// </summary>
    private void DoWinAction()
    {
        TSSoundController.Instance.PlaySound(TSSoundController.SOUND_TYPE.CHEER);
        
        GamePanelController.Instance.DoWinAction();
    }

    /// <summary>
    /// Called by name from CheckForWin through Invoke.
    /// </summary>
    private void DoLoseAction()
    {
        GamePanelController.Instance.DoLoseAction();
    }
#endregion

    /// <summary>
    /// Moves the dotted hint line onto the arrow's position.
    /// </summary>
    public void HintArrowPos()
    {
       
        dottedLine.transform.position = arrow.transform.position;
		
    }

    /// <summary>
    /// Hides the dotted line first. While a hint is in use, it shows the line again only if the
    /// aim-at switch is 1 and a nonzero aim was saved, and it restores the saved rotation. The line
    /// is then moved to the arrow.
    /// </summary>
    public void saveArrowPos()
    {
        dottedLine.SetActive(false);
		if (isUseHint)	//resume hint
		{
			if (FunctionSwitchController.Instance.bUseAimAt == 1)
			{
				if (Instance.arrowRotation.z != 0)
				{
					dottedLine.SetActive(true);
				}
			}
			else
			{
				dottedLine.SetActive(false);
			}
			dottedLine.transform.localRotation = Instance.arrowRotation;
		}
        dottedLine.transform.position = Instance.arrow.transform.position;
    }

    /// <summary>
    /// Adds to one prop counter, saves it and shows a tip with the count. When count is above 1 the
    /// tip key gets an added s, so 3 sublines use Sublines.
    /// </summary>
    public void AddPropCount(PropType propType,int count)
    {
        string strName = string.Empty;
        switch (propType)
        {
            case PropType.PROP_SUBLINE:
                SubLineCount = SubLineCount + count;
                PlayerPrefs.SetInt("SubLineCount",SubLineCount);
                strName = "Subline";
                break;
            case PropType.PROP_ACCURATE:
                AccurateCount = AccurateCount + count;
                PlayerPrefs.SetInt("AccurateCount", AccurateCount);
                strName = "Accurate";
                break;
            default:
                TSUIController.Instance.ShowTip("please check prop type!", false);
                break;
        }

        if (count > 1)
        {
            TSUIController.Instance.ShowTip(LocalizationService.Instance.GetTextByKey_1(strName + "s",count.ToString()), true);
        }
        else
        {
            TSUIController.Instance.ShowTip(LocalizationService.Instance.GetTextByKey_1(strName,count.ToString()), true);
        }
    }

    /// <summary>
    /// Takes props only when count is positive and no more than the stock. Otherwise nothing
    /// changes and a tip is shown.
    /// </summary>
    public void SubPropCount(PropType propType, int count)
    {
        switch (propType)
        {
            case PropType.PROP_SUBLINE:

                if (SubLineCount >= count && count > 0)
				{
					SubLineCount = SubLineCount - count;
					PlayerPrefs.SetInt("SubLineCount", SubLineCount);
				}
                else
                {
                    TSUIController.Instance.ShowTip("prop count not enough!", false);
                }
                break;

            case PropType.PROP_ACCURATE:
				if (AccurateCount >= count && count > 0)
				{
					AccurateCount = AccurateCount - count;
					PlayerPrefs.SetInt("AccurateCount", AccurateCount);
				}
                else
                {
                    TSUIController.Instance.ShowTip("prop count not enough!", true);
                }
                break;
            default:
                TSUIController.Instance.ShowTip("please check prop type!", true);
                break;
        }
    }

    /// <summary>
    /// Adds hints, saves them, and shows GetHint or GetHints depending on count. The hint text is
    /// refreshed if the game panel is active.
    /// </summary>
    public void AddHintCount(int count)
    {
        HintCount = HintCount + count;
        PlayerPrefs.SetInt("HintCount",HintCount);

        if (count > 1)
        {
            TSUIController.Instance.ShowTip(LocalizationService.Instance.GetTextByKey_1("GetHints", count.ToString()),true);
        }
        else
        {
                TSUIController.Instance.ShowTip(LocalizationService.Instance.GetTextByKey_1("GetHint", count.ToString()),true);
        }

        if (TSUIController.Instance.gamePanel.activeInHierarchy)
        {
            GamePanelController.Instance.RefreshHintText();
        }
    }

    /// <summary>
    /// Subtracts the whole count whenever the stock is above 0; at 0 nothing changes. The hint text
    /// is refreshed in both cases while the game panel is active.
    /// </summary>
    public void SubHintCount(int count)
    {
        if (HintCount > 0)
        {
            HintCount = HintCount - count;
            PlayerPrefs.SetInt("HintCount",HintCount);
        }
        if (TSUIController.Instance.gamePanel.activeInHierarchy)
        {
            GamePanelController.Instance.RefreshHintText();
        }
    }

    /// <summary>
    /// Reads the saved value from PlayerPrefs rather than the field; the add and sub methods keep
    /// the two equal.
    /// </summary>
    public int GetPropCountByType(PropType pt)
    {
        int count = 0;
        switch (pt)
        {
            case PropType.PROP_SUBLINE:
                count = PlayerPrefs.GetInt("SubLineCount", 0);
                break;
            case PropType.PROP_ACCURATE:
                count = PlayerPrefs.GetInt("AccurateCount", 0);
                break;
            default:
                TSUIController.Instance.ShowTip("get prop count error,please check prop type!", true);
                break;
        }
        return count;
    }

    /// <summary>
    /// Adds gold, saves it and animates the label up from the old total. The collect effect splits
    /// count into pieces: below 100 into pieces of 5 (50 gives 10), then 10 up to 299, 60 up to
    /// 999, 100 up to 3999 and 200 up to 9999. Amounts of 10000 or more show no pieces. The pieces
    /// are cleared ten seconds later.
    /// </summary>
    public void AddGoldCount(int count)
    {
        GoldCount = GoldCount + count;
        txt_GoldText.text = GoldCount.ToString();
        StartCoroutine(JumpNumber(txt_GoldText, GoldCount - count, count, GameManager.ADD));
        PlayerPrefs.SetInt("GoldCount", GoldCount);

		Color gemColor = GameDataController.Instance.GetCurrThemeColor((int)GameDataController.COLOR_TYPE.BG_LIGHT);
		if (count < 100)
		{
			CollectingEffectController.Instance.CollectItem(count / 5, 5, gemColor);
		}
		else if (count >= 100 && count < 300)
		{
			CollectingEffectController.Instance.CollectItem(count / 10, 10, gemColor);
		}
		else if (count >= 300 && count < 1000)
		{
			CollectingEffectController.Instance.CollectItem(count / 60, 60, gemColor);
		}
		else if (count >= 1000 && count < 4000)
		{
			CollectingEffectController.Instance.CollectItem(count / 100, 100, gemColor);
		}
		else if (count >= 4000 && count < 10000)
		{
			CollectingEffectController.Instance.CollectItem(count / 200, 200, gemColor);
		}

		StartCoroutine(deletCollectingEffect());
    }

	/// <summary>
	/// Moves the label from start by the amount end, up or down, over 100 frames: 99 steps of end /
	/// 100, each rounded, then the exact final value at normal scale. For example, start 200 and
	/// end 50 show 200, 201 and so on up to 250. The text stays at scale 1.3 during the run.
	/// </summary>
	public IEnumerator JumpNumber(UnityEngine.UI.Text textObject, double start, double end, bool isAdd)
	{
		string text = textObject.text;

		double result = 0;
		double delta = end / 100;//rate of changing
		result = 0;
		for (int i = 0; i < 99; i++)
		{
			result = result + delta;
			if (isAdd)
			{
				textObject.text = (start + System.Math.Round(result, 0)).ToString();
			}
			else
			{
				textObject.text = (start - System.Math.Round(result, 0)).ToString();
			}
			textObject.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			yield return 1;
		}
		result = end;
		if (isAdd)
		{
			textObject.text = (start + System.Math.Round(result, 0)).ToString();
		}
		else
		{
			textObject.text = (start - System.Math.Round(result, 0)).ToString();
		}
		textObject.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Works like AddGoldCount, but the effect starts at pos. An amount of 500 gives 10 pieces of
	/// 50, other amounts above 5 give pieces of 5, and amounts of 5 or less pass count for both
	/// numbers, so 3 gives 3 pieces of 3.
	/// </summary>
	public void AddGoldCollectIPositionType(Vector3 pos, int count)
	{
		GoldCount = GoldCount + count;
		PlayerPrefs.SetInt("GoldCount", GoldCount);
		txt_GoldText.text = GoldCount.ToString();
		StartCoroutine(JumpNumber(txt_GoldText, GoldCount - count, count, GameManager.ADD));

		Color gemColor = GameDataController.Instance.GetCurrThemeColor((int)GameDataController.COLOR_TYPE.BG_LIGHT);
		if (count > 5 )
		{
			if (count == 500)
			{
				CollectingEffectController.Instance.CollectItemAtPosition(count / 50, pos, 50, gemColor);
			}
			else
			{
				CollectingEffectController.Instance.CollectItemAtPosition(count / 5, pos, 5, gemColor);
			}
		}
		else
		{
			CollectingEffectController.Instance.CollectItemAtPosition(count, pos, count, gemColor);

		}

		StartCoroutine(deletCollectingEffect());
	}
	/// <summary>
	/// Waits ten seconds, then destroys every child of GemPopupPoint, including any added by later
	/// gains during the wait. Destroy takes effect at the end of the frame, so childCount does not
	/// shrink during the loop.
	/// </summary>
	private IEnumerator deletCollectingEffect()
	{
		yield return new WaitForSeconds(10);

		for (int i = 0; i < GemPopupPoint.transform.childCount; i++)
		{
			GameObject obj = GemPopupPoint.transform.GetChild(i).gameObject;
			Destroy(obj);
		}


	}


	/// <summary>
	/// Spends gold only when the balance covers it, animating the label down from the old total.
	/// Otherwise it shows the Uncoin tip with a store link.
	/// </summary>
	public void SubGoldCount(int count)
    {
        if (GoldCount >= count)
        {
            GoldCount = GoldCount - count;
            txt_GoldText.text = GoldCount.ToString();
            StartCoroutine(JumpNumber(txt_GoldText, GoldCount + count, count, GameManager.SUB));
            PlayerPrefs.SetInt("GoldCount", GoldCount);

            GoldCount = PlayerPrefs.GetInt("GoldCount", 0);
        } else {
            TSUIController.Instance.ShowTip(LocalizationService.Instance.GetTextByKey("Uncoin"), false, TipPanelController.OPEN_STORE);	
        }
    }

    public void RefreshGoldText()
    {
        txt_GoldText.text = GoldCount.ToString();
    }

    /// <summary>
    /// Counts the label down in steps of 10 every 0.1 seconds. A count of 35 gives 3 steps, ending
    /// at GoldCount - 30.
    /// </summary>
    IEnumerator SubGoldAnim(int count)
    {
        for(int i = 1; i <= (count / 10); i++)
        {
            
            yield return new WaitForSeconds(0.1f);
            txt_GoldText.text = (GoldCount - i * 10).ToString();

        }
    }


    public void AddVideoWatchedCount(int count,int type = 0)
    {
    }

	/// <summary>
	/// Uses one free video and pays HINT_COIN gold at this object's position; with 50, that is 10
	/// pieces of 5.
	/// </summary>
	public void WatchFreeVideo()
	{
		SubFreeVideoCount();
		AddGoldCollectIPositionType(transform.position , HINT_COIN);
	}

	/// <summary>
	/// Decrements the saved free count, never below 0, and stamps today so that Awake refills it to
	/// 5 on a later day.
	/// </summary>
	public void SubFreeVideoCount()
	{
		i_FreeCoinTime = GetFreeCoinTime();
		if (i_FreeCoinTime > 0)
		{
			i_FreeCoinTime--;
		}
		else
		{
			i_FreeCoinTime = 0;
		}
		PlayerPrefs.SetInt("FreeCoinTime",i_FreeCoinTime);

		i_FreeCoinReset = string.Format("{0:yyyyMMdd}",DateTime.Now);
		PlayerPrefs.SetString("FreeCoinReset",i_FreeCoinReset);
	}

	/// <summary>
	/// The default is 0, but Awake saves a value at launch.
	/// </summary>
	public int GetFreeCoinTime()
	{
		return PlayerPrefs.GetInt("FreeCoinTime", 0);
	}

	/// <summary>
	/// Claims today's reward: it counts the claim, marks today's reward as taken and stamps the
	/// date, so Awake offers it again on a later day.
	/// </summary>
	public void SubDailyReward()
	{
		i_GetDailyReward ++;
		PlayerPrefs.SetInt("GetDailyReward",i_GetDailyReward);
		i_DailyReward = 0;
		PlayerPrefs.SetInt("DailyReward",i_DailyReward);
		
		i_DailyRewardReset = string.Format("{0:yyyyMMdd}",DateTime.Now);
		PlayerPrefs.SetString("DailyRewardReset",i_DailyRewardReset);
	}

	/// <summary>
	/// Starts a hint sale lasting i_Hint_CD seconds from now and lowers the price to hintPrice if
	/// that is cheaper; a higher hintPrice keeps the current price. ForeverHintPrice is not
	/// touched, so once the sale end has passed, the next launch goes back to the normal price.
	/// </summary>
	public void RefreshHintTime(long i_Hint_CD, int hintPrice = 100)
	{
		i_HintSale_CD = i_Hint_CD;

		
		var startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
		var nowTime = DateTime.Now;
		long unixTime = (long)System.Math.Round((nowTime - startTime).TotalMilliseconds, MidpointRounding.AwayFromZero); 
		i_HintSale_time = unixTime/1000 + i_Hint_CD;

		PlayerPrefs.SetString("HintScaleTime", i_HintSale_time.ToString());
		if (hintPrice < i_HintPrice) i_HintPrice = hintPrice;
		// The sale price is kept with its end time, so a restart during the sale keeps it.
		PlayerPrefs.SetInt("HintSalePrice", i_HintPrice);
	}

	/// <summary>
	/// Slides the gold bar to local y 614 in half a second. ignoretimescale lets it move even when
	/// the game's time scale is changed.
	/// </summary>
	public void ShowGoldGroup()
	{
		iTween.MoveTo(obj_GoldGroup, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(289, 614, 0), "time", 0.5f, "ignoretimescale", true));
	}

	/// <summary>
	/// Slides the gold bar up to local y 1000 in 0.4 seconds.
	/// </summary>
	public void HideGoldGroup()
	{
		iTween.MoveTo(obj_GoldGroup, iTween.Hash("easeType", iTween.EaseType.easeInOutBack, "isLocal", true, "position", new Vector3(289, 1000, 0), "time", 0.4f, "ignoretimescale", true));
	}
}
