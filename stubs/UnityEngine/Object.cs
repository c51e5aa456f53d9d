// Stand-in for the Unity engine, not Unity itself: the object model that the game's scripts use.
// A parent only hides its children; positions are not relative to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// Without an == override, a destroyed object still compares unequal to null, unlike in
        /// Unity.
        /// </summary>
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Takes only a GameObject and copies no children; Unity's Instantiate accepts
            // components too and clones the whole hierarchy.
            GameObject source = (GameObject)(Object)original;
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Skip(1))
            {
                clone.Add(component.Copy());
            }
            return (T)(Object)clone;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.destroyAt.Add((obj, Time.time + t));

        internal virtual void Kill() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool inScene = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.Objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool running => inScene && !destroyed && activeInHierarchy;

        /// <summary>
        /// Only the flag changes; Unity also sends OnEnable or OnDisable and runs Awake on first
        /// activation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (running)
            {
                Engine.Call(component, "Awake");
            }
            return component;
        }

        /// <summary>
        /// Tries every component and silently skips one without the method. Unity reaches only
        /// scripts and by default logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                Engine.Call(component, methodName, value);
            }
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal override void Kill()
        {
            Engine.Objects.Remove(this);
            base.Kill();
            components.ForEach(c => c.Kill());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        internal bool running => enabled && gameObject.running;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Routine> routines = new();

        // Runs to the first yield; the frame loop resumes it from then on.
        public void StartCoroutine(IEnumerator routine)
        {
            Routine started = new Routine { routine = routine };
            routines.Add(started);
            Engine.Resume(this, started);
        }

        public static void print(object message) => Console.WriteLine(message);

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            copy.routines = new();
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent { get; set; }

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public Vector3 up => rotation * new Vector3(0, 1, 0);
    }
}
