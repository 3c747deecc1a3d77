using System.Collections.Generic;
using UnityEngine;
using UTNotifications;
using System;

public class TSNotification : MonoBehaviour
{
    public static TSNotification s_instance;
    public static TSNotification Instance
    {
        get
        {

            if (s_instance == null)
            {
                s_instance = FindObjectOfType<TSNotification>();
            }
            return s_instance;
        }
    }

    private int iUseNoti = 0;

    public const int DAILY_GIFT = 1;
    public const int TIMELIMIT_GIFT = 2;
    public const int DAILY_CALL = 3;
    public const int BACK_PLAY = 4;
    public const int DAILY_REWARD = 5;
    void Start()
    {
#if UNITY_ANDROID || UNITY_IOS
        ResetAllNoti();
#endif
    }

    public void ResetAllNoti()
    {
        iUseNoti = PlayerPrefs.GetInt("UseNoti", 0);
        if (iUseNoti == 1)
        {
            InitNoti();
            CreateLocalNotificationById(DAILY_GIFT);
            CreateLocalNotificationById(DAILY_CALL);
            CreateLocalNotificationById(TIMELIMIT_GIFT);
            CreateLocalNotificationById(DAILY_REWARD);
        }
    }

    public bool NotiAllowed()
    {
        return Manager.Instance.NotificationsAllowed();
    }

    public void InitNoti()
    {
        Manager.Instance.OnNotificationClicked += (notification) =>
        {
            Debug.Log(notification.text + " clicked");
            if (notification.userData != null && notification.userData.ContainsKey("event_type"))
            {
                var value = notification.userData["event_type"];
                switch (value)
                {
                    case "DAILY_GIFT":
                        DailyGiftNotiClick();
                        break;
                    case "TIMELIMIT_GIFT":
                        TimeLimitGiftNotiClick();
                        break;
                    case "DAILY_CALL":
                        DailyCallNotiClick();
                        break;
                    case "BACK_PLAY":
                        BackPlayNotiClick();
                        break;
                    case "DAILY_REWARD":
                        DailyRewardNotiClick();
                        break;
                    default:
                        Debug.LogWarning("Unexpected event_type: " + value);
                        break;
                }
            }
        };

        Manager.Instance.OnNotificationsReceived += (receivedNotifications) =>
        {
            foreach (var notification in receivedNotifications)
            {
                Debug.Log(notification.text + " xzz received/triggered");
            }
        };

        Manager.Instance.Initialize(true, 0, false);
    }



    void Update()
    {

    }

    void DailyCallNotiClick()
    {
        Debug.Log("xzz == DailyCallNotiClick");
    }

    void DailyGiftNotiClick()
    {
        Debug.Log("xzz == DailyGiftNotiClick");
    }

    void BackPlayNotiClick()
    {
        Debug.Log("xzz == BackPlayNotiClick");
    }

    void DailyRewardNotiClick()
    {
        Debug.Log("xzz == DailyRewardNotiClick");
    }

    void TimeLimitGiftNotiClick()
    {
        Debug.Log("xzz == TimeLimitGiftNotiClick");
    }

    public void CancelAll()
    {
        Manager.Instance.CancelAllNotifications();
    }

    public void CancelNotiById(int notiId)
    {
        Manager.Instance.CancelNotification(notiId);
    }


    public void CreateLocalNotificationById(int notiId)
    {
        Dictionary<string, string> dictNotiParam = new Dictionary<string, string>();
        if (notiId == DAILY_GIFT)
        {
            CancelNotiById(DAILY_GIFT);
            dictNotiParam.Add("event_type", "DAILY_GIFT");
            Manager.Instance.ScheduleNotification(
                DateTime.Now.AddDays(1)
                  , LocalizationService.Instance.GetTextByKey("NotiTitle4")
                  , LocalizationService.Instance.GetTextByKey("NotiContent7")
                  , DAILY_GIFT
                  , dictNotiParam
                  , "ts_profile"
                  , -1, null);
        }
        else if (notiId == TIMELIMIT_GIFT)
        {
            if (GameManager.i_Gift_time > DateTimeOffset.Now.ToUnixTimeSeconds())
            {
                CancelNotiById(TIMELIMIT_GIFT);
                dictNotiParam.Add("event_type", "TIMELIMIT_GIFT");
                Manager.Instance.ScheduleNotification((int)(GameManager.i_Gift_time - DateTimeOffset.Now.ToUnixTimeSeconds())
                , LocalizationService.Instance.GetTextByKey("NotiTitle2")
                , LocalizationService.Instance.GetTextByKey("NotiContent5")
                , TIMELIMIT_GIFT
                , dictNotiParam
                , "ts_profile"
                , -1, null);
            }
        }
        else if (notiId == DAILY_CALL)
        {
            CancelNotiById(DAILY_CALL);
            dictNotiParam.Add("event_type", "DAILY_CALL");

            DateTime now = DateTime.Now;
            DateTime dt;
            if (now.Hour >= 8)
            {
                dt = now.AddDays(1);
            }
            else
            {
                dt = now;
            }
            dt = new DateTime(dt.Year, dt.Month, dt.Day, 8, 0, 5, DateTimeKind.Local);
            TimeSpan span = dt - now;
            string[] aNotiStrKeys = new string[4] { "NotiContent1", "NotiContent2", "NotiContent3", "NotiContent4" };
            Manager.Instance.ScheduleNotificationRepeating((int)span.TotalSeconds, TimeUtils.DaysToSeconds(1),
                 LocalizationService.Instance.GetTextByKey("NotiTitle1")
                , LocalizationService.Instance.GetTextByKey(aNotiStrKeys[UnityEngine.Random.Range(0, 4)])
                 , DAILY_CALL
                  , dictNotiParam
                  , "ts_profile"
                  , -1, null);
        }
        else if (notiId == BACK_PLAY)
        {
            CancelNotiById(BACK_PLAY);
            dictNotiParam.Add("event_type", "BACK_PLAY");
            Manager.Instance.ScheduleNotification(180
                , LocalizationService.Instance.GetTextByKey("NotiTitle3")
                , LocalizationService.Instance.GetTextByKey("NotiContent6")
                , BACK_PLAY
                , dictNotiParam
                , "ts_profile"
                , -1, null);
        }
        else if (notiId == DAILY_REWARD)
        {
            CancelNotiById(DAILY_REWARD);
            dictNotiParam.Add("event_type", "DAILY_REWARD");
            DateTime now = DateTime.Now;
            DateTime dt;
            if (now.Hour >= 12)
            {
                dt = now.AddDays(1);
            }
            else
            {
                dt = now;
            }
            dt = new DateTime(dt.Year, dt.Month, dt.Day, 12, 0, 5, DateTimeKind.Local);
            TimeSpan span = dt - now;
            Manager.Instance.ScheduleNotificationRepeating((int)span.TotalSeconds, TimeUtils.DaysToSeconds(1),
                LocalizationService.Instance.GetTextByKey("NotiTitle5")
                , LocalizationService.Instance.GetTextByKey("NotiContent8")
                , DAILY_REWARD
                 , dictNotiParam
                 , "ts_profile"
                 , -1, null);
        }
    }

    public void SetNotiEnable(bool bIsEnable)
    {
        Manager.Instance.SetNotificationsEnabled(bIsEnable);
    }

    public void TestNotification()
    {
        Debug.Log("xzz == TestNotification");
        Dictionary<string, string> dictNotiParam = new Dictionary<string, string>();
        dictNotiParam.Add("event_type", "DAILY_GIFT");
        Manager.Instance.PostLocalNotification("testnoti1title", "testnoticontent1", 6, dictNotiParam);
    }

    public void TestScheduleNotification()
    {
        Debug.Log("xzz == TestScheduleNotification");
        Dictionary<string, string> dictNotiParam = new Dictionary<string, string>();
        dictNotiParam.Add("event_type", "DAILY_GIFT");
        Manager.Instance.ScheduleNotification(10, "testnoti2title", "testnoticontent2"
       , 7, dictNotiParam, "ts_profile");
    }

}
