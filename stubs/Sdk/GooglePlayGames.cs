// Stand-in for the Google Play Games plugin for Unity (GooglePlayGames, GooglePlayGames.BasicApi):
// the calls IAPController makes under UNITY_ANDROID (not the real plugin; Play Games is not
// contacted). Calls are recorded; sign-in goes through the engine stand-in's Social.localUser.
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        private PlayGamesClientConfiguration()
        {
        }

        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        private static bool debugLogEnabled;

        public static bool DebugLogEnabled
        {
            get { return debugLogEnabled; }
            set
            {
                debugLogEnabled = value;
                EngineHost.Record("play games: debug log enabled " + value);
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            EngineHost.Record("play games: initialize instance");
        }

        public static void Activate()
        {
            EngineHost.Record("play games: activate");
        }
    }
}
