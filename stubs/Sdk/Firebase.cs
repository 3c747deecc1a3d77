// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics, Firebase.RemoteConfig,
// Firebase.Messaging): the calls TSAppEventTrackerController makes (not the real SDK; no Firebase
// server is contacted). Analytics calls are recorded, Remote Config answers from its defaults and
// every fetch fails, and messaging events are never raised by the stand-in itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        UnavailableOther
    }

    public enum LogLevel
    {
        Error
    }

    public static class FirebaseApp
    {
        private static LogLevel logLevel;

        public static LogLevel LogLevel
        {
            get { return logLevel; }
            set
            {
                logLevel = value;
                EngineHost.Record("firebase: log level " + value);
            }
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        private readonly string name;
        private readonly object value;

        public Parameter(string parameterName, string parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public override string ToString()
        {
            return name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventBeginCheckout = "begin_checkout";
        public const string EventEcommercePurchase = "ecommerce_purchase";
        public const string EventLevelEnd = "level_end";
        public const string EventPostScore = "post_score";
        public const string ParameterValue = "value";
        public const string ParameterCurrency = "currency";
        public const string ParameterLevelName = "level_name";
        public const string ParameterSuccess = "success";
        public const string ParameterScore = "score";
        public const string ParameterLevel = "level";
        public const string ParameterCharacter = "character";
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static void LogEvent(string name)
        {
            EngineHost.Record("firebase: event " + name);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            EngineHost.Record("firebase: event " + name + " " + string.Join(", ", (object[])parameters));
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            EngineHost.Record("firebase: event " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            EngineHost.Record("firebase: analytics collection enabled " + enabled);
        }

        public static void SetUserProperty(string name, string property)
        {
            EngineHost.Record("firebase: user property " + name + "=" + property);
        }

        public static void SetUserId(string userId)
        {
            EngineHost.Record("firebase: user id " + userId);
        }
    }
}

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Error,
        Throttled
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; }
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime FetchTime { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public class ConfigValue
    {
        private readonly string text;

        internal ConfigValue(string text)
        {
            this.text = text;
        }

        public string StringValue
        {
            get { return text; }
        }

        /// <summary>The value read as a number; 0 when it is missing or not a number.</summary>
        public double DoubleValue
        {
            get
            {
                double result;
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
        }
    }

    public static class FirebaseRemoteConfig
    {
        private static Dictionary<string, string> defaults = new Dictionary<string, string>();
        private static ConfigInfo info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };

        public static ConfigInfo Info
        {
            get { return info; }
        }

        /// <summary>Replaces the defaults; values are kept as text (a double 5.0 reads "5").</summary>
        public static void SetDefaults(IDictionary<string, object> defaultValues)
        {
            defaults.Clear();
            foreach (KeyValuePair<string, object> pair in defaultValues)
            {
                defaults[pair.Key] = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            }
            EngineHost.Record("firebase: remote config defaults set (" + defaults.Count + " keys)");
        }

        public static ConfigValue GetValue(string key)
        {
            string text;
            if (!defaults.TryGetValue(key, out text))
            {
                text = "";
            }
            return new ConfigValue(text);
        }

        /// <summary>There is no server: the fetch fails at once and Info shows Failure / Error.</summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            // The cacheExpiration argument is ignored and nothing is ever fetched, so callers
            // never see Success here, while the real SDK can complete from its cache when the
            // cached values are still fresh.
            EngineHost.Record("firebase: remote config fetch failed (no server)");
            info.LastFetchStatus = LastFetchStatus.Failure;
            info.LastFetchFailureReason = FetchFailureReason.Error;
            return Task.FromException(new InvalidOperationException("Remote Config fetch failed: no server."));
        }

        public static void ActivateFetched()
        {
            // This does nothing in the stub, whereas in the real SDK it makes the last fetched
            // values the ones GetValue returns, so here GetValue always answers from SetDefaults.
            EngineHost.Record("firebase: remote config activate fetched (nothing fetched)");
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseNotification
    {
        public string Title { get; }
        public string Body { get; }
    }

    public class FirebaseMessage
    {
        /// <summary>
        /// These properties have getters and no setters in this stub, so every message and token
        /// property is always null.
        /// </summary>
        public FirebaseNotification Notification { get; }
        public string From { get; }
        public Uri Link { get; }
        public IDictionary<string, string> Data { get; }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; }
    }

    /// <summary>No messaging service here: the events are kept but never raised.</summary>
    public static class FirebaseMessaging
    {
#pragma warning disable CS0067 // no token or message ever arrives without a server
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
#pragma warning restore CS0067
    }
}
