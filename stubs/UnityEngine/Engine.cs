// Stand-in for the Unity engine, not Unity itself: the host's side of it, the scenes it registers and
// the frame loop of a fixed 1/60 s that calls the scripts' methods by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        const float Tolerance = 1e-4f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroyAt = new List<(Object, float)>();
        internal static string sceneToLoad;

        /// <summary>
        /// What builds each scene, by the name that SceneManager.LoadScene takes.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>
        /// The value each input axis is held at.
        /// </summary>
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static int Frame { get; private set; }

        public static string SceneName { get; private set; }

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// Takes the object out of the scene, as a prefab that only Instantiate brings in.
        /// </summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            gameObject.inScene = false;
            return gameObject;
        }

        /// <summary>
        /// Starts the program anew: time at zero, no axis held, then the scene of that name.
        /// </summary>
        public static void Start(string scene)
        {
            Frame = 0;
            Axes.Clear();
            Load(scene);
        }

        public static void Load(string scene)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                gameObject.Kill();
            }
            destroyAt.Clear();
            GUI.Drawn.Clear();
            sceneToLoad = null;
            SceneName = scene;
            Scenes[scene]();
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
            {
                Step();
            }
        }

        public static void Step()
        {
            Frame++;
            MonoBehaviour[] behaviours = Running<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.running && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Send(behaviours, "FixedUpdate");
            foreach (Rigidbody2D body in Running<Rigidbody2D>())
            {
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * FrameTime;
            }
            Send(behaviours, "Update");
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.running && b.started))
            {
                foreach (Routine routine in behaviour.routines.ToArray())
                {
                    if (Frame > routine.frame && Time.time + Tolerance >= routine.time)
                    {
                        Resume(behaviour, routine);
                    }
                }
            }
            GUI.Drawn.Clear();
            GUI.color = Color.white;
            Send(behaviours, "OnGUI");
            foreach ((Object obj, float time) due in destroyAt.Where(d => Time.time + Tolerance >= d.time).ToArray())
            {
                destroyAt.Remove(due);
                due.obj.Kill();
            }
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
            }
        }

        static T[] Running<T>()
        {
            return objects.Where(o => o.running).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        static void Send(MonoBehaviour[] behaviours, string method)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.running && b.started))
            {
                Call(behaviour, method);
            }
        }

        internal static void Call(Component component, string method, params object[] args)
        {
            MethodInfo found = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Resume(MonoBehaviour behaviour, Routine routine)
        {
            if (!routine.routine.MoveNext())
            {
                behaviour.routines.Remove(routine);
                return;
            }
            routine.frame = Frame;
            routine.time = Time.time + (routine.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    internal class Routine
    {
        public IEnumerator routine;
        public int frame;
        public float time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time => Engine.Frame / 60f;

        public static float deltaTime => Engine.FrameTime;
    }
}
