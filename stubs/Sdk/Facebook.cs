// Stand-in for the Facebook SDK for Unity (Facebook.Unity): the calls TSAppEventTrackerController
// makes (not the real SDK; Facebook is not contacted). Calls are recorded. The game never calls
// FB.Init, so IsInitialized stays false.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized
        {
            get { return false; }
        }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void ActivateApp()
        {
            EngineHost.Record("facebook: activate app");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string value = valueToSum.HasValue ? " value " + valueToSum.Value.ToString(CultureInfo.InvariantCulture) : "";
            EngineHost.Record("facebook: event " + logEvent + value + Describe(parameters));
        }

        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
        {
            EngineHost.Record("facebook: purchase " + logPurchase.ToString(CultureInfo.InvariantCulture) + " " + currency + Describe(parameters));
        }

        private static string Describe(Dictionary<string, object> parameters)
        {
            if (parameters == null || parameters.Count == 0)
            {
                return "";
            }
            return " " + string.Join(", ", parameters.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class AppEventName
    {
        public const string AddedToCart = "fb_mobile_add_to_cart";
    }

    /// <summary>Nobody logs in here, so there is never a current token.</summary>
    public class AccessToken
    {
        private AccessToken()
        {
        }

        public static AccessToken CurrentAccessToken
        {
            get { return null; }
        }
    }
}
