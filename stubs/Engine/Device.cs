// Stand-in for the Unity engine: the device and sign-in parts of its API (Social, the Java bridge).
// Nothing leaves the machine: each call is recorded and answered through its callback.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            EngineHost.Record("social: sign-in asked");
            EngineHost.Post(() =>
            {
                authenticated = Social.SignInSucceeds;
                callback(authenticated);
            });
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        // The sign-in service's answer: a sign-in succeeds unless a test sets it false.
        public static bool SignInSucceeds = true;
        public static SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            EngineHost.Record("social: score " + score + " reported to " + board);
            EngineHost.Post(() => callback(localUser.authenticated));
        }
        public static void ShowLeaderboardUI() { EngineHost.Record("social: leaderboard shown"); }
        public static void ShowAchievementsUI() { EngineHost.Record("social: achievements shown"); }
    }

    // The Java bridge: calls are recorded; a call is answered from Answers (by method or field name),
    // else with a new bridge object where one is asked for, else with default(T).
    public class AndroidJavaObject
    {
        public static Dictionary<string, object> Answers = new Dictionary<string, object>();
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            EngineHost.Record("java: new " + className + Describe(args));
        }

        AndroidJavaObject(string className) { this.className = className; }

        static string Describe(object[] args)
        {
            return args == null || args.Length == 0 ? "" : " (" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")";
        }

        T Answer<T>(string member, object[] args)
        {
            EngineHost.Record("java: " + className + "." + member + Describe(args));
            if (Answers.TryGetValue(member, out object v)) return (T)v;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
            return default(T);
        }

        public void Call(string method, params object[] args) { Answer<object>(method, args); }
        public T Call<T>(string method, params object[] args) { return Answer<T>(method, args); }
        public void CallStatic(string method, params object[] args) { Answer<object>(method, args); }
        public T CallStatic<T>(string method, params object[] args) { return Answer<T>(method, args); }
        public T GetStatic<T>(string field) { return Answer<T>(field, null); }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
