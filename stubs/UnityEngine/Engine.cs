// A plain stand-in for the Unity engine: the frame that runs the scripts, with time, input, the
// console and the application. Nothing is rendered; the host builds each scene and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The host's part: creates the objects of the scene with this name.</summary>
        public static Action<string> buildScene;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string activeScene;
        internal static string sceneToLoad;
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>Drops the loaded scene, with its coroutines, and builds the named one.</summary>
        public static void Load(string scene)
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            activeScene = scene;
            buildScene(scene);
        }

        /// <summary>
        /// One frame: Start on new behaviours, Update on all, then the host's clicks, the coroutines
        /// whose wait is over, the trigger messages, and last a scene that a script loaded.
        /// </summary>
        public static void Frame(Action clicks = null)
        {
            Time.clock += Time.deltaTime;
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours)
            {
                Send(b, "Update");
            }
            clicks?.Invoke();

            foreach (var r in routines.Where(r => r.at <= Time.clock + 1e-6).ToList())
            {
                routines.Remove(r);
                Step(r.owner, r.routine);
            }

            List<BoxCollider2D> boxes = objects.SelectMany(o => o.components).OfType<BoxCollider2D>().ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    // Colliders under one root object belong to one body and don't meet.
                    if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Touch(a, b, "OnTriggerEnter2D");
                        }
                        Touch(a, b, "OnTriggerStay2D");
                    }
                }
            }
            foreach (var (a, b) in touching.Except(now))
            {
                Touch(a, b, "OnTriggerExit2D");
            }
            touching = now;

            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                Load(scene);
            }
        }

        /// <summary>Runs a coroutine to its next yield and sets when it goes on.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        private static void Touch(BoxCollider2D a, BoxCollider2D b, string message)
        {
            foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>())
            {
                Send(s, message, b);
            }
            foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour>())
            {
                Send(s, message, a);
            }
        }

        /// <summary>Calls the script's method of that name, private or public, where it has one.</summary>
        private static void Send(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, args);
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        internal static double clock;
    }

    public enum KeyCode { F, R, Space }

    /// <summary>Fed by the host before each frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static float GetAxisRaw(string axis) => axes.GetValueOrDefault(axis);
    }

    /// <summary>The console is standard output.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host stops when it sees it.</summary>
        public static bool quitting;

        public static void Quit() => quitting = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>A load takes effect at the end of the frame, as in the engine.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
