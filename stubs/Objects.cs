// Stand-in for the game engine's object model (UnityEngine): objects, components, transforms and
// behaviours, only as far as the scripts in src/ and the example host use them. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Accepts only a GameObject here, so a component throws on the cast; Unity keeps that
        /// component's whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Unity calls Awake as a behaviour is added, which this stub does not.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method, public or private, on every behaviour of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Inactive objects still get the message here, and a missing method is skipped
            // silently; Unity skips inactive objects and by default logs an error.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }

        /// <summary>
        /// An undefined tag gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion rotation = new Quaternion(0f, 0f, 0f, 1f);

        public Vector3 position
        {
            // Ignores the parent's rotation and scale, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);

        /// <summary>
        /// Keeps the child in its old parent's list and throws on null; Unity moves it and accepts
        /// null.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public bool enabled = true;
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);

        internal void Call(string methodName, object value = null)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method != null)
            {
                var args = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }
}
