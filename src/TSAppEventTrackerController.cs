/*
 * Forwards game analytics to Firebase Analytics, AppsFlyer and the Facebook SDK, and serves
 * Firebase Remote Config values with local fallbacks. Awake probes Google Play Services into
 * bIsGoogleOK. Start then builds the remote-config defaults, loads or creates a persisted random
 * user id, configures Firebase and AppsFlyer, and, if no advertising id is stored yet, requests
 * one asynchronously. Each public LogEvent* method first checks that Play Services is available or
 * the Facebook SDK is initialized. It then maps an integer stage code or a name to event names and
 * parameter sets and sends them to each backend whose own flag allows it. PlayerPrefs holds the
 * state that must survive restarts: the user id, the advertising id, and one-shot flags for the id
 * upload and the second-day login event.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;
using Firebase.RemoteConfig;
using Facebook.Unity;
using System;
using System.Threading.Tasks;
using System.Security.Cryptography;

public class TSAppEventTrackerController : MonoBehaviour
{

    /// <summary>
    /// Stage 0 has no dedicated branch in LogEventBehavior; it falls through to the final switch
    /// there and is sent as "IntoMain".
    /// </summary>
    public static int LOG_OPEN_APP = 0;

    /// <summary>
    /// Codes 1–7 and 15–16 are turned into plain event names by the last switch in
    /// LogEventBehavior, while codes 8–14 each have their own branch that attaches parameters.
    /// </summary>
    public static int LOG_INTOLEVEL_SELECT = 1;
    public static int LOG_INTOGAME = 2;
    public static int LOG_USEHINT = 3;
    public static int LOG_ASKFRIEND = 4;
    public static int LOG_GIFTBOX_SHOW = 5;
    public static int LOG_GIFTBOX_GAIN_SINGLE = 6;
    public static int LOG_GIFTBOX_GAIN_DOUBLE = 7;
    public static int LOG_TASK_FINISH = 8;
    public static int LOG_LEVEL_END = 9;
    public static int LOG_POST_SCORE = 10;
    public static int LOG_LEVEL_LOSE = 11;
    public static int LOG_LEVEL_LOSE_SINGLE_EVENT = 12;
    public static int LOG_SECOND_LOGIN = 13;
    public static int LOG_SKIP_LEVEL = 14;

    public static int LOG_BUY_LIGHT_THEME = 15;

    public static int LOG_WATCH_MARQUEE = 16;

    /// <summary>
    /// Milestone codes are 1000 plus the level number, so LogEventBehavior recovers the level by
    /// subtracting 1000. For example, 1035 becomes "z_Level_35_success" in Firebase and
    /// "zLevel35success" for AppsFlyer and Facebook. A new milestone needs both a constant here and
    /// a matching term in the long condition in LogEventBehavior.
    /// </summary>
    public static int LOG_LEVEL_5_END = 1005;
    public static int LOG_LEVEL_10_END = 1010;
    public static int LOG_LEVEL_15_END = 1015;
    public static int LOG_LEVEL_20_END = 1020;
    public static int LOG_LEVEL_25_END = 1025;
    public static int LOG_LEVEL_30_END = 1030;
    public static int LOG_LEVEL_35_END = 1035;
    public static int LOG_LEVEL_40_END = 1040;
    public static int LOG_LEVEL_45_END = 1045;
    public static int LOG_LEVEL_50_END = 1050;
    public static int LOG_LEVEL_55_END = 1055;
    public static int LOG_LEVEL_60_END = 1060;
    public static int LOG_LEVEL_65_END = 1065;
    public static int LOG_LEVEL_70_END = 1070;
    public static int LOG_LEVEL_75_END = 1075;
    public static int LOG_LEVEL_80_END = 1080;
    public static int LOG_LEVEL_85_END = 1085;
    public static int LOG_LEVEL_90_END = 1090;
    public static int LOG_LEVEL_95_END = 1095;
    public static int LOG_LEVEL_100_END = 1100;
    public static int LOG_LEVEL_105_END = 1105;
    public static int LOG_LEVEL_110_END = 1110;
    public static int LOG_LEVEL_115_END = 1115;
    public static int LOG_LEVEL_120_END = 1120;

    /// <summary>
    /// Stage codes for LogEventPurchase only; their values repeat behavior codes, which does not
    /// clash because each method compares only against its own group.
    /// </summary>
    public static int LOG_PURCHASE_START = 1;
    public static int LOG_PURCHASE_END = 2;

    /// <summary>
    /// Stage codes for LogEventVideoAds; of these, only GAINREWARD leads to an event being sent.
    /// </summary>
    public static int LOG_VIDEOADS_POPUP = 1;
    public static int LOG_VIDEOADS_WATCHOVER = 2;
    public static int LOG_VIDEOADS_GAINREWARD = 3;

    /// <summary>
    /// Stage codes for LogEventStaticAds; each of the three sends an event under its own name.
    /// </summary>
    public static int LOG_STATICADS_ELIGIBLE = 1;
    public static int LOG_STATICADS_SHOW = 2;
    public static int LOG_STATICADS_CLOSE = 3;

    /// <summary>
    /// Set true at the end of both TaptapFirebase and InitializeFirebase.
    /// </summary>
    protected bool firebaseInitialized = false;
    /// <summary>
    /// Persisted under "UserId". It must be filled before TaptapFirebase and InitAppsflyer run,
    /// since both hand it to their SDKs as the user id.
    /// </summary>
    private string usrId;
    /// <summary>
    /// Result of the Play Services probe in Awake. It gates every AppsFlyer send, the remote-config
    /// fetch and the Firebase branch of the remote-config getters.
    /// </summary>
    private bool bIsGoogleOK;

    /// <summary>
    /// Advertising id; empty until the async callback sets it or OnInitComplete loads a stored copy
    /// from PlayerPrefs.
    /// </summary>
    public string GaidOrIDFA = string.Empty;
    private string status = "Ready";
    private string lastResponse = string.Empty;

    /// <summary>
    /// Tracking-enabled answer from the advertising id callback; Awake resets it and only that
    /// callback sets it.
    /// </summary>
    private bool ADTrackEnable = false;

    /// <summary>
    /// Shared payload fields, replaced by a new dictionary before each send, so no parameters carry
    /// over from one event to the next.
    /// </summary>
    Dictionary<string, string> afLogEventDic;
    Dictionary<string, object> fbLogEventDic;
    /// <summary>
    /// Local remote-config defaults. Start fills them, InitializeFirebase hands them to Firebase,
    /// and the getters read them directly when Firebase is not used. A getter throws
    /// KeyNotFoundException on that path for any key not added in Start.
    /// </summary>
    private Dictionary<string, object> defaultRemoteDic = new Dictionary<string, object>();

    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    public static TSAppEventTrackerController s_instance = null;
    public static TSAppEventTrackerController Instance
	{
        get
        {
            // Lazy lookup: while nothing is cached, each access searches the scene with
            // FindObjectOfType; the result stays null if no such component exists.
            if (s_instance == null)
                s_instance = (TSAppEventTrackerController)FindObjectOfType(typeof(TSAppEventTrackerController));

            return s_instance;
        }
	}

    /// <summary>
    /// Uses JNI to ask the Android GoogleApiAvailability singleton whether Play Services is usable
    /// for the current Unity activity. It depends on these Android Java classes being reachable.
    /// </summary>
    public bool IsPlayServicesAvailable()
    {
        AndroidJavaClass GooglePlayServicesUtilityClass = new AndroidJavaClass("com.google.android.gms.common.GoogleApiAvailability");
        AndroidJavaObject GooglePlayServicesUtilityObject = GooglePlayServicesUtilityClass.CallStatic<AndroidJavaObject>("getInstance");
        AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        int resultCode = GooglePlayServicesUtilityObject.Call<int>("isGooglePlayServicesAvailable", unityActivity);
        return resultCode == 0; //0 defined as ConnectionResult.SUCCESS in Java library
    }

    /// <summary>
    /// Awake runs before Start, so bIsGoogleOK is already known when the SDK setup and any event
    /// call check it.
    /// </summary>
    void Awake()
        {
            bIsGoogleOK = IsPlayServicesAvailable();
            ADTrackEnable = false;
        }

    /// <summary>
    /// Status and LastResponse only hold text written by the two Facebook callbacks below.
    /// </summary>
    protected string Status
    {
        get
        {
            return this.status;
        }
        set
        {
            this.status = value;
        }
    }

    protected string LastResponse
    {
        get
        {
            return this.lastResponse;
        }
        set
        {
            this.lastResponse = value;
        }
    }

    /// <summary>
    /// Facebook post-init handler. It activates the app when the SDK is up, sends the advertising
    /// id once, and fires the second-day login event.
    /// </summary>
    private void OnInitComplete()
    {
        this.Status = "Success - Check log for details";
        this.LastResponse = "xzz Success Response: OnInitComplete Called\n";
        string logMessage = string.Format(
           "xzz OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            Facebook.Unity.FB.IsLoggedIn,
            Facebook.Unity.FB.IsInitialized); 

        if (Facebook.Unity.FB.IsInitialized)
        {
            // Signal an app activation App Event
            Facebook.Unity.FB.ActivateApp();
        }
        else
        {
            Debug.Log("xzz Failed to Initialize the Facebook SDK");
        }

        // "SendGaid" stays "na" until the id has been sent once. This makes the upload one-shot
        // across launches.
        string sendGaid = PlayerPrefs.GetString("SendGaid", "na");
        // GaidOrIDFA is filled by the async advertising id callback, or stored by it on an earlier
        // start; while it is empty nothing is sent and the flag stays unset.
        GaidOrIDFA = PlayerPrefs.GetString("GaidOrIDFA", GaidOrIDFA);

        // Both conditions must hold: the flag is still unset and an id is known. A launch before
        // the callback has stored an id simply retries on a later start.
        if (sendGaid.Equals("na") && GaidOrIDFA != string.Empty)
        {
            fbLogEventDic = new Dictionary<string, object>();
            fbLogEventDic.Add("GaidOrIDFA", GaidOrIDFA);
            Facebook.Unity.FB.LogAppEvent("GaidOrIDFA", null, fbLogEventDic);
            PlayerPrefs.SetString("SendGaid", "true");
        }

        // FirstLoginDate is read as yyyyMMdd text. When nothing is stored, the default parses to a
        // far-past day, so the comparison below fails. ParseExact throws FormatException if stored
        // text has another shape.
        DateTime firstLoginDay = DateTime.ParseExact(PlayerPrefs.GetString("FirstLoginDate", "19700101").ToString(), "yyyyMMdd",
                                       System.Globalization.CultureInfo.CurrentCulture);

        // Passes only on the calendar day right after the first login. With a stored first day D,
        // a launch on D+1 passes, while launches on D or D+2 do not; DateTime.Now means local time
        // decides the day.
        if (firstLoginDay.Date.AddDays(1) == DateTime.Now.Date)
        {
            Debug.Log("xzzzzz  day == tomorrow day");

            string secondLogin = PlayerPrefs.GetString("SecondLogin", "false");
            Debug.Log("xzzzzz  secondLogin == " + secondLogin);
            // The SecondLogin flag makes the event one-shot. It is set right after
            // LogEventBehavior returns, even if that method's own guard let nothing through.
            if (secondLogin.Equals("false"))
            {
                Debug.Log("xzzzzz  Equals == " + secondLogin);
                LogEventBehavior(LOG_SECOND_LOGIN);
                PlayerPrefs.SetString("SecondLogin", "true");
            }
        }

        if (Facebook.Unity.AccessToken.CurrentAccessToken != null)
        {
            Debug.Log(Facebook.Unity.AccessToken.CurrentAccessToken.ToString());
        }
    }

    /// <summary>
    /// Records the visibility value passed by the Facebook hide-Unity callback; it takes no other
    /// action.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        this.Status = "Success - Check log for details";
        this.LastResponse = string.Format("Success Response: OnHideUnity Called {0}\n", isGameShown);
    }

    // Start is called before the first frame update
    void Start()
        {
        // These defaults must exist before InitializeFirebase passes them to SetDefaults, which is
        // why Start builds them first. All values are doubles. The long getter's fallback can
        // parse only whole ones: 5.0 prints as "5" and parses, but 0.5 prints as "0.5" and
        // long.Parse rejects it.
        defaultRemoteDic = new Dictionary<string, object>();
        defaultRemoteDic.Add("interstitial_back_all", 0.5);
        defaultRemoteDic.Add("interstitial_pause_all", 0.0);
        defaultRemoteDic.Add("rewarded_successforced_A", 3.0);
        defaultRemoteDic.Add("interstitial_success_all", 0.3);
        defaultRemoteDic.Add("interstitial_failure_others", 0.2);
        defaultRemoteDic.Add("interstitial_failure_second", 0.5);
        defaultRemoteDic.Add("interstitial_failure_first", 0.3);
        defaultRemoteDic.Add("ad_enable_level", 5.0);
        defaultRemoteDic.Add("timeout_forcedvideo_all", 300.0);
        defaultRemoteDic.Add("timeout_interstitial_all", 180.0);
        defaultRemoteDic.Add("timeout_rewarded_all", 5.0);

        // The user id is created once and then reused. Here it is 12 characters drawn from digits
        // and lower- and uppercase letters.
        usrId = PlayerPrefs.GetString("UserId", string.Empty);
        if (usrId == string.Empty)
        {
            this.usrId = GetRnd(12, true, true, true, false, string.Empty);
            PlayerPrefs.SetString("UserId", usrId);
        }

        // Order matters here. TaptapFirebase sets the sign-up property to "TapTap", then
        // InitAppEventData reaches InitializeFirebase, which overwrites it with "google"; both set
        // the same user id.
        TaptapFirebase();
        InitAppEventData();
    }

    /// <summary>
    /// The callback fires later, so GaidOrIDFA stays empty or stale until it runs.
    /// </summary>
    public void GetGaidOrIDFA()
    {

        Application.RequestAdvertisingIdentifierAsync(
            (string advertisingId, bool trackingEnabled, string error) =>
            {
                Debug.Log("xzz advertisingId " + advertisingId + " " + trackingEnabled + " " + error);
                // The id and tracking flag are taken from the callback even when tracking is off;
                // only the block below decides whether they are sent or stored.
                GaidOrIDFA = advertisingId;
                ADTrackEnable = trackingEnabled;

                // AppsflyEr
                if (ADTrackEnable && bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("GaidOrIDFA", GaidOrIDFA);
                    // The id is sent and stored only when tracking is enabled and Play Services is
                    // available. Storing it stops InitAppEventData from requesting it on later
                    // launches and lets OnInitComplete send it to Facebook. When tracking is off,
                    // nothing is stored, so the request repeats on every start.
                    AppsFlyer.trackRichEvent("GaidOrIDFA", afLogEventDic);

                    // Firebase
                    Parameter[] gaidParameters = {
                        new Parameter("GaidOrIDFA", GaidOrIDFA)
                    };
                    FirebaseAnalytics.LogEvent("GaidOrIDFA", gaidParameters);
                    PlayerPrefs.SetString("GaidOrIDFA", GaidOrIDFA);
                }
            }
        );
    }

    /// <summary>
    /// Sends a parameterless event by name. Firebase gets it whenever the outer guard passes, even
    /// when only the Facebook SDK is initialized. AppsFlyer needs bIsGoogleOK, Facebook needs
    /// FB.IsInitialized, and both skip an empty name.
    /// </summary>
    public void LogEvent(string eventName)
    {

        if (bIsGoogleOK || Facebook.Unity.FB.IsInitialized)
        {
            //send logs to Firebase
            Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName);

            // AppsflyEr
            if (bIsGoogleOK)
            {
                afLogEventDic = new Dictionary<string, string>();
                // AppsFlyer gets a one-entry dictionary with key "na" and an empty value rather
                // than an empty payload.
                afLogEventDic.Add("na", string.Empty);
                if (!eventName.Equals(string.Empty))
                {
                    AppsFlyer.trackRichEvent(eventName, afLogEventDic);
                }
            }


            if (Facebook.Unity.FB.IsInitialized)
            {
                if (!eventName.Equals(string.Empty))
                {
                    Facebook.Unity.FB.LogAppEvent(eventName);
                }
            }
        }
    }


    // APPSFLYER ONLY
    public void LogEventAppsflyer(string eventName, string eventValue)
    {
        // Sends eventValue under the key "para" to AppsFlyer when Play Services is available and
        // to Facebook when its SDK is initialized; Firebase receives nothing from this method.
        if (bIsGoogleOK || Facebook.Unity.FB.IsInitialized)
        {
            // AppsflyEr
            if (bIsGoogleOK)
            {
                afLogEventDic = new Dictionary<string, string>();
                afLogEventDic.Add("para", eventValue);
                AppsFlyer.trackRichEvent(eventName, afLogEventDic);
            }

            if (Facebook.Unity.FB.IsInitialized)
            {
                fbLogEventDic = new Dictionary<string, object>();
                fbLogEventDic.Add("para", eventValue);
                Facebook.Unity.FB.LogAppEvent(eventName, null, fbLogEventDic);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called from Start after the user id exists. AppsFlyer is set up first, then Firebase, then
    /// the advertising id is requested only if no earlier successful callback stored one ("na" is
    /// the missing-value default).
    /// </summary>
    public void InitAppEventData()
    {
        InitAppsflyer();
        InitFirebase();
        string gadId = PlayerPrefs.GetString("GaidOrIDFA", "na");
        
        if (gadId.Equals("na"))
        {
            GetGaidOrIDFA();
            
        }
    }

    private void InitAppsflyer() {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        // AppsFlyer receives the same usrId that Firebase gets through SetUserId. Its init call
        // comes last, after the ids are set.
        AppsFlyer.setCustomerUserID(usrId);
        string androidId = NorvaZoUtils.Instance.GetAndroidID();
        // The Android id is attached only when the helper returns a non-empty string.
        if (!androidId.Equals(string.Empty))
        {
            AppsFlyer.setAndroidIdData(androidId);
        }
        AppsFlyer.setAppID("privevex.ts.flip.ball");
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");
    }

    private void InitFirebase()
    {
        InitializeFirebase();

        // The log level is lowered to Error after initialization, so Firebase messages below that
        // level are dropped from then on.
        Firebase.FirebaseApp.LogLevel = Firebase.LogLevel.Error;
    }

    /// <summary>
    /// Picks length characters with System.Random from an alphabet made of custom plus each
    /// selected set. Start passes 12 with digits, lowercase and uppercase: a 62-character alphabet,
    /// giving 62^12 possible ids.
    /// </summary>
    public string GetRnd(int length, bool useNum, bool useLow, bool useUpp, bool useSpe, string custom)
    {
        // Generate cryptographic seed.
        byte[] seed = new byte[4];
        RandomNumberGenerator rnd =
                                    new RNGCryptoServiceProvider();
        // The four cryptographic bytes only seed System.Random; every character is then drawn from
        // System.Random itself.
        rnd.GetBytes(seed);
        // Generate random using cryptographic seed.
        System.Random random = new System.Random(BitConverter.ToInt32(seed, 0));
        // result starts null, so a length of 0 returns null rather than an empty string. The
        // alphabet must be non-empty: with no characters, Next(0, 0) returns 0 and Substring(0, 1)
        // throws ArgumentOutOfRangeException.
        string result = null;
        string chars = custom;
        if (useNum) { chars += "0123456789"; }
        if (useLow) { chars += "abcdefghijklmnopqrstuvwxyz"; }
        if (useUpp) { chars += "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; }
        if (useSpe) { chars += "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~"; }
        for (int i = 0; i < length; i++)
            result += chars.Substring(random.Next(0, chars.Length), 1);
        return result;
    }

    /// <summary>
    /// Handler for FirebaseMessaging.MessageReceived, registered in InitFirebaseMessaging. It only
    /// logs the notification title and body, the sender, the link and each data pair. Being
    /// virtual, a subclass can replace it.
    /// </summary>
    public virtual void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.Log("xzz Received a new message");
        var notification = e.Message.Notification;
        if (notification != null)
        {
            Debug.Log("title: " + notification.Title);
            Debug.Log("body: " + notification.Body);
        }
        if (e.Message.From.Length > 0)
            Debug.Log("from: " + e.Message.From);
        if (e.Message.Link != null)
        {
            Debug.Log("link: " + e.Message.Link.ToString());
        }
        if (e.Message.Data.Count > 0)
        {
            Debug.Log("data:");
            foreach (System.Collections.Generic.KeyValuePair<string, string> iter in
                     e.Message.Data)
            {
                Debug.Log("  " + iter.Key + ": " + iter.Value);
            }
        }
    }

    /// <summary>
    /// Registration token handler; it logs the token and keeps nothing.
    /// </summary>
    public virtual void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.Log("xzz Received Registration Token: " + token.Token);
    }

    /// <summary>
    /// Enables analytics collection, sets the sign-up method to "TapTap" and sets the user id. It
    /// runs before InitializeFirebase, which repeats these steps with "google".
    /// </summary>
    void TaptapFirebase()
    {
        Debug.Log("Enabling data collection.");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseAnalytics.SetUserProperty(
          FirebaseAnalytics.UserPropertySignUpMethod, "TapTap");

        Debug.Log("xzz usrId == " + usrId);
        FirebaseAnalytics.SetUserId(usrId);

        firebaseInitialized = true;
    }

    /// <summary>
    /// Full Firebase setup: enables collection, sets the sign-up property and user id, installs
    /// remote-config defaults, and subscribes the messaging handlers.
    /// </summary>
    void InitializeFirebase()
    {
        // We will be using Analytics in this sample.
        Debug.Log("Enabling data collection.");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

        // Set a User ID for use in subsequent Analytics events.
        Debug.Log("Set user properties.");
        // Set the user's sign up method.

        string userProp = "default";

        // The initial "default" is overwritten unconditionally, so the property sent is "google".
        userProp = "google";

        FirebaseAnalytics.SetUserProperty(
          FirebaseAnalytics.UserPropertySignUpMethod, userProp);

        Debug.Log("xzz usrId == " + usrId);
        FirebaseAnalytics.SetUserId(usrId);

        // Must run after Start has filled defaultRemoteDic; these are the values GetValue returns
        // until a fetch is activated.
        Firebase.RemoteConfig.FirebaseRemoteConfig.SetDefaults(defaultRemoteDic);

        // Handlers are attached with +=, so each call to this method adds another subscription to
        // both events.
        InitFirebaseMessaging();
        firebaseInitialized = true;
    }


    /// <summary>
    /// A zero cache expiration asks Firebase for fresh values rather than cached ones, still
    /// subject to server throttling, which FetchComplete reports. The fetch is attempted only when
    /// Play Services is available.
    /// </summary>
    public void FetchRemoteConfig() {
        if (bIsGoogleOK)
        {
            MonoBehaviour.print("unity,FetchRemoteConfig");
            System.Threading.Tasks.Task fetchTask =
            FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
            fetchTask.ContinueWith(FetchComplete);
        }
    }

    public void InitFirebaseMessaging() {
        Debug.Log("xzz == InitFirebaseMessaging");
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    /// <summary>
    /// Logs the task outcome, then branches on FirebaseRemoteConfig.Info rather than on the task.
    /// </summary>
    void FetchComplete(Task fetchTask)
    {
        if (fetchTask.IsCanceled)
        {
            Debug.Log("xzz Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("xzz Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("xzz Fetch completed successfully!");
        }

        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                // Only the Success case activates fetched values. Until ActivateFetched runs, the
                // getters keep returning the defaults or previously activated values.
                FirebaseRemoteConfig.ActivateFetched();
                Debug.Log(String.Format("xzz Remote data loaded and ready (last fetch time {0}).",
                               info.FetchTime));
                break;
            case LastFetchStatus.Failure:
                // Failure reasons other than Error and Throttled fall through this inner switch
                // without a log line.
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        Debug.Log("xzz Fetch failed for unknown reason");
                        break;
                    case FetchFailureReason.Throttled:
                        Debug.Log("xzz Fetch throttled until " + info.ThrottledEndTime);
                        break;
                }
                break;
            case LastFetchStatus.Pending:
                Debug.Log("xzz Latest Fetch call still pending.");
                break;
        }
    }

    /// <summary>
    /// Sends fixed-value AppsFlyer events, a 0.99 USD purchase and a level-achieved event,
    /// unrelated to any real purchase. The guard also passes when only Facebook is initialized, and
    /// AppsFlyer is still called in that case.
    /// </summary>
    void TrackIapPurchaseAppsflyer()
    {
        if (bIsGoogleOK || Facebook.Unity.FB.IsInitialized)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add("af_currency", "USD");
            eventValues.Add("af_revenue", "0.99");
            eventValues.Add("af_quantity", "1");

            AppsFlyer.trackRichEvent("af_purchase", eventValues);

            AppsFlyer.trackRichEvent("af_level_achieved", new Dictionary<string, string>() {
            { "af_content_id", "1234567" },
            { "af_content_type", "category_a" },
            { "af_revenue", "1.99" },
            { "af_currency", "USD" }
        });
        }
    }

    /// <summary>
    /// stage selects checkout start or purchase completion; any other value builds the Firebase
    /// parameters and sends nothing. Firebase gets the price as a double "value" with currency USD.
    /// </summary>
    public void LogEventPurchase(int stage, double price)
    {
        if (bIsGoogleOK || Facebook.Unity.FB.IsInitialized)
        {
            Parameter[] priceParameters = {
            new Parameter(
              FirebaseAnalytics.ParameterValue, price),
            new Parameter(
              FirebaseAnalytics.ParameterCurrency, "USD")
        };
            if (stage == LOG_PURCHASE_START)
            {
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventBeginCheckout, priceParameters);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    Dictionary<string, string> afPrice = new Dictionary<string, string>();
                    afPrice.Add("af_currency", "USD");
                    // The revenue is written with a '.' decimal separator whatever the device locale.
                    afPrice.Add("af_revenue", price.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    afPrice.Add("af_quantity", "1");
                    // AppsFlyer treats the start stage as an add-to-cart event with quantity 1.
                    AppsFlyer.trackRichEvent("af_add_to_cart", afPrice);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("af_currency", "USD");
                    fbLogEventDic.Add("af_revenue", price.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    fbLogEventDic.Add("af_quantity", "1");
                    // Facebook gets the price cast to float as the value to sum, plus the same
                    // three text fields; for example, 1.99 becomes 1.99f and "1.99".
                    Facebook.Unity.FB.LogAppEvent(AppEventName.AddedToCart, (float)(price), fbLogEventDic);
                }
            }
            else if (stage == LOG_PURCHASE_END)
            {
                // Completion uses the e-commerce purchase event in Firebase, af_purchase in
                // AppsFlyer and LogPurchase in Facebook, each in USD.
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEcommercePurchase, priceParameters);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    Dictionary<string, string> afPrice = new Dictionary<string, string>();
                    afPrice.Add("af_currency", "USD");
                    afPrice.Add("af_revenue", price.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    afPrice.Add("af_quantity", "1");
                    AppsFlyer.trackRichEvent("af_purchase", afPrice);
                }


                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("af_currency", "USD");
                    fbLogEventDic.Add("af_revenue", price.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    fbLogEventDic.Add("af_quantity", "1");
                    Facebook.Unity.FB.LogPurchase((float)(price), "USD", fbLogEventDic);
                }

            }
        }
    }

    public void LogEventVideoAds(int stage, string adPos)
    {
        if (bIsGoogleOK || Facebook.Unity.FB.IsInitialized)
        {
            string para = string.Empty;
            // para is derived for all three stages, but the check below sends only on GAINREWARD;
            // Popup and WatchOver end without any event.
            switch (stage)
            {
                case 1:  // LOG_VIDEOADS_POPUP
                    para = "Popup";
                    break;
                case 2: // LOG_VIDEOADS_WATCHOVER:
                    para = "WatchOver";
                    break;
                case 3: // LOG_VIDEOADS_GAINREWARD:
                    para = "GainReward";
                    break;
                default:
                    break;
            }

            if (stage == LOG_VIDEOADS_GAINREWARD)
            {
                // This overload makes adPos the Firebase parameter name and para its value. For
                // example, adPos "shop" gives the parameter shop = "GainReward", while AppsFlyer
                // and Facebook get "adPos" and "para" as separate entries.
                FirebaseAnalytics.LogEvent("IncentivizedAdEvent", adPos, para);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("adPos", adPos);
                    afLogEventDic.Add("para", para);
                    AppsFlyer.trackRichEvent("IncentivizedAdEvent", afLogEventDic);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("adPos", adPos);
                    fbLogEventDic.Add("para", para);
                    Facebook.Unity.FB.LogAppEvent("IncentivizedAdEvent", null, fbLogEventDic);
                }
            }
        }
    }

    /// <summary>
    /// Each known stage maps to its own event name: Show to InterstitialAdOpenEvent, Close to
    /// InterstitialAdCloseEvent, Eligible to InterstitialAdNOReadyEvent. Any other stage sends
    /// nothing.
    /// </summary>
    public void LogEventStaticAds(int stage, string adPos)
    {
        if (bIsGoogleOK || Facebook.Unity.FB.IsInitialized)
        {
            string para = string.Empty;

            switch (stage)
            {
                case 1: // LOG_STATICADS_ELIGIBLE:
                    para = "Eligible";
                    break;
                case 2: // LOG_STATICADS_SHOW:
                    para = "Show";
                    break;
                case 3: // LOG_STATICADS_CLOSE:
                    para = "Close";
                    break;
                default:
                    break;
            }

            if (stage == LOG_STATICADS_SHOW)
            {
                // As with video ads, Firebase receives adPos as the parameter name and the stage
                // text as its value.
                FirebaseAnalytics.LogEvent("InterstitialAdOpenEvent", adPos, para);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("adPos", adPos);
                    afLogEventDic.Add("para", para);
                    AppsFlyer.trackRichEvent("InterstitialAdOpenEvent", afLogEventDic);
                }


                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("adPos", adPos);
                    fbLogEventDic.Add("para", para);
                    Facebook.Unity.FB.LogAppEvent("InterstitialAdOpenEvent", null, fbLogEventDic);
                }
            }
            else if (stage == LOG_STATICADS_CLOSE)
            {
                FirebaseAnalytics.LogEvent("InterstitialAdCloseEvent", adPos, para);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("adPos", adPos);
                    afLogEventDic.Add("para", para);
                    AppsFlyer.trackRichEvent("InterstitialAdCloseEvent", afLogEventDic);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("adPos", adPos);
                    fbLogEventDic.Add("para", para);
                    Facebook.Unity.FB.LogAppEvent("InterstitialAdCloseEvent", null, fbLogEventDic);
                }
            }
            else if (stage == LOG_STATICADS_ELIGIBLE)
            {
                FirebaseAnalytics.LogEvent("InterstitialAdNOReadyEvent", adPos, para);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("adPos", adPos);
                    afLogEventDic.Add("para", para);
                    AppsFlyer.trackRichEvent("InterstitialAdNOReadyEvent", afLogEventDic);
                }


                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("adPos", adPos);
                    fbLogEventDic.Add("para", para);
                    Facebook.Unity.FB.LogAppEvent("InterstitialAdNOReadyEvent", null, fbLogEventDic);
                }
            }
        }
    }

    // Not used for now
    public void LogEventCharacter(string username)
    {
    }

    /// <summary>
    /// Central dispatcher for gameplay events keyed by stage. Task finish, second login, level end,
    /// milestones, post score, level loss, single-event loss and skip level each have a branch; all
    /// other codes go through the name switch. strIndex is read only by the task branch, levelId
    /// and levelStatus only by the level branches.
    /// </summary>
    public void LogEventBehavior(int stage, string strIndex = "", string levelId = "", string levelStatus = "")
    {
        if ( bIsGoogleOK || Facebook.Unity.FB.IsInitialized)
        {
            // Single-character level ids get a leading zero, so "7" becomes "07" while "12" or
            // "123" stay as they are. Every branch below sends this padded value.
            if (levelId != string.Empty &&
                levelId.Length < 2)
            {
                levelId = "0"+levelId;
            }

            string eventStr = string.Empty;

            if( stage == LOG_TASK_FINISH)
            {
                Parameter[] para = {
                        new Parameter("TaskIndex", strIndex)
                      };
                FirebaseAnalytics.LogEvent("TaskFinish", para);

                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("TaskIndex", strIndex);
                    AppsFlyer.trackRichEvent("TaskFinish", afLogEventDic);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("TaskIndex", strIndex);
                    Facebook.Unity.FB.LogAppEvent("TaskFinish", null, fbLogEventDic);
                }
            }
            else if (stage == LOG_SECOND_LOGIN)
            {
                // Reads the stored advertising id, or an empty string if none is stored, and sends
                // it as the SecondLogin value.
                GaidOrIDFA = PlayerPrefs.GetString("GaidOrIDFA");

                Parameter[] para = {
                        new Parameter("SecondLogin", GaidOrIDFA)
                };

                // AppsflyEr
                if (bIsGoogleOK)
                {
                    // The Firebase event sits inside the bIsGoogleOK block here, so Firebase is
                    // skipped when only Facebook is initialized.
                    FirebaseAnalytics.LogEvent("SecondLogin", para);
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("SecondLogin", GaidOrIDFA);
                    AppsFlyer.trackRichEvent("SecondLogin", afLogEventDic);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("SecondLogin", GaidOrIDFA);
                    Facebook.Unity.FB.LogAppEvent("SecondLogin", null, fbLogEventDic);
                }
            }
            else if (stage == LOG_LEVEL_END)
            {
                // levelStatus goes into Firebase's success parameter as a string, next to the
                // padded level name.
                Parameter[] para = {
                        new Parameter(FirebaseAnalytics.ParameterLevelName, levelId),
                        new Parameter(FirebaseAnalytics.ParameterSuccess, levelStatus)
                      };
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelEnd, para);

                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("LevelName", levelId);
                    afLogEventDic.Add("LevelSuccess", levelStatus);
                    // AppsFlyer and Facebook use the custom name "LOG_LEVEL_END" rather than
                    // Firebase's standard level-end event.
                    AppsFlyer.trackRichEvent("LOG_LEVEL_END", afLogEventDic);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("LevelName", levelId);
                    fbLogEventDic.Add("LevelSuccess", levelStatus);
                    Facebook.Unity.FB.LogAppEvent("LOG_LEVEL_END", null, fbLogEventDic);
                }
            }
            else if (stage == LOG_LEVEL_5_END
                || stage == LOG_LEVEL_10_END
                || stage == LOG_LEVEL_15_END
                || stage == LOG_LEVEL_20_END
                || stage == LOG_LEVEL_25_END
                || stage == LOG_LEVEL_30_END
                || stage == LOG_LEVEL_35_END
                || stage == LOG_LEVEL_40_END
                || stage == LOG_LEVEL_45_END
                || stage == LOG_LEVEL_50_END
                || stage == LOG_LEVEL_55_END
                || stage == LOG_LEVEL_60_END
                || stage == LOG_LEVEL_65_END
                || stage == LOG_LEVEL_70_END
                || stage == LOG_LEVEL_75_END
                || stage == LOG_LEVEL_80_END
                || stage == LOG_LEVEL_85_END
                || stage == LOG_LEVEL_90_END
                || stage == LOG_LEVEL_95_END
                || stage == LOG_LEVEL_100_END
                || stage == LOG_LEVEL_105_END
                || stage == LOG_LEVEL_110_END
                || stage == LOG_LEVEL_115_END
                || stage == LOG_LEVEL_120_END )
            {
                // Milestone events carry a fixed success value of 2.
                Parameter[] para = {
                        new Parameter(FirebaseAnalytics.ParameterSuccess, 2L)
                      };
                // The event name embeds the level recovered from the code: 1005 - 1000 = 5 gives
                // "z_Level_5_success".
                FirebaseAnalytics.LogEvent("z_Level_" + (stage - 1000) + "_success", para);

                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("LevelSuccess","2");
                    AppsFlyer.trackRichEvent("zLevel" + (stage - 1000) + "success", afLogEventDic);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("LevelSuccess", "2");
                    Facebook.Unity.FB.LogAppEvent("zLevel" + (stage - 1000) + "success", null, fbLogEventDic);
                }
            }
            else if (stage == LOG_POST_SCORE )
            {
                // levelId must be numeric text. Int32.Parse accepts the padded form, so "07"
                // becomes level 7, but empty or non-numeric text throws FormatException before
                // anything is sent. The score is fixed at 1, and the character is the stored user
                // id.
                Parameter[] para = {
                    new Parameter(FirebaseAnalytics.ParameterScore, 1L),
                    new Parameter(FirebaseAnalytics.ParameterLevel, (long)Int32.Parse(levelId)),
                    new Parameter(FirebaseAnalytics.ParameterCharacter, PlayerPrefs.GetString("UserId", "na"))
                  };
                FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, para);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("LevelSuccess", "1");
                    afLogEventDic.Add("LevelName", levelId);
                    afLogEventDic.Add("Character", PlayerPrefs.GetString("UserId", "na"));
                    AppsFlyer.trackRichEvent("PostScore", afLogEventDic);
                }
                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("LevelSuccess", "1");
                    fbLogEventDic.Add("LevelName", levelId);
                    fbLogEventDic.Add("Character", PlayerPrefs.GetString("UserId", "na"));
                    Facebook.Unity.FB.LogAppEvent("PostScore", null, fbLogEventDic);
                }
            }
            else if (stage == LOG_LEVEL_LOSE)
            {
                // The level id serves both as the parameter name and inside the event name.
                // levelId "7" is padded to "07", giving Firebase event "z_Level_07_failed" with
                // parameter "07" = -2 and the other two SDKs the event "zLevel07failed".
                Parameter[] para = {
                            new Parameter(levelId, -2L)
                          };
                FirebaseAnalytics.LogEvent("z_Level_" + levelId + "_failed", para);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add(levelId, "-2");
                    afLogEventDic.Add("LevelName", levelId);
                    afLogEventDic.Add("Character", PlayerPrefs.GetString("UserId", "na"));
                    AppsFlyer.trackRichEvent("zLevel" + levelId + "failed", afLogEventDic);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add(levelId, "-2");
                    fbLogEventDic.Add("LevelName", levelId);
                    fbLogEventDic.Add("Character", PlayerPrefs.GetString("UserId", "na"));
                    Facebook.Unity.FB.LogAppEvent("zLevel" + levelId + "failed", null, fbLogEventDic);
                }
            }
            else if (stage == LOG_LEVEL_LOSE_SINGLE_EVENT)
            {
                Parameter[] para = {
                            new Parameter(FirebaseAnalytics.ParameterLevelName, levelId)
                          };
                // A single fixed event name for every failed level; the level travels only as a
                // parameter, unlike the per-level failure branch above.
                FirebaseAnalytics.LogEvent("Level_Failed_Single", para);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("LevelName", levelId);
                    AppsFlyer.trackRichEvent("LevelFailedSingle", afLogEventDic);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("LevelName", levelId);
                    Facebook.Unity.FB.LogAppEvent("LevelFailedSingle", null, fbLogEventDic);
                }
            }
            else if (stage == LOG_SKIP_LEVEL)
            {
                Parameter[] para = {
                            new Parameter(FirebaseAnalytics.ParameterLevelName, levelId)
                          };
                // Skip events carry the padded level as their only parameter to all three SDKs.
                FirebaseAnalytics.LogEvent("SkipLevel", para);
                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    afLogEventDic.Add("LevelName", levelId);
                    AppsFlyer.trackRichEvent("SkipLevel", afLogEventDic);
                }
                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("LevelName", levelId);
                    Facebook.Unity.FB.LogAppEvent("SkipLevel", null, fbLogEventDic);
                }
            }
            else
            {
                // Maps the remaining codes to names; a code with no case leaves eventStr empty,
                // and that value still flows to the sends below.
                switch (stage)
                {
                    case 0:
                        eventStr = "IntoMain";
                        break;

                    case 1:  // LOG_INTOLEVEL_SELECT
                        eventStr = "IntoLevelSelect";
                        break;

                    case 2: //  LOG_INTOGAME
                        eventStr = "IntoGame";
                        break;
                    case 3: // LOG_USEHINT:
                        eventStr = "UseHint";
                        break;
                    case 4: //  LOG_ASKFRIEND:
                        eventStr = "AskFriend";
                        break;
                    case 5: // LOG_GIFTBOX_SHOW:
                        eventStr = "GiftBoxShow";
                        break;
                    case 6: // LOG_GIFTBOX_GAIN_SINGLE:
                        eventStr = "GiftBoxGainSingle";
                        break;
                    case 7: //  LOG_GIFTBOX_GAIN_DOUBLE:
                        eventStr = "GiftBoxGainDouble";
                        break;

                    case 15: // LOG_BUY_LIGHT_THEME
                        eventStr = "BuyLightTheme";
                        break;

                    case 16: // LOG_WATCH_MARQUEE
                        eventStr = "WatchMarquee";
                        break;

                    default:
                        break;
                }

                // Firebase receives these events with no parameters.
                FirebaseAnalytics.LogEvent(eventStr);

                // AppsflyEr
                if (bIsGoogleOK)
                {
                    afLogEventDic = new Dictionary<string, string>();
                    // Every event from this switch carries the same "na" = "1" pair for AppsFlyer
                    // and Facebook.
                    afLogEventDic.Add("na", "1");
                    AppsFlyer.trackRichEvent(eventStr, afLogEventDic);
                }

                if (Facebook.Unity.FB.IsInitialized)
                {
                    fbLogEventDic = new Dictionary<string, object>();
                    fbLogEventDic.Add("na", "1");
                    Facebook.Unity.FB.LogAppEvent(eventStr, null, fbLogEventDic);
                }
            }
        }

        
    }
    /// <summary>
    /// Reads Firebase Remote Config when Play Services is available and
    /// ADSController.Instance.bIsTaptap is false, and defaultRemoteDic otherwise. The Firebase path
    /// parses the string form, so a fractional value such as "0.5" makes long.Parse throw
    /// FormatException.
    /// </summary>
    public long GetLongRemoteConfigValueByKey(string remoteKey)
    {
        long result = 0;
        if (bIsGoogleOK && !ADSController.Instance.bIsTaptap)
        {
            result = long.Parse(Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(remoteKey).StringValue);
        }
        else {
            // The fallback parses the default's ToString: whole doubles such as 300.0 print as
            // "300" and parse, fractional ones do not.
            result = long.Parse(this.defaultRemoteDic[remoteKey].ToString());
        }
        Debug.Log("xzz test remote long == " + result);
        return result;
    }

    /// <summary>
    /// Same source rule as the long getter. Firebase's DoubleValue converts directly, while the
    /// fallback round-trips through ToString and double.Parse in the current culture, so 0.3 comes
    /// back as 0.3.
    /// </summary>
    public double GetDoubleRemoteConfigValueByKey(string remoteKey)
    {
        double result = 0;
        if (bIsGoogleOK && !ADSController.Instance.bIsTaptap)
        {
            result = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(remoteKey).DoubleValue;
        }
        else {
            result = double.Parse(this.defaultRemoteDic[remoteKey].ToString());
        }
        Debug.Log("xzz test remote double == " + result);
        return result;
    }

    /// <summary>
    /// Returns the value's text form; on the fallback path it is the double's ToString, so 180.0
    /// becomes "180".
    /// </summary>
    public string GetStringRemoteConfigValueByKey(string remoteKey)
    {
        string result = string.Empty;
        if (bIsGoogleOK && !ADSController.Instance.bIsTaptap)
        {
            result = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(remoteKey).StringValue;
        }
        else {
            result = this.defaultRemoteDic[remoteKey].ToString();
        }
        Debug.Log("xzz test remote string == " + result);
        return result;
    }


}
