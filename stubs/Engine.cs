// Stand-in for the game engine's player loop (UnityEngine): scenes registered by the host, frames of
// a fixed 0.02 s step, timers started by Invoke, and the static services the scripts call. No
// physics is simulated and nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: it registers scenes, loads them and runs frames.</summary>
    public static class Engine
    {
        private class Timer
        {
            public MonoBehaviour behaviour;
            public string method;
            public double due;
            public float repeat;
        }

        private static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        private static readonly List<Timer> timers = new List<Timer>();
        private static int? pendingScene;
        private static double time;
        internal static Scene activeScene;
        public static bool quitRequested;

        public static void AddScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        /// <summary>Drops every object but the DontDestroyOnLoad ones, with their timers, and builds the scene.</summary>
        public static void Load(int buildIndex)
        {
            GameObject.all.RemoveAll(g => !g.kept);
            timers.RemoveAll(t => !GameObject.all.Contains(t.behaviour.gameObject));
            activeScene = new Scene { name = scenes[buildIndex].name, buildIndex = buildIndex };
            scenes[buildIndex].build();
        }

        internal static void Request(int buildIndex) => pendingScene = buildIndex;

        internal static void Schedule(MonoBehaviour behaviour, string method, float delay, float repeat)
        {
            timers.Add(new Timer { behaviour = behaviour, method = method, due = time + delay, repeat = repeat });
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                foreach (var behaviour in Behaviours())
                {
                    if (!behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                }
                if (Time.timeScale > 0f)
                {
                    Send("FixedUpdate");
                }
                Send("Update");
                time += Time.deltaTime;
                // A small margin keeps a 3 s timer at 150 steps despite the float step.
                foreach (var timer in timers.Where(t => t.due <= time + 1e-4).ToList())
                {
                    if (timer.repeat < 0f)
                    {
                        timers.Remove(timer);
                    }
                    else
                    {
                        timer.due += timer.repeat;
                    }
                    timer.behaviour.Call(timer.method);
                }
                Input.mouseButtonUp = false;
                if (pendingScene is int scene)
                {
                    pendingScene = null;
                    Load(scene);
                }
            }
        }

        private static List<MonoBehaviour> Behaviours() => GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        private static void Send(string message)
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call(message);
                }
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel => Engine.activeScene.buildIndex;

        public static void LoadLevel(int index) => Engine.Request(index);

        /// <summary>
        /// Only sets Engine.quitRequested, while Unity's Application.Quit closes the built player.
        /// </summary>
        public static void Quit() => Engine.quitRequested = true;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Every frame is a fixed 0.02 s step here, scaled by timeScale; in Unity, deltaTime in
        /// Update is the measured frame time.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Input
    {
        /// <summary>Set by the host for one frame; the frame clears it.</summary>
        public static bool mouseButtonUp;
        public static Vector3 mousePosition;

        /// <summary>
        /// Only button 0 can report a release in this stub, whereas Unity tracks each mouse button.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Physics
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which stops contacts between the two layers.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        internal int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;

        public static void LoadScene(int sceneBuildIndex) => Engine.Request(sceneBuildIndex);
    }
}
