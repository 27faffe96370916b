// Stand-in for the Unity engine (UnityEngine): scene objects, components, their lifecycle and frames,
// coroutines, BroadcastMessage, PlayerPrefs, JsonUtility, Random, Time and Debug, as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Unlike Unity's Lerp, t is not clamped to 0..1 here.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + new Vector3((b.x - a.x) * t, (b.y - a.y) * t, (b.z - a.z) * t);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        bool active = true;
        public string name;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Matches plain names only, first in creation order; Unity's Find also accepts a path with
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) Engine.enable(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // 自身及所有子物体上的组件
        internal IEnumerable<Component> tree() => components.Concat(transform.children.SelectMany(t => t.gameObject.tree()));

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!activeInHierarchy) return;
            foreach (Component c in tree().ToList())
                if (c.gameObject.activeInHierarchy) Engine.enable(c);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.tree().Where(c => c.gameObject.activeInHierarchy).OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>
        /// options is ignored here: with no receiver nothing is reported, where Unity reports an
        /// error for RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            foreach (MonoBehaviour b in gameObject.tree().OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy).ToList())
                Engine.send(b, methodName);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // Only adds parent positions; Unity also applies parent rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// The local position is kept, so the world position shifts to the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Whatever the routine yields is ignored here, so WaitForSeconds and the like just
            // resume on the next frame, unlike Unity.
            if (routine.MoveNext()) Engine.coroutines.Add((routine, Engine.frameCount));
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play()
        {
            isPlaying = true;
            Debug.Log("AudioSource.Play " + gameObject.name);
        }
    }

    // 引擎本身: 生命周期、帧、协程; 运行若干秒的帧, 以及清空场景
    public static class Engine
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(IEnumerator routine, int frame)> coroutines = new List<(IEnumerator, int)>();
        internal static int frameCount;

        internal static void enable(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                behaviours.Add(b);
                send(b, "Awake");
            }
            send(b, "OnEnable");
        }

        // 与 Unity 一样: 脚本里的异常只记录, 不打断这一帧
        internal static void send(MonoBehaviour b, string methodName)
        {
            MethodInfo method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.Log(e); }
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames; i++)
            {
                frameCount++;
                foreach (MonoBehaviour b in behaviours.ToList())
                    if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; send(b, "Start"); }
                foreach (MonoBehaviour b in behaviours.ToList())
                    if (b.gameObject.activeInHierarchy) send(b, "Update");
                foreach (var c in coroutines.ToList())
                    if (c.frame < frameCount && !c.routine.MoveNext()) coroutines.Remove(c);
                DG.Tweening.DOTween.update(Time.deltaTime);
            }
        }

        public static void Reset()
        {
            GameObject.all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.calls.Clear();
            AndroidJavaObject.fail = false;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 and writable here; Unity's deltaTime is read-only and measured each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Kept in memory only and lost when the process ends; Unity saves PlayerPrefs to disk.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) =>
            System.Text.Json.JsonSerializer.Deserialize<T>(json, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
    }
}
