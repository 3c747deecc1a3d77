/*
 * A lazily created plain object, not a component, that turns game requests into platform calls.
 * Device and social requests go straight to Application, Handheld and Social, and their callbacks
 * only log the outcome. Android requests get the current activity through the Java bridge and
 * build intents or services from it. Each Android path catches any exception and logs it as a
 * warning, so callers never see a failure. The four native-ad calls all go through CallNativeAds,
 * with ids taken from ADSController.
 */
using System;
using UnityEngine;

/// <summary>
/// The phone bridge: vibration, rating, mail, sharing, the leaderboard and achievements, the
/// social pages, the Android id, the home-screen shortcut, native ads and sign-in. It works only
/// through the engine's API (Application, Handheld, Social and the Java bridge).
/// </summary>
public class NorvaZoUtils
{
	private string APP_ID = "YOUR_APP_ID";
	private string FACEBOOK_PAGE_URL = "YOUR_FACEBOOK_PAGE_URL";
	private string TWITTER_PAGE_URL = "YOUR_TWITTER_PAGE_URL";
	private string FEEDBACK_EMAIL = "YOUR_FEEDBACK_EMAIL";
	private string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	private string NATIVE_ADS_BRIDGE_CLASS = "YOUR_NATIVE_ADS_BRIDGE_CLASS";

	private static NorvaZoUtils s_instance;

	public static NorvaZoUtils Instance
	{
		get
		{
			if (s_instance == null)
			{
				// Made on first access with new rather than found in a scene, since the class is
				// not a MonoBehaviour; later accesses share it.
				s_instance = new NorvaZoUtils();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// The TapTap build is the ads controller's setting; false when there is no ads controller.
	/// </summary>
	public bool isTapTap
	{
		get
		{
			// The null check makes this false, rather than throwing, when no ads controller is
			// found.
			ADSController ads = ADSController.Instance;
			return ads != null && ads.bIsTaptap;
		}
	}

	#region Device

	public void PlayVibrate(bool bIsLong)
	{
		Handheld.Vibrate();
	}

	public void Rate()
	{
		Application.OpenURL("market://details?id=" + APP_ID);
	}

	public void GotoEmail(string body)
	{
		// An unknown key gives back the key, so the subject is then "Feedback" itself.
		string subject = LocalizationService.Instance.GetTextByKey("Feedback");
		// EscapeDataString percent-encodes both parts, so an "&" in the body becomes "%26" and
		// cannot end the body early; a null body is sent as empty.
		Application.OpenURL("mailto:" + FEEDBACK_EMAIL
			+ "?subject=" + Uri.EscapeDataString(subject ?? string.Empty)
			+ "&body=" + Uri.EscapeDataString(body ?? string.Empty));
	}

	public void OpenNorvaZoFacebookPage()
	{
		Application.OpenURL(FACEBOOK_PAGE_URL);
	}

	public void OpenNorvaZoTwitterPage()
	{
		Application.OpenURL(TWITTER_PAGE_URL);
	}

	#endregion

	#region Social

	public void SocialLogin()
	{
		// Only logs the result; the signed-in state is kept by Social.localUser, not here.
		Social.localUser.Authenticate((bool success) =>
		{
			Debug.Log("NorvaZoUtils SocialLogin: " + success);
		});
	}

	public void ReportScoreImmediately(int score)
	{
		// The int score widens to the long that ReportScore takes; the callback only logs whether
		// the report went through.
		Social.ReportScore(score, LEADERBOARD_ID, (bool success) =>
		{
			Debug.Log("NorvaZoUtils ReportScore " + score + ": " + success);
		});
	}

	public void ShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievement()
	{
		Social.ShowAchievementsUI();
	}

	#endregion

	#region Java bridge

	private AndroidJavaObject GetCurrentActivity()
	{
		// Shared by Share, GetAndroidID, AddShortCut and InitNativeAds; each one is ready for a
		// null activity.
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}

	/// <summary>
	/// Sends the text for key (or key itself when it is not a text key) through the Android share
	/// chooser. The result comes back when the game gets the focus again.
	/// </summary>
	public void Share(string key)
	{
		string text = LocalizationService.Instance.GetTextByKey(key);
		try
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
			intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intent.Call<AndroidJavaObject>("setType", "text/plain");
			intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);
			// The chooser wraps the send intent and has an empty title.
			AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, string.Empty);

			AndroidJavaObject activity = GetCurrentActivity();
			// With no activity, nothing is shown and no error is logged.
			if (activity != null)
			{
				activity.Call("startActivity", chooser);
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("NorvaZoUtils Share: " + e.Message);
		}
	}

	/// <summary>
	/// The device's android_id, or "" when it cannot be read.
	/// </summary>
	public string GetAndroidID()
	{
		string androidId = null;
		try
		{
			AndroidJavaObject activity = GetCurrentActivity();
			if (activity != null)
			{
				AndroidJavaObject resolver = activity.Call<AndroidJavaObject>("getContentResolver");
				AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
				androidId = secure.CallStatic<string>("getString", resolver, "android_id");
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("NorvaZoUtils GetAndroidID: " + e.Message);
		}
		// Empty when there is no activity, when the call throws, or when getString returns null.
		return androidId ?? string.Empty;
	}

	/// <summary>
	/// Asks the launcher to pin a home-screen shortcut that opens the game.
	/// </summary>
	public void AddShortCut()
	{
		try
		{
			AndroidJavaObject activity = GetCurrentActivity();
			if (activity == null)
			{
				return;
			}
			AndroidJavaObject shortcutManager = activity.Call<AndroidJavaObject>("getSystemService", "shortcut");
			// Leaves without a warning when the shortcut service is missing or the launcher cannot
			// pin shortcuts.
			if (shortcutManager == null || !shortcutManager.Call<bool>("isRequestPinShortcutSupported"))
			{
				return;
			}
			string packageName = activity.Call<string>("getPackageName");
			AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
			AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", packageName);

			AndroidJavaObject appLabel = packageManager.Call<AndroidJavaObject>("getApplicationLabel", activity.Call<AndroidJavaObject>("getApplicationInfo"));

			// "play" is the shortcut's id; its label is the app's label and its intent is the
			// package's launch intent.
			AndroidJavaObject builder = new AndroidJavaObject("android.content.pm.ShortcutInfo$Builder", activity, "play");
			builder.Call<AndroidJavaObject>("setShortLabel", appLabel);
			builder.Call<AndroidJavaObject>("setIntent", launchIntent);
			AndroidJavaObject shortcutInfo = builder.Call<AndroidJavaObject>("build");
			// The null callback means no intent is sent back on success, and the returned bool is
			// not read.
			shortcutManager.Call<bool>("requestPinShortcut", shortcutInfo, null);
		}
		catch (Exception e)
		{
			Debug.LogWarning("NorvaZoUtils AddShortCut: " + e.Message);
		}
	}

	public void InitNativeAds(float adsRate)
	{
		// Only init passes the activity, ahead of the ad ids and rate; fetch and show pass just
		// the ids and rate, and hide passes only the ids.
		CallNativeAds("initNativeAds", GetCurrentActivity(), ADSController.Instance.MOPUB_NATIVE_IDS_ANDROID, adsRate);
	}

	public void FetchNativeAds(float adsRate)
	{
		CallNativeAds("fetchNativeAds", ADSController.Instance.MOPUB_NATIVE_IDS_ANDROID, adsRate);
	}

	public void ShowNativeAds(float adsRate)
	{
		CallNativeAds("showNativeAds", ADSController.Instance.MOPUB_NATIVE_IDS_ANDROID, adsRate);
	}

	public void HidehNativeAds()
	{
		CallNativeAds("hideNativeAds", ADSController.Instance.MOPUB_NATIVE_IDS_ANDROID);
	}

	private void CallNativeAds(string method, params object[] args)
	{
		try
		{
			// The bridge class is looked up by name on every call; a missing class or method ends
			// in the logged warning below.
			AndroidJavaClass bridge = new AndroidJavaClass(NATIVE_ADS_BRIDGE_CLASS);
			bridge.CallStatic(method, args);
		}
		catch (Exception e)
		{
			Debug.LogWarning("NorvaZoUtils " + method + ": " + e.Message);
		}
	}

	#endregion
}
