// The host's scene-building helpers: create objects, add components, and fill the widget fields that a
// scene's inspector would have filled (a Text, an Image, a Button that only need to exist).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class Builder
    {
        static readonly Type[] widgetTypes =
        {
            typeof(Text), typeof(Image), typeof(RawImage), typeof(Button), typeof(Toggle), typeof(InputField),
            typeof(GUIAnim), typeof(ParticleSystem), typeof(AudioSource), typeof(Animator), typeof(Animation),
            typeof(Rigidbody2D), typeof(TrailRenderer), typeof(LineRenderer), typeof(RectTransform), typeof(Transform),
        };

        public static GameObject Node(GameObject parent, string name, string tag = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (tag != null) go.tag = tag;
            if (!active) go.SetActive(false);
            return go;
        }

        // A child holding a component of type T (a Button or Toggle also gets its Image).
        public static T Widget<T>(GameObject parent, string name) where T : Component
        {
            return (T)Widget(typeof(T), parent, name);
        }

        static Component Widget(Type type, GameObject parent, string name)
        {
            GameObject go = Node(parent, name);
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
            if (typeof(Selectable).IsAssignableFrom(type)) go.AddComponent<Image>();
            return go.AddComponent(type);
        }

        public static T[] Widgets<T>(GameObject parent, string name, int count) where T : Component
        {
            T[] list = new T[count];
            for (int i = 0; i < count; i++) list[i] = Widget<T>(parent, name + i);
            return list;
        }

        public static GameObject[] Nodes(GameObject parent, string name, int count)
        {
            GameObject[] list = new GameObject[count];
            for (int i = 0; i < count; i++) list[i] = Node(parent, name + i);
            return list;
        }

        // Adds the component and fills its empty fields as the scene's inspector data would.
        public static T Add<T>(GameObject go) where T : Component
        {
            T c = go.AddComponent<T>();
            Fill(c);
            return c;
        }

        // Unity's serializer never leaves a field null: strings are "", arrays and lists empty; widget
        // references are filled here with a child named after the field.
        public static void Fill(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft == typeof(GameObject)) f.SetValue(c, Node(c.gameObject, f.Name));
                    else if (Array.IndexOf(widgetTypes, ft) >= 0) f.SetValue(c, Widget(ft, c.gameObject, f.Name));
                    else if (ft == typeof(Sprite) || ft == typeof(AudioClip) || ft == typeof(Material))
                    {
                        UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(ft);
                        art.name = f.Name;
                        f.SetValue(c, art);
                    }
                    else if (ft == typeof(UnityEvent)) f.SetValue(c, new UnityEvent());
                }
        }

        // A clip event: the animation (or the Animator's bool parameter) sends the method at the time.
        public static void ClipEvent(Component animation, string clip, float time, string method)
        {
            List<ClipEvent> events = animation is Animator a ? a.clipEvents : ((Animation)animation).clipEvents;
            events.Add(new ClipEvent(clip, time, method));
        }
    }
}
