// Stand-in for the Unity engine: the frame loop, messages, coroutines, Invoke, Destroy, Instantiate and
// scene loading. EngineHost's public members are the small surface a host program drives it through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Every Step advances time by exactly this amount, so frame timing is fixed here; in Unity
        /// deltaTime varies from frame to frame.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        // Where the engine prints what the game logs and what the stand-ins were asked.
        public static Action<string> Output = Console.WriteLine;
        // What the stand-ins were asked, in order.
        public static List<string> Asked = new List<string>();
        public static int Frame { get; private set; }

        static List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Invocation> invocations = new List<Invocation>();
        static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
        static List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        static List<Action> posted = new List<Action>();
        static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static string pendingScene;
        static float fixedTimeLeft;
        internal static bool buildingAsset;
        static bool loading;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        public static void Record(string what)
        {
            Asked.Add(what);
            Output("[asked] " + what);
        }

        // Runs the action at the start of the next frame.
        public static void Post(Action action) { posted.Add(action); }

        public static void RegisterScene(string sceneName, Action build) { sceneBuilders[sceneName] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

        // Drops every object and all engine state, and starts over with the given PlayerPrefs file and seed.
        public static void Reset(string prefsFile, int seed)
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            coroutines.Clear();
            invocations.Clear();
            timers.Clear();
            destroyQueue.Clear();
            posted.Clear();
            prefabs.Clear();
            Asked.Clear();
            pendingScene = null;
            fixedTimeLeft = 0;
            Frame = 0;
            Time.Reset();
            Random.InitState(seed);
            PlayerPrefs.Open(prefsFile);
        }

        // Loads a scene at once: removes what is not kept, builds the scene, then wakes it.
        public static void LoadScene(string sceneName)
        {
            // This load finishes before the call returns, whereas Unity's SceneManager.LoadScene
            // completes on the following frame; a request through RequestScene is instead carried
            // out at the end of Step.
            if (!sceneBuilders.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
            int first = objects.Count;
            loading = true;
            try { build(); } finally { loading = false; }
            List<GameObject> built = objects.Skip(first).ToList();
            foreach (GameObject go in built) Wake(go);
        }

        internal static void RequestScene(string sceneName) { pendingScene = sceneName; }

        // The pointer as the input system sees it: press 1 goes down, -1 goes up, 0 only moves, on the next frame.
        public static void SetPointer(Vector3 screenPosition, int press)
        {
            Input.mousePosition = screenPosition;
            if (press > 0) Input.downFrame = Frame + 1;
            if (press < 0) Input.upFrame = Frame + 1;
        }

        // Sends the clip's events to the object at their times (scaled), as an animation clip does.
        internal static void SendClipEvents(GameObject target, List<ClipEvent> events, string clip)
        {
            foreach (ClipEvent e in events)
                if (e.clip == clip)
                {
                    string method = e.method;
                    timers.Add(new KeyValuePair<float, Action>(Time.time + e.time, () => { if (target != null) target.SendMessage(method); }));
                }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Frame++;
            Time.Advance(FrameTime);
            List<Action> now = posted;
            posted = new List<Action>();
            foreach (Action a in now) Guard(a);

            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour b in live)
                if (!b.started && Live(b)) { b.started = true; CallMessage(b, "Start", null, false); }
            fixedTimeLeft += Time.deltaTime;
            // Inside FixedUpdate, deltaTime is the fixed step.
            float frameDelta = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTimeLeft >= Time.fixedDeltaTime && Time.timeScale > 0)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                foreach (MonoBehaviour b in live) if (b.started && Live(b)) CallMessage(b, "FixedUpdate", null, false);
            }
            Time.deltaTime = frameDelta;
            foreach (MonoBehaviour b in live) if (b.started && Live(b)) CallMessage(b, "Update", null, false);
            RunCoroutines();
            RunInvokes();
            foreach (MonoBehaviour b in live) if (b.started && Live(b)) CallMessage(b, "LateUpdate", null, false);
            RunDestroyQueue();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        // Delivers a message the engine raises on events (contacts, focus, pointer): to every component.
        public static void Raise(GameObject target, string message, object value)
        {
            // A disabled Behaviour is skipped here for every message, while Unity still sends
            // collision and trigger messages to disabled MonoBehaviours.
            if (target == null || !target.activeInHierarchy) return;
            foreach (Component c in target.components.ToArray())
                if (!c.destroyed && (!(c is Behaviour bh) || bh.enabled)) CallMessage(c, message, value, value != null);
        }

        // Raises a message on every active object of the scene (OnApplicationFocus, OnApplicationPause).
        public static void Broadcast(string message, object value)
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) RaiseTree(go, message, value);
        }

        static void RaiseTree(GameObject go, string message, object value)
        {
            Raise(go, message, value);
            foreach (Transform t in go.transform) RaiseTree(t.gameObject, message, value);
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
        }

        internal static Object LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject found)) return found;
            if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            found = BuildAsset(build);
            prefabs[path] = found;
            return found;
        }

        // Objects made by the builder are assets: out of the scene, woken only in their clones.
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { return build(); } finally { buildingAsset = was; }
        }

        internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && mb.enabled && !mb.destroyed) list.Add(mb);
            return list;
        }

        // Runs game code as the engine does: an exception is logged and the frame goes on.
        public static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
        {
            var key = (type, name, withArgument);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
            }
            methods[key] = found;
            return found;
        }

        // Calls a message method by name on one component, if it has one; an exception is logged.
        internal static bool CallMessage(Component c, string name, object value, bool withArgument)
        {
            MethodInfo m = FindMethod(c.GetType(), name, withArgument);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            if (args != null && args[0] != null && !ps[0].ParameterType.IsInstanceOfType(args[0]))
            {
                try { args[0] = Convert.ChangeType(args[0], ps[0].ParameterType); }
                catch (Exception) { Debug.LogError("Message " + name + " got a " + args[0].GetType().Name + " for " + ps[0].ParameterType.Name); return true; }
            }
            Guard(() =>
            {
                object result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            });
            return true;
        }

        // ---- lifecycle ----

        internal static void ComponentAdded(Component c)
        {
            if (c.go.isAsset || loading || !c.go.activeInHierarchy) return;
            AwakeComponent(c);
        }

        static void AwakeComponent(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            CallMessage(c, "Awake", null, false);
            if (c is Animation clip && clip.playAutomatically && clip.enabled) clip.Play();
            if (c is MonoBehaviour mb && mb.enabled && c.go.activeInHierarchy && !c.destroyed) CallMessage(c, "OnEnable", null, false);
        }

        // Awake and OnEnable for a newly active object tree that has not been woken.
        static void Wake(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) AwakeComponent(c);
        }

        internal static void ChangeActive(GameObject root, Action change)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(root, tree);
            bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
            change();
            if (loading) return;
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject g = tree[i];
                bool after = g.activeInHierarchy;
                if (after == before[i] || g.destroyed) continue;
                if (after)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (!c.awoken) AwakeComponent(c);
                        else if (c is MonoBehaviour mb && mb.enabled) CallMessage(c, "OnEnable", null, false);
                        else if (c is Animation clip && clip.playAutomatically && clip.enabled) clip.Play();
                    }
                }
                else
                {
                    coroutines.RemoveAll(co => co.owner.go == g);
                    foreach (Component c in g.components.ToArray())
                        if (c.awoken && c is MonoBehaviour mb && mb.enabled) CallMessage(c, "OnDisable", null, false);
                }
            }
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.transform.children.ToArray()) Collect(t.gameObject, list);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
        }

        static void RunDestroyQueue()
        {
            List<KeyValuePair<float, Object>> due = destroyQueue.Where(p => p.Key <= Time.time + 1e-6f).ToList();
            foreach (var p in due) destroyQueue.Remove(p);
            foreach (var p in due) if (p.Value != null) DestroyNow(p.Value);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Transform) obj = ((Transform)obj).gameObject;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                    if (g.activeInHierarchy)
                        foreach (Component c in g.components.ToArray())
                            if (c.awoken && c is MonoBehaviour mb && mb.enabled) CallMessage(c, "OnDisable", null, false);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        if (c.awoken) CallMessage(c, "OnDestroy", null, false);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (GameObject g in tree) MarkDestroyed(g);
            }
            else if (obj is Component c)
            {
                if (c.awoken && c is MonoBehaviour mb && mb.enabled && c.go.activeInHierarchy) CallMessage(c, "OnDisable", null, false);
                if (c.awoken) CallMessage(c, "OnDestroy", null, false);
                c.destroyed = true;
                c.go.components.Remove(c);
                coroutines.RemoveAll(co => co.owner == c);
                invocations.RemoveAll(inv => inv.target == c);
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
            coroutines.RemoveAll(co => co.owner.go == g);
            invocations.RemoveAll(inv => inv.target.go == g);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more || co.done) { co.done = true; coroutines.Remove(co); return; }
            object y = co.routine.Current;
            co.waitFor = y as Coroutine;
            // Only WaitForSeconds and another Coroutine make a routine wait; any other yielded
            // value, such as WaitForEndOfFrame, WaitUntil or an AsyncOperation, resumes it on the
            // next frame, unlike Unity, which honours each of them.
            co.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
            co.resumeFrame = Frame + 1;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (Frame < co.resumeFrame || Time.time + 1e-6f < co.resumeTime || (co.waitFor != null && !co.waitFor.done)) continue;
                Advance(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && which(c)).ToArray())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invocations.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            List<KeyValuePair<float, Action>> due = timers.Where(p => p.Key <= Time.time + 1e-6f).ToList();
            foreach (var p in due) { timers.Remove(p); Guard(p.Value); }
            foreach (Invocation inv in invocations.ToArray())
            {
                if (!invocations.Contains(inv) || Time.time + 1e-6f < inv.time) continue;
                if (inv.repeat > 0) inv.time += inv.repeat; else invocations.Remove(inv);
                if (!CallMessage(inv.target, inv.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original.ShallowCopy();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = buildingAsset;
            buildingAsset = false;
            GameObject copy;
            try { copy = CopyTree(source, map); } finally { buildingAsset = wasBuilding; }
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            copy.name = source.name + "(Clone)";
            Transform t = copy.transform;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            if (placed)
            {
                t.position = position;
                t.rotation = rotation;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(copy, tree);
            if (!loading) foreach (GameObject g in tree) Wake(g);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            // Only the name, tag, layer, active flag, local transform and, for a RectTransform,
            // sizeDelta are carried over, while Unity's Instantiate also copies the rest of the
            // RectTransform layout.
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            if (st is RectTransform sr) ((RectTransform)ct).sizeDelta = sr.sizeDelta;
            map[st] = ct;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)c.ShallowCopy();
                cc.go = copy;
                cc.awoken = false;
                if (cc is MonoBehaviour mb) mb.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = ct;
                ct.children.Add(cc.transform);
            }
            return copy;
        }

        // Points the clone's fields at the clone where they pointed into the original, as Unity's serializer does.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v != null) f.SetValue(c, RemapValue(v, map));
                }
        }

        /// <summary>
        /// A value that is neither an Object, an array nor a List&lt;T&gt;, such as an instance of
        /// a serializable class, is returned unchanged, so Object references inside it are not
        /// pointed at the clone as Unity's Instantiate would point them.
        /// </summary>
        static object RemapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) { object e = copy.GetValue(i); if (e is Object) copy.SetValue(RemapValue(e, map), i); }
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(RemapValue(e, map));
                return copy;
            }
            return v;
        }
    }
}
