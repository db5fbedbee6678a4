// Stand-in for the Unity engine (not Unity's code): objects, components and the life cycle that
// Engine.cs drives, with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>Copies the template's objects, components and public fields; references into
        /// the template point at their copies. The clone wakes at once if it is active.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            copy.transform.parent = parent;
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { activeSelf = source.activeSelf };
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.rotation = from.rotation;
            map[source] = copy;
            map[from] = to;
            foreach (var c in source.components.Skip(1))
                map[c] = copy.Add(c.GetType());
            foreach (var child in from.children)
                CloneTree(child.gameObject, map).transform.SetParent(to);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && !engine) || f.Attributes.HasFlag(FieldAttributes.NotSerialized)) continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                    f.SetValue(to, value);
                }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.Root.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        internal bool live, keep;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            Add(typeof(Transform));
            if (root) Engine.AddRoot(this);
        }

        public Transform transform => (Transform)components[0];
        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        public bool activeInHierarchy => activeSelf && (transform.parent == null ? live : transform.parent.gameObject.activeInHierarchy);

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
                if (components.All(c => !r.type.IsInstanceOfType(c))) Add(r.type);
            var added = (T)Add(typeof(T));
            if (activeInHierarchy) Engine.Activate(this, true);
            return added;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }

        /// <summary>Calls the method on this object's scripts, as a button, an animation event or
        /// the native side's UnitySendMessage does. Inactive objects get no message.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = Engine.Method(b.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Engine.Call(b, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>Finds an active object by name, or by a path such as "Chicken001/Chicken".</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (var go in Engine.Walk(Engine.roots.ToList(), true))
            {
                GameObject at = go;
                int i = path.Length - 1;
                while (i >= 0 && at != null && at.name == path[i])
                {
                    at = at.transform.parent?.gameObject;
                    i--;
                }
                if (i < 0) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Depth first, on active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            foreach (var go in Engine.Walk(new List<GameObject> { gameObject }, true))
            {
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>What the screen shows of this component, or null.</summary>
        internal virtual string Describe() => null;
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform value)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentTransform == null) Engine.RemoveRoot(gameObject);
            else parentTransform.children.Remove(this);
            parentTransform = value;
            if (value == null) Engine.AddRoot(gameObject);
            else value.children.Add(this);
            if (was != gameObject.activeInHierarchy) Engine.Activate(gameObject, !was);
        }

        /// <summary>World position: the parents' positions plus the local one.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(rotation.euler.x + eulers.x, rotation.euler.y + eulers.y, rotation.euler.z + eulers.z);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledLive, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.routine == routine).ToList())
                Engine.Stop(c);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) Engine.Stop(routine);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeTime;
        internal int wakeFrame;
        internal bool stopped;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
