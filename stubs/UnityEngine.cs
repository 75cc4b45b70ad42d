// Stand-in for the Unity engine (UnityEngine), which no registry serves: only the types and
// members that src/ calls, doing the plain work that ../shared/stand-ins.md describes. There is no
// rendering, physics, input, audio device or editor. Engine.cs holds the frame loop (Unity's player).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // The object leaves the scene at the end of the frame; its behaviours get no more calls.
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
                foreach (Component component in gameObject.components)
                    component.destroyed = true;
        }

        // A copy of the GameObject, its tag, active state and components, placed in the scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.children = new List<Transform>();
            copy.transform.position = position;
            return copy;
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // The host's part: what a scene file holds.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.active).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        // The object itself first, then its children.
        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent) { parent.children.Add(this); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, Time.time + time, () => Engine.Call(this, methodName));
        }

        // Runs to the first yield at once; the frame loop resumes it when its wait is over.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        // The frame's fixed step times timeScale, set at the start of each frame.
        public static float deltaTime;
        // Scaled seconds since the start; Invoke and WaitForSeconds count it.
        internal static double time;
    }

    // Kept in memory for the process, across scene loads.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { object value; return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { object value; return prefs.TryGetValue(key, out value) && value is string ? (string)value : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(int index) { Engine.Load(index); }
        public static void LoadLevel(string name) { Engine.Load(Engine.scenes.FindIndex(s => s.Key == name), name); }

        // There is no browser: the address is printed.
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
    }

    public class Animation : Behaviour
    {
        string playing;
        public void Play(string animation) { playing = animation; }
        public bool IsPlaying(string animation) { return playing == animation; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
    }
}

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete }

    // There is no navmesh: the path is the straight line to the destination, known at once.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

        // 0 before the first destination, then the distance left.
        public float remainingDistance
        {
            get { return destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        // Called by the frame loop: moves toward the destination by speed times deltaTime, never past it.
        void Update()
        {
            float left = remainingDistance;
            if (left == 0)
                return;
            float step = Math.Min(1, speed * Time.deltaTime / left);
            Vector3 from = transform.position, to = destination.Value;
            transform.position = new Vector3(from.x + (to.x - from.x) * step, from.y + (to.y - from.y) * step, from.z + (to.z - from.z) * step);
        }
    }
}

namespace UnityEngine.Analytics
{
    // src/ only names this namespace with `using`; this empty type lets that compile.
    public static class Analytics { }
}
