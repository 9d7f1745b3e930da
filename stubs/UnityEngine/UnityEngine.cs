// A stand-in for the Unity engine, written from what the scripts in src/ call; it is not Unity.
// Engine does the host's part: it starts scripts, keeps the clock and the coroutines, and keeps
// the list of what is shown, standing in for the renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>What Instantiate made and Destroy has not taken off.</summary>
        public static readonly List<GameObject> shown = new List<GameObject>();
        static readonly List<(float due, IEnumerator routine)> waiting = new List<(float, IEnumerator)>();
        static float time;

        /// <summary>Calls each script's Start once, as Unity does before the first frame.</summary>
        public static void Start(params MonoBehaviour[] scripts)
        {
            foreach (var script in scripts)
                script.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }

        /// <summary>Moves the clock on by seconds, resuming each coroutine whose wait ends by then.</summary>
        public static void Advance(float seconds)
        {
            float end = time + seconds;
            while (waiting.Count > 0)
            {
                var next = waiting.OrderBy(w => w.due).First();
                if (next.due > end)
                    break;
                waiting.Remove(next);
                time = next.due;
                Step(next.routine);
            }
            time = end;
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((time + ((WaitForSeconds)routine.Current).seconds, routine));
        }
    }

    public class Object
    {
        /// <summary>A new object carrying copies of the original's components, shown at position.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            foreach (var component in original.components)
                copy.components.Add(component.CopyTo(copy));
            copy.transform.position = position;
            Engine.shown.Add(copy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Instantiate(original, parent.position, Quaternion.identity);
        }

        public static void Destroy(Object obj)
        {
            Engine.shown.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject copy)
        {
            var component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine up to its first yield; Engine.Advance resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(routine);
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        /// <summary>min included, max not.</summary>
        public static int Range(int min, int max)
        {
            return System.Random.Shared.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            /// <summary>What a click does.</summary>
            public void Invoke()
            {
                foreach (var call in listeners)
                    call();
            }
        }
    }
}
