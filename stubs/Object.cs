// Stands in for Unity's engine: the open level's objects, their messages and the player loop.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Copies only the object's own components; Unity's Instantiate also copies child
            // objects.
            var copy = new GameObject(original.name) { layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.started = false;
                copy.Attach(clone);
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => PlayerLoop.pending.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
            transform = (Transform)Attach(new Transform());
        }

        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null) =>
            components.ToList().ForEach(c => c.Call(methodName, value));

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            c.Call("Awake");
            return c;
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string message, object value = null)
        {
            var m = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // Adds the parent's position only, ignoring its rotation and scale, unlike Unity.
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        public Vector3 lossyScale => parent
            ? new Vector3(parent.lossyScale.x * localScale.x, parent.lossyScale.y * localScale.y, parent.lossyScale.z * localScale.z)
            : localScale;

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public Transform Find(string n) =>
            PlayerLoop.objects.Select(g => g.transform).FirstOrDefault(t => t.parent == this && t.gameObject.name == n);
    }

    public static class PlayerLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> pending = new List<(Object, float)>();

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Run("Start", b => !b.started && (b.started = true));
            Run("FixedUpdate", b => true);
            Run("Update", b => true);
            var due = pending.Where(p => p.due <= Time.time).ToList();
            pending.RemoveAll(due.Contains);
            foreach (var p in due) Remove(p.obj);
        }

        static void Run(string message, System.Func<Component, bool> when)
        {
            foreach (var b in objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                if (b && when(b)) b.Call(message);
        }

        internal static void Remove(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                objects.Remove(g);
                foreach (var c in g.components.ToList()) Remove(c);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.Call("OnDestroy");
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }

        public static void LoadLevel(int index)
        {
            // Records the index and removes every object at once; Unity would load that scene's
            // objects.
            loadedLevel = index;
            PlayerLoop.pending.Clear();
            foreach (var g in PlayerLoop.objects.ToList()) PlayerLoop.Remove(g);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }
}
