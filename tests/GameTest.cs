// The tests' start: a fresh engine, fresh static state of the game and its stand-ins, and a fresh
// PlayerPrefs file, then the host's own scenes and commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class GameTest : IDisposable
    {
        protected readonly List<string> Output = new List<string>();
        readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

        // Loads the game as the host does, after the test seeded PlayerPrefs.
        protected void Boot(bool toMain = true)
        {
            ResetStatics();
            EngineHost.Output = line => Output.Add(line);
            Program.Start(prefs, 1);
            if (toMain) Run(5.1f);
        }

        // Seeds PlayerPrefs before Boot, as an earlier run would have left them.
        protected void Seed(Action seed)
        {
            ResetStatics();
            EngineHost.Reset(prefs, 1);
            seed();
        }

        protected void Run(float seconds) { EngineHost.Run(seconds); }

        protected void Do(params string[] commands)
        {
            foreach (string c in commands) Commands.Execute(c);
        }

        protected static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }
        protected static string Yesterday { get { return DateTime.Now.AddDays(-1).ToString("yyyyMMdd"); } }

        protected static GameManager GM { get { return GameManager.Instance; } }

        protected static string Key(string key) { return LocalizationService.Instance.GetTextByKey(key); }

        // The tip on screen, its line breaks written as \n; null while no tip shows.
        protected static string Tip
        {
            get { return Active("TipPanel") ? Commands.Find("txt_TipText").GetComponent<UnityEngine.UI.Text>().text.Replace("\n", "\\n") : null; }
        }

        // PlayerPrefs of a player who started before and last reached that level (1-based).
        protected static void Returning(int lastLevel)
        {
            PlayerPrefs.SetInt("cookies", 0);
            PlayerPrefs.SetString("lights_last_level", "[" + lastLevel + "]");
        }

        // Aim on the play area and release: the shooter fires its ball.
        protected void Shoot()
        {
            Do("touch down PlayArea 540 400", "run 0.5", "touch drag PlayArea 600 400", "touch up PlayArea 600 400");
        }

        protected static bool Active(string name)
        {
            return EngineHost.SceneObjects().Any(g => g.name == name && g.activeInHierarchy);
        }

        protected IEnumerable<string> Errors
        {
            get { return Output.Where(l => l.StartsWith("[exception]") || l.StartsWith("[error]") || l.StartsWith("error:")); }
        }

        static Dictionary<FieldInfo, object> firstValues;

        // Static fields back to their first values, as in a fresh process. The first values are
        // taken once, before any game code runs; collections and objects are copied each time.
        static void ResetStatics()
        {
            if (firstValues == null)
            {
                firstValues = new Dictionary<FieldInfo, object>();
                Assembly[] assemblies = { typeof(GameManager).Assembly, typeof(EngineHost).Assembly, typeof(Program).Assembly };
                foreach (Type type in assemblies.SelectMany(a => a.GetTypes()).Concat(ClosedGenericBases()))
                {
                    if (type.ContainsGenericParameters) continue;
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = Copy(f.GetValue(null));
                }
            }
            foreach (KeyValuePair<FieldInfo, object> p in firstValues) p.Key.SetValue(null, Copy(p.Value));
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object Copy(object v)
        {
            if (v == null || v is string || v is Delegate || v is Type || v.GetType().IsValueType) return v;
            if (v is Array a) return a.Clone();
            Type t = v.GetType();
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)
                || t.GetGenericTypeDefinition() == typeof(HashSet<>))) return Activator.CreateInstance(t, v);
            return memberwiseClone.Invoke(v, null);
        }

        static IEnumerable<Type> ClosedGenericBases()
        {
            return typeof(GameManager).Assembly.GetTypes().Select(t => t.BaseType)
                .Where(b => b != null && b.IsGenericType && !b.ContainsGenericParameters).Distinct();
        }

        public void Dispose()
        {
            EngineHost.Output = Console.WriteLine;
            File.Delete(prefs);
        }
    }
}
