// Stand-in for the Unity engine: only the members the game's scripts and the start use, with a plain frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, which copies the whole hierarchy and the original's position and rotation,
        /// this copy gets a fresh Transform at the origin, no children, and shallow copies of the
        /// components.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { layer = source.layer };
            foreach (var component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var component in copy.components)
            {
                component.awoken = true;
                component.Call("Awake");
            }
            return copy as T;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> loaded = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public int layer;
        public Transform transform = new Transform();

        public GameObject(string name)
        {
            this.name = name;
            loaded.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => loaded.FirstOrDefault(o => o.activeSelf && o.name == name);

        /// <summary>
        /// A method name that no component has is silently skipped here; Unity's SendMessage logs
        /// an error for a missing receiver by default.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToList())
                component.Call(methodName);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)?.Invoke(this, null);
    }

    public class MonoBehaviour : Component
    {
        static List<(MonoBehaviour target, string method, float time)> invokes = new();

        public void Invoke(string methodName, float time) => invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke() => invokes.RemoveAll(i => i.target == this);
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.target == this && i.method == methodName);

        internal static void FireDue()
        {
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
                if (invokes.Remove(due) && GameObject.loaded.Contains(due.target.gameObject))
                    due.target.Call(due.method);
        }
    }

    public class Transform
    {
        public Transform parent;
        public Vector3 localPosition, eulerAngles;

        float turn => eulerAngles.y + (parent == null ? 0 : parent.turn);

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(a) + v.z * Math.Sin(a)), v.y, (float)(v.z * Math.Cos(a) - v.x * Math.Sin(a)));
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.turn);
            set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.turn);
        }

        public void Translate(Vector3 translation) => position += Turn(translation, turn);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float time, smoothDeltaTime;
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static bool isLoadingLevel;

        /// <summary>
        /// Unlike Unity, no scene content is loaded: objects that are not kept are dropped at once,
        /// and the caller must build the level's objects.
        /// </summary>
        public static void LoadLevel(string name)
        {
            GameObject.loaded.RemoveAll(o => !o.kept);
            loadedLevelName = name;
            isLoadingLevel = true;
        }

        // the engine's frame loop, called once a frame by the start
        public static void RunFrame(float deltaTime)
        {
            Time.time += deltaTime;
            Time.smoothDeltaTime = deltaTime;
            var active = GameObject.loaded.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
            foreach (var component in active.Where(c => !c.awoken))
            {
                component.awoken = true;
                component.Call("Awake");
            }
            foreach (var component in active.Where(c => !c.started))
            {
                component.started = true;
                component.Call("Start");
            }
            foreach (var component in active)
                component.Call("Update");
            MonoBehaviour.FireDue();
        }
    }

    public class Animator : Component
    {
        public string state;

        /// <summary>
        /// Only records the state name; Unity would play the animation, and layer and
        /// normalizedTime are ignored here.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
    }

    public class SpriteRenderer : Component
    {
        public Color color;
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public class Collider2D : Component
    {
        public float radius;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Each Collider2D counts here as a circle of its radius around its position; Unity tests
        /// the collider's real shape.
        /// </summary>
        public static Collider2D OverlapCircle(Vector3 point, float radius, int layerMask) =>
            GameObject.loaded.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0)
                .SelectMany(o => o.components.OfType<Collider2D>())
                .FirstOrDefault(c => Vector3.Distance(c.transform.position, point) <= c.radius + radius);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
