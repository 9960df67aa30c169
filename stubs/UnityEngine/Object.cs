// A plain stand-in for the Unity engine, not Unity itself: the scene's objects and components, with
// only the members that the game's scripts call, doing for them what the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only a null reference gives false here; in Unity a destroyed object also gives false.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

        // Components of objects active in the hierarchy, in an array of the asked type.
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = GameObject.Active().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public class GameObject : Object
    {
        // The objects of the scene that is loaded, in the order they were made.
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is accepted as a tag here, while Unity rejects a tag that is not defined in
        /// its tag list.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        internal static IEnumerable<GameObject> Active() => scene.Where(go => go.activeInHierarchy).ToList();

        /// <summary>
        /// Only the flag changes; Unity would also call OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// No Awake or OnEnable runs here, unlike in Unity, which calls them when a component is
        /// added to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Calls each method of that name, private ones included, that takes no parameter or one.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            int receivers = 0;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                foreach (MethodInfo method in behaviour.GetType().GetMethods(MonoBehaviour.AnyMethod))
                {
                    int count = method.GetParameters().Length;
                    if (method.Name == methodName && count <= 1)
                    {
                        receivers++;
                        method.Invoke(behaviour, count == 0 ? null : new[] { value });
                    }
                }
            }
            if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public static GameObject Find(string name) => Active().FirstOrDefault(go => go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        /// <summary>
        /// The position is kept apart from the parent's, unlike in Unity, where moving a parent
        /// also moves its children.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(call => call.behaviour == this && call.method == methodName);

        public bool IsInvoking(string methodName) => Engine.invokes.Any(call => call.behaviour == this && call.method == methodName);

        internal void Call(string methodName) => GetType().GetMethod(methodName, AnyMethod, Type.EmptyTypes)?.Invoke(this, null);
    }

    // The engine's loop, the stand-in's one member of its own: the example and the tests play frames with it.
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour behaviour;
            public string method;
            public float due, rate;
        }

        internal static List<Invocation> invokes = new List<Invocation>();

        // Plays a frame of the given seconds: Start once for each MonoBehaviour of an active object,
        // then Update, then the Invokes whose scaled time has come.
        public static void PlayFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = GameObject.Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (Playing(behaviour))
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started))
            {
                if (Playing(behaviour))
                {
                    behaviour.Call("Update");
                }
            }
            foreach (Invocation call in invokes.Where(c => c.due <= Time.time).ToList())
            {
                if (!invokes.Contains(call))
                {
                    continue;
                }
                if (call.rate > 0)
                {
                    call.due += call.rate;
                }
                else
                {
                    invokes.Remove(call);
                }
                call.behaviour.Call(call.method);
            }
        }

        // Still in the loaded scene and active: a call before it may have loaded another scene or
        // hidden the object.
        static bool Playing(MonoBehaviour behaviour) => GameObject.scene.Contains(behaviour.gameObject) && behaviour.gameObject.activeInHierarchy;
    }
}
