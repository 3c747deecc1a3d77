// Stand-in for the Unity engine: animation, audio, particles, renderers, materials and the immediate-mode GUI.
// They hold what the game sets; nothing is drawn or played. Animation clips are assets and are not here:
// a scene builder gives Animation and Animator the clip events (method names and times) that its clips send.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct ClipEvent
    {
        public string clip;
        public float time;
        public string method;
        public ClipEvent(string clip, float time, string method) { this.clip = clip; this.time = time; this.method = method; }
    }

    public class Animation : Behaviour
    {
        public readonly List<ClipEvent> clipEvents = new List<ClipEvent>();
        // Plays its clip each time its object becomes active.
        public bool playAutomatically;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; EngineHost.SendClipEvents(gameObject, clipEvents, ""); }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        // The clip events of the state a bool parameter leads to, keyed by the parameter's name.
        public readonly List<ClipEvent> clipEvents = new List<ClipEvent>();
        public void SetBool(string name, bool value)
        {
            if (value) EngineHost.SendClipEvents(gameObject, clipEvents, name);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        // Nothing is drawn and nothing reads it back.
        public void SetColor(string property, Color value) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
    }

    public class LineRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public Color startColor = Color.white, endColor = Color.white;
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
