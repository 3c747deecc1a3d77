// Stand-in for the iTween tweening library: a component on the tweened object that moves, scales,
// turns, fades and shakes it over time on the engine's frame loop, with easing, delays, loops and
// start / complete messages. Written from the game's calls; only what the game uses is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unlike iTween, which adds a separate iTween component for every tween, this stub keeps one
/// component per object and holds all of that object's tweens in a list. They are stepped in
/// Update.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInBack,
        easeInOutBack,
        easeInOutExpo,
        easeInExpo,
        easeOutExpo,
        easeInOutQuart,
        easeOutQuart,
        easeInOutSine,
        easeOutSine,
        easeOutCubic,
        easeOutBack,
        easeOutElastic
    }

    public enum LoopType
    {
        pingPong
    }

    enum Kind { Move, Scale, Rotate, Fade, ShakePosition, ShakeScale }

    enum Loop { None, PingPong, Restart }

    sealed class Tween
    {
        public Kind kind;
        public GameObject target;
        public bool hasTo;
        public Vector3 to;          // position, scale, euler angles or shake amount
        public float toAlpha;
        public bool local;
        public bool includeChildren = true;
        public float time = 1f;
        public float delay;
        public EaseType ease = EaseType.easeOutExpo;
        public Loop loop = Loop.None;
        public bool unscaled;
        public string onStart;
        public GameObject onStartTarget;
        public string onComplete;
        public GameObject onCompleteTarget;
        public object onCompleteParams;

        // Running state.
        public float delayLeft;
        public float elapsed;
        public bool started;
        public bool forward = true;
        public bool paused;
        public bool removed;
        public Vector3 from;
        public Vector3 change;
        public bool hasOrigin;      // shakes: where the object settles back to
        public Vector3 origin;
        public Graphic[] graphics;
        public float[] fromAlphas;

        public bool SameAs(Tween other)
        {
            return kind == other.kind && hasTo == other.hasTo && to == other.to && toAlpha == other.toAlpha
                && local == other.local && time == other.time;
        }
    }

    // The running tweens of this component. The owner check keeps a cloned component (Instantiate
    // copies fields) from sharing the original's tweens.
    sealed class Running
    {
        public iTween owner;
        public readonly List<Tween> tweens = new List<Tween>();
    }

    Running running;

    List<Tween> Tweens()
    {
        if (running == null || !ReferenceEquals(running.owner, this)) running = new Running { owner = this };
        return running.tweens;
    }

    // ---- public calls ----

    public static Hashtable Hash(params object[] args)
    {
        // Unlike iTween, an odd number of arguments here drops the last one and still returns the
        // table; iTween logs an error and returns null.
        Hashtable table = new Hashtable();
        if (args == null) return table;
        for (int i = 0; i + 1 < args.Length; i += 2)
            if (args[i] != null) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Build(Kind.Move, target, args, "position")); }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Launch(target, Build(Kind.Move, target, Hash("position", position, "time", time), "position"));
    }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Build(Kind.Scale, target, args, "scale")); }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Build(Kind.Scale, target, Hash("scale", scale, "time", time), "scale"));
    }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Build(Kind.Rotate, target, args, "rotation")); }

    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Build(Kind.Fade, target, args, null)); }

    public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Shake(Kind.ShakePosition, target, amount, time)); }

    public static void ShakeScale(GameObject target, Vector3 amount, float time) { Launch(target, Shake(Kind.ShakeScale, target, amount, time)); }

    // Removes the object's tweens where they are.
    public static void Stop(GameObject target)
    {
        // iTween's Stop destroys the object's iTween components. Here the component stays on the
        // object, and only its list is flagged and emptied.
        iTween component = Find(target);
        if (component == null) return;
        List<Tween> list = component.Tweens();
        foreach (Tween t in list) t.removed = true;
        list.Clear();
    }

    public static void Pause(GameObject target)
    {
        // iTween's Pause also disables the iTween components. Here only a flag is set, and the
        // component stays enabled.
        iTween component = Find(target);
        if (component == null) return;
        foreach (Tween t in component.Tweens()) t.paused = true;
    }

    public static void Resume(GameObject target)
    {
        iTween component = Find(target);
        if (component == null) return;
        foreach (Tween t in component.Tweens()) t.paused = false;
    }

    // ---- building a tween ----

    static iTween Find(GameObject target)
    {
        if (target == null) return null;
        return target.GetComponent<iTween>();
    }

    static Tween Build(Kind kind, GameObject target, Hashtable table, string toKey)
    {
        Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        if (table != null)
            foreach (DictionaryEntry e in table)
                if (e.Key is string key) args[key] = e.Value;

        Tween t = new Tween { kind = kind, target = target };
        if (kind == Kind.Fade)
        {
            object alpha;
            if (args.TryGetValue("alpha", out alpha) || args.TryGetValue("amount", out alpha))
            {
                t.hasTo = true;
                t.toAlpha = Number(alpha, 0f);
            }
            t.includeChildren = Flag(args, "includechildren", true);
        }
        else
        {
            object to;
            if (args.TryGetValue(toKey, out to) && to is Vector3)
            {
                t.hasTo = true;
                t.to = (Vector3)to;
            }
            t.local = Flag(args, "islocal", false);
        }

        t.time = Math.Max(0f, Number(Get(args, "time"), 1f));
        t.delay = Math.Max(0f, Number(Get(args, "delay"), 0f));
        t.unscaled = Flag(args, "ignoretimescale", false);

        object ease = Get(args, "easetype");
        EaseType parsed;
        if (ease is EaseType) t.ease = (EaseType)ease;
        else if (ease is string && Enum.TryParse((string)ease, true, out parsed)) t.ease = parsed;

        object loop = Get(args, "looptype");
        if (loop is LoopType) t.loop = Loop.PingPong;
        else if (loop is string)
        {
            string name = (string)loop;
            if (string.Equals(name, "pingPong", StringComparison.OrdinalIgnoreCase)) t.loop = Loop.PingPong;
            else if (string.Equals(name, "loop", StringComparison.OrdinalIgnoreCase)) t.loop = Loop.Restart;
        }

        t.onStart = Get(args, "onstart") as string;
        t.onStartTarget = Get(args, "onstarttarget") as GameObject;
        t.onComplete = Get(args, "oncomplete") as string;
        t.onCompleteTarget = Get(args, "oncompletetarget") as GameObject;
        t.onCompleteParams = Get(args, "oncompleteparams");
        return t;
    }

    static Tween Shake(Kind kind, GameObject target, Vector3 amount, float time)
    {
        return new Tween { kind = kind, target = target, hasTo = true, to = amount, time = Math.Max(0f, time), ease = EaseType.linear };
    }

    static object Get(Dictionary<string, object> args, string key)
    {
        object value;
        return args.TryGetValue(key, out value) ? value : null;
    }

    static bool Flag(Dictionary<string, object> args, string key, bool fallback)
    {
        object value = Get(args, key);
        return value is bool ? (bool)value : fallback;
    }

    static float Number(object value, float fallback)
    {
        if (value == null || value is string || !(value is IConvertible)) return fallback;
        try { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }
        catch (Exception) { return fallback; }
    }

    // Puts the tween on the object's iTween component. A running tween of the same kind is
    // replaced, unless the new one is the same as it, in which case the new one is dropped.
    static void Launch(GameObject target, Tween tween)
    {
        if (target == null) return;
        iTween component = target.GetComponent<iTween>();
        if (component == null) component = target.AddComponent<iTween>();
        List<Tween> list = component.Tweens();

        // A disabled component holds its tweens; a new call runs anew, and the held ones stay held.
        if (!component.enabled)
        {
            foreach (Tween t in list) t.paused = true;
            component.enabled = true;
        }

        foreach (Tween old in list.ToArray())
        {
            if (old.kind != tween.kind) continue;
            if (!old.paused && old.SameAs(tween)) return;
            if (old.hasOrigin)
            {
                tween.hasOrigin = true;
                tween.origin = old.origin;
            }
            old.removed = true;
            list.Remove(old);
        }
        tween.delayLeft = tween.delay;
        list.Add(tween);
    }

    // ---- running ----

    void Update()
    {
        List<Tween> list = Tweens();
        if (list.Count == 0) return;
        foreach (Tween t in list.ToArray())
        {
            if (t.removed || t.paused) continue;
            Step(t, t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
        }
    }

    void Step(Tween t, float dt)
    {
        if (t.delayLeft > 0f)
        {
            t.delayLeft -= dt;
            if (t.delayLeft > 0f) return;
            dt = -t.delayLeft;
            t.delayLeft = 0f;
        }

        if (!t.started)
        {
            t.started = true;
            Begin(t);
            Send(t.onStartTarget != null ? t.onStartTarget : t.target, t.onStart, null);
            if (t.removed) return;
        }

        t.elapsed += dt;
        float p = t.time <= 0f ? 1f : Math.Min(1f, t.elapsed / t.time);
        Apply(t, p);
        if (p < 1f) return;

        if (t.loop != Loop.None)
        {
            // Each turn of a loop starts after the delay again.
            t.elapsed = 0f;
            t.delayLeft = t.delay;
            if (t.loop == Loop.PingPong) t.forward = !t.forward;
            else Apply(t, 0f);
            return;
        }

        t.removed = true;
        Tweens().Remove(t);
        Send(t.onCompleteTarget != null ? t.onCompleteTarget : t.target, t.onComplete, t.onCompleteParams);
    }

    // Takes the start values when the tween starts, after its delay.
    void Begin(Tween t)
    {
        Transform tr = transform;
        switch (t.kind)
        {
            case Kind.Move:
                t.from = t.local ? tr.localPosition : tr.position;
                break;
            case Kind.Scale:
                t.from = tr.localScale;
                break;
            case Kind.Rotate:
                t.from = t.local ? tr.localEulerAngles : tr.eulerAngles;
                break;
            case Kind.Fade:
                // This stub fades only UnityEngine.UI Graphic colours. iTween's FadeTo changes the
                // alpha of renderer materials and similar components instead.
                t.graphics = t.includeChildren ? GetComponentsInChildren<Graphic>(true) : GetComponents<Graphic>();
                t.fromAlphas = new float[t.graphics.Length];
                for (int i = 0; i < t.graphics.Length; i++) t.fromAlphas[i] = t.graphics[i].color.a;
                break;
            case Kind.ShakePosition:
                if (!t.hasOrigin) t.origin = tr.localPosition;
                t.hasOrigin = true;
                break;
            case Kind.ShakeScale:
                if (!t.hasOrigin) t.origin = tr.localScale;
                t.hasOrigin = true;
                break;
        }
        if (!t.hasTo) t.to = t.from;
        t.change = t.to - t.from;
        if (t.kind == Kind.Rotate)
            t.change = new Vector3(ShortAngle(t.change.x), ShortAngle(t.change.y), ShortAngle(t.change.z));
    }

    void Apply(Tween t, float p)
    {
        Transform tr = transform;
        float e = Ease(t.ease, t.forward ? p : 1f - p);
        switch (t.kind)
        {
            case Kind.Move:
                if (t.local) tr.localPosition = t.from + t.change * e;
                else tr.position = t.from + t.change * e;
                break;
            case Kind.Scale:
                tr.localScale = t.from + t.change * e;
                break;
            case Kind.Rotate:
                if (t.local) tr.localEulerAngles = t.from + t.change * e;
                else tr.eulerAngles = t.from + t.change * e;
                break;
            case Kind.Fade:
                for (int i = 0; i < t.graphics.Length; i++)
                {
                    Graphic g = t.graphics[i];
                    if (g == null) continue;
                    float target = t.hasTo ? t.toAlpha : t.fromAlphas[i];
                    Color c = g.color;
                    c.a = t.fromAlphas[i] + (target - t.fromAlphas[i]) * e;
                    g.color = c;
                }
                break;
            case Kind.ShakePosition:
            case Kind.ShakeScale:
                Vector3 v = t.origin;
                if (p < 1f)
                {
                    float fall = 1f - p;
                    v += new Vector3(
                        UnityEngine.Random.Range(-t.to.x, t.to.x) * fall,
                        UnityEngine.Random.Range(-t.to.y, t.to.y) * fall,
                        UnityEngine.Random.Range(-t.to.z, t.to.z) * fall);
                }
                if (t.kind == Kind.ShakePosition) tr.localPosition = v;
                else tr.localScale = v;
                break;
        }
    }

    static void Send(GameObject target, string method, object value)
    {
        if (string.IsNullOrEmpty(method) || target == null) return;
        target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    static float ShortAngle(float degrees)
    {
        degrees %= 360f;
        if (degrees > 180f) degrees -= 360f;
        else if (degrees < -180f) degrees += 360f;
        return degrees;
    }

    // ---- easing: progress 0..1 to eased progress (0 at 0, 1 at 1) ----

    const float Back = 1.70158f;

    static float Ease(EaseType ease, float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        switch (ease)
        {
            case EaseType.easeInBack:
                return t * t * ((Back + 1f) * t - Back);
            case EaseType.easeOutBack:
            {
                float u = t - 1f;
                return u * u * ((Back + 1f) * u + Back) + 1f;
            }
            case EaseType.easeInOutBack:
            {
                float s = Back * 1.525f;
                float u = t * 2f;
                if (u < 1f) return 0.5f * (u * u * ((s + 1f) * u - s));
                u -= 2f;
                return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
            }
            case EaseType.easeInExpo:
                return Pow2(10f * (t - 1f));
            case EaseType.easeOutExpo:
                return 1f - Pow2(-10f * t);
            case EaseType.easeInOutExpo:
                return t < 0.5f ? 0.5f * Pow2(20f * t - 10f) : 1f - 0.5f * Pow2(-20f * t + 10f);
            case EaseType.easeInOutQuart:
            {
                if (t < 0.5f) return 8f * t * t * t * t;
                float u = 1f - t;
                return 1f - 8f * u * u * u * u;
            }
            case EaseType.easeOutQuart:
            {
                float u = 1f - t;
                return 1f - u * u * u * u;
            }
            case EaseType.easeInOutSine:
                return 0.5f * (1f - (float)Math.Cos(Math.PI * t));
            case EaseType.easeOutSine:
                return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeOutCubic:
            {
                float u = 1f - t;
                return 1f - u * u * u;
            }
            case EaseType.easeOutElastic:
                return Pow2(-10f * t) * (float)Math.Sin((10f * t - 0.75f) * (2 * Math.PI / 3)) + 1f;
            default:
                return t;
        }
    }

    static float Pow2(float x) { return (float)Math.Pow(2, x); }
}
