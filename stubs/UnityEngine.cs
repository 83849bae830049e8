// Stand-in for the Unity engine (UnityEngine and the namespaces src/ names in its using lines):
// only the members that src/ calls, plus Frames.Play, with which the host's part plays frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DoozyUI { }
namespace DG.Tweening { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.Networking { }

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Only prints the name; Unity replaces the open scene with the named one.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Debug.Log("Scene '" + sceneName + "' loaded");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }

    public class GameObject
    {
        private readonly string name;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public bool activeSelf { get; private set; } = true;

        // As in Unity, the scripts of an inactive object wake when it is first made active.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf)
            {
                (component as MonoBehaviour)?.Wake();
            }
            return component;
        }

        /// <summary>
        /// Prints every call, which Unity does not.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Debug.Log(name + (value ? " shown" : " hidden"));
            if (value)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                {
                    behaviour.Wake();
                }
            }
        }
    }

    public class MonoBehaviour : Component
    {
        private bool awake;

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
                Frames.starting.Add(this);
            }
        }

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Frames.Step(routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(CallLater(methodName, time));
        }

        private IEnumerator CallLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Frames
    {
        private static double now;
        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        private static readonly List<(double at, IEnumerator routine)> waiting = new List<(double, IEnumerator)>();

        // Plays frames of 20 ms for the given span of game time: Start for new scripts, then due
        // Invoke calls and coroutine steps (`yield return null` waits one frame).
        public static void Play(float seconds)
        {
            for (double end = now + seconds - 1e-6; now < end;)
            {
                now += Time.deltaTime;
                var due = waiting.Where(wait => wait.at <= now + 1e-6).ToList();
                waiting.RemoveAll(due.Contains);
                var starts = starting.ToList();
                starting.Clear();
                starts.ForEach(behaviour => behaviour.Call("Start"));
                due.ForEach(wait => Step(wait.routine));
            }
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine.Current is WaitForSeconds wait ? now + wait.seconds : now, routine));
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 20 ms, whereas Unity's varies from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory for this process, whereas Unity saves them to disk between runs.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address; Unity opens it in the browser or the app that handles it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Page opened: " + url);
        }
    }
}
