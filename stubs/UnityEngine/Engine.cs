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

        public static readonly List<GameObject> Objects = new();
        internal static readonly List<(Object obj, float time)> destroyAt = new();
        internal static string sceneToLoad;

        // What builds each scene, by its name; the value each input axis is held at.
        public static readonly Dictionary<string, Action> Scenes = new();
        public static readonly Dictionary<string, float> Axes = new();

        public static int Frame { get; private set; }

        public static string SceneName { get; private set; }

        // Takes the object out of the scene: a prefab that only Instantiate brings in.
        public static GameObject Prefab(GameObject gameObject)
        {
            Objects.Remove(gameObject);
            gameObject.inScene = false;
            return gameObject;
        }

        // Starts the program anew: time at zero, no axis held.
        public static void Start(string scene)
        {
            Frame = 0;
            Axes.Clear();
            Load(scene);
        }

        static void Load(string scene)
        {
            foreach (GameObject gameObject in Objects.ToArray())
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

        // One frame; what the host hands in (a touch, a click) comes after the physics step.
        public static void Step(Action events = null)
        {
            Frame++;
            MonoBehaviour[] behaviours = Running<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.running && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // FixedUpdate runs exactly once a frame here, before the Rigidbody2D move. Unity runs
            // it on its own fixed timestep, so zero or several times in a rendered frame.
            Send(behaviours, "FixedUpdate");
            foreach (Rigidbody2D body in Running<Rigidbody2D>())
            {
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * FrameTime;
            }
            events?.Invoke();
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

        static T[] Running<T>() => Objects.Where(o => o.running).SelectMany(o => o.components.OfType<T>()).ToArray();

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
        /// <summary>
        /// Derived only from the frame count, so frame 90 gives 1.5 s and time stands still between
        /// Steps. Unity's Time.time follows actual elapsed play time.
        /// </summary>
        public static float time => Engine.Frame / 60f;

        /// <summary>
        /// Always 1/60 s here; Unity's deltaTime is the measured length of the last frame and
        /// varies.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
    }
}
