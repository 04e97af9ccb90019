// A stand-in for the Unity engine: only the members the MooseRunner helpers call, and Frame.Run().
// As in Unity, a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum FindObjectsSortMode
    {
        None
    }

    public class Object
    {
        private static readonly List<Object> live = new List<Object>();

        public string name { get; set; }

        protected Object()
        {
            live.Add(this);
        }

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) => live.OfType<T>().ToArray();

        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name);
            original.components.ForEach(component => copy.AddComponent(component.GetType()));
            return copy;
        }

        /// <summary>
        /// Removes the object at once in this stub, whereas Unity delays destruction until after
        /// the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            live.Remove(obj);
            (obj as GameObject)?.components.ForEach(Destroy);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static bool operator ==(Object x, Object y) => ReferenceEquals(x, y) || !live.Contains(x) && !live.Contains(y);

        public static bool operator !=(Object x, Object y) => !(x == y);
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : MonoBehaviour => (T)AddComponent(typeof(T));

        internal MonoBehaviour AddComponent(Type type)
        {
            var component = (MonoBehaviour)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            component.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Object
    {
        private readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public GameObject gameObject { get; internal set; }

        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Only queues the routine in this stub; Unity runs it up to its first yield during this
        /// call.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => coroutines.Add(routine);

        internal void Call(string method)
        {
            if (this != null)
            {
                // Finds non-public methods only; Unity also calls public Awake or Update.
                GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
            }
        }

        internal void StepCoroutines() => coroutines.RemoveAll(routine => !routine.MoveNext());
    }

    public static class Frame
    {
        /// <summary>
        /// Runs FixedUpdate, Update and one coroutine step on every live MonoBehaviour.
        /// </summary>
        public static void Run()
        {
            foreach (var phase in new[] { "FixedUpdate", "Update", "StepCoroutines" })
            {
                foreach (var behaviour in Object.FindObjectsByType<MonoBehaviour>(FindObjectsSortMode.None))
                {
                    behaviour.Call(phase);
                }
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>
        /// Gives default for any path in this stub; Unity loads the asset at that path from a
        /// Resources folder.
        /// </summary>
        public static T Load<T>(string path) => default;
    }
}
