// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject): what the game's scripts call, behaving as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null)) return !Alive(b);
            if (ReferenceEquals(b, null)) return !Alive(a);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>A clone of the GameObject with its components' field values and its children, under parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be cloned here: passing a component makes source null and the
            // call throws. Unity instead clones the component's GameObject and returns the copied
            // component.
            var source = original as GameObject;
            var clone = Clone(source, parent);
            clone.name = source.name + "(Clone)";
            if (!Engine.building && clone.activeInHierarchy) Engine.Activate(clone, true);
            return clone as T;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            var clone = new GameObject(source.name);
            clone.SetActive(source.activeSelf);
            clone.transform.parent = parent;
            clone.transform.localPosition = source.transform.localPosition;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies fields shallowly, so references into the source hierarchy
                // still point at the source objects. Unity remaps such references to the matching
                // clones.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is Behaviour b) b.awake = b.started = false;
                clone.components.Add(copy);
            }
            foreach (var child in source.transform.children.ToList()) Clone(child.gameObject, clone.transform);
            return clone;
        }

        /// <summary>Removes the object at once; OnDisable and OnDestroy run on components that woke.</summary>
        public static void Destroy(Object obj)
        {
            // Destruction happens at once here. Unity's Destroy waits until after the current
            // Update loop.
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
                foreach (var c in go.components.ToList()) Destroy(c);
                go.transform.parent = null;
                Engine.objects.Remove(go);
            }
            else if (obj is Behaviour b && b.awake)
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Engine.Call(b, "OnDisable");
                Engine.Call(b, "OnDestroy");
            }
            if (obj is Component component && !(obj is Transform)) component.gameObject.components.Remove(component);
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        /// <summary>The first component of that type on an active object; destroyed and DontSave objects are skipped.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.objects.ToList())
                if (go.activeInHierarchy && (go.hideFlags & HideFlags.DontSave) == 0 && go.GetComponent(type) is Component c)
                    return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && !Engine.building) Engine.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy && c is Behaviour b) Engine.Wake(b);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>Itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent(typeof(T));
            if (own != null) return (T)(object)own;
            foreach (var child in transform.children)
                if (child.gameObject.activeInHierarchy && child.gameObject.GetComponentInChildren<T>() is T found) return found;
            return default(T);
        }

        /// <summary>Calls that method, private or inherited, ref parameters included, on each of its components.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToList()) Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 position
        {
            // World position adds the parents' offsets only. Unity also applies the parents'
            // rotation and scale.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }
        public Transform parent
        {
            get => _parent;
            // Reparenting keeps localPosition, so the world position moves. Setting Unity's parent
            // property keeps the world position instead.
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }
    }

    public class Behaviour : Component
    {
        internal bool awake, started;
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awake && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield; the engine resumes it each frame until it ends or its object goes.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });
        /// <summary>Calls the method by name after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }
}
