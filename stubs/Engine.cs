// Stand-in for the game engine's scripting API (UnityEngine): objects, components, coroutines and a
// frame loop that the host calls, with only the members that the game's scripts and the start use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // The loaded scene's objects, in the order the scene built them.
        public static readonly List<GameObject> Objects = new List<GameObject>();

        // One frame: Start once for each script before its first Update, then Update, then the
        // coroutines, then a scene load asked for during the frame.
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            var scripts = Objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in scripts)
            {
                script.Call("Update");
            }
            foreach (var script in scripts)
            {
                script.StepCoroutines();
            }
            SceneManager.LoadPending();
        }
    }

    public class GameObject
    {
        public string name;
        public readonly GameObject parent;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => active && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly List<(IEnumerator routine, int frame)> routines = new List<(IEnumerator, int)>();

        // Runs the named IEnumerator method to its first yield at once; from the next frame on it
        // resumes once a frame.
        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)GetType().GetMethod(methodName).Invoke(this, null);
            if (routine.MoveNext())
            {
                routines.Add((routine, Time.frameCount));
            }
        }

        internal void StepCoroutines()
        {
            foreach (var entry in routines.Where(r => r.frame < Time.frameCount).ToList())
            {
                if (!entry.routine.MoveNext())
                {
                    routines.Remove(entry);
                }
            }
        }

        internal void Call(string method)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            GetType().GetMethod(method, flags, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static int frameCount;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color red => new Color(1, 0, 0);
    }

    public class AudioSource : Component
    {
        // No sound is played here.
        public void Play()
        {
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("(the phone vibrates)");
    }

    public static class Application
    {
        // The host stops once this is set.
        public static bool HasQuit { get; set; }

        public static void Quit() => HasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    // Reaches whichever platform was made active (Play Games activates itself).
    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) =>
            Active.ReportScore(score, board, callback);

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}
