// A stand-in for the Unity engine, not Unity's code: it holds only the members that the scripts
// in src/ call, and Engine plays the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta) return target;
            float k = maxDistanceDelta / distance;
            return new Vector2(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k);
        }
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Application
    {
        public static bool quit;
        public static void Quit() => quit = true;
    }

    public class Object
    {
        internal bool destroyed;
        internal virtual bool Gone => destroyed;
        static bool IsNull(Object o) => (object)o == null || o.Gone;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original)
        {
            var clone = new GameObject();
            clone.transform.position = original.transform.position;
            clone.SetActive(original.activeSelf);
            foreach (var c in original.components)
            {
                // Components are copied memberwise, so reference fields still point at the
                // original's objects; Unity's Instantiate also clones child objects and remaps
                // references into the copy.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            Engine.scene.Add(clone);
            return clone;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                Engine.destroys.Add((obj, Time.time + t));
                return;
            }
            // Destruction is immediate here, while Unity's Destroy takes effect only after the
            // current Update loop.
            obj.destroyed = true;
            if (obj is GameObject g) Engine.scene.Remove(g);
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new();
        public Transform transform = new();
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Gone => destroyed || gameObject.Gone;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Animator : Component
    {
        public List<string> triggers;
        public void SetTrigger(string name) => (triggers ??= new()).Add(name);
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));
    }

    public static class Engine
    {
        internal static List<GameObject> scene = new();
        internal static List<(MonoBehaviour target, string method, float at, float rate)> invokes = new();
        internal static List<(Object obj, float at)> destroys = new();
        static HashSet<MonoBehaviour> started = new();

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();
        static void Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => started.Add(b)).ToList()).Count > 0)
                foreach (var b in fresh) if (b != null) Call(b, "Start");
            foreach (var b in Behaviours()) if (b != null) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.target == null) continue;
                if (i.rate > 0) invokes.Add((i.target, i.method, i.at + i.rate, i.rate));
                Call(i.target, i.method);
            }
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                Object.Destroy(d.obj);
            }
        }

        /// <summary>
        /// Calls OnMouseDown on every behaviour directly; in Unity the handler needs a collider and
        /// a real mouse press.
        /// </summary>
        public static void Click(GameObject gameObject)
        {
            foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnMouseDown");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }

    public class Slider
    {
        public float maxValue, value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new();
        static Scene loaded;
        /// <summary>
        /// The index is ignored and the last loaded scene is returned, unlike Unity, where the
        /// index picks among the loaded scenes.
        /// </summary>
        public static Scene GetSceneAt(int index) => loaded;
        public static void LoadScene(string sceneName)
        {
            // Loading happens at once here; Unity's LoadScene completes on the next frame.
            foreach (var g in Engine.scene.ToList()) Object.Destroy(g);
            loaded.name = sceneName;
            builders[sceneName]();
        }
    }
}
