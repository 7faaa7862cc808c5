// Stand-in for the Unity engine (the game's engine, not available here): GameObject, Component, Behaviour, Transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keep;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            activeSelf = true;
            UnityPlayer.objects.Add(this);
            transform = (Transform)Attach(typeof(Transform));
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; internal set; }
        public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public bool CompareTag(string tag) { return this.tag == tag; }
        /// <summary>
        /// Only a whole name matches here, while Unity's GameObject.Find also takes a path such as
        /// "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) { return UnityPlayer.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        /// <summary>
        /// No OnEnable or OnDisable message is sent when the state changes here, unlike Unity,
        /// which sends them to the scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            UnityPlayer.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = Attach(type);
            if (c is MonoBehaviour && !UnityPlayer.building) UnityPlayer.AwakeAll(new[] { (MonoBehaviour)c });
            return c;
        }

        // Adds a component without Awake; its List<T> fields start empty, as the serializer makes them.
        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            UnityPlayer.comps.Add(c);
            foreach (var f in Serialized(type))
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            if (!includeInactive && !activeSelf) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        /// <summary>
        /// Unlike Unity, no OnDisable or OnDestroy message reaches the scripts of the object or its
        /// children.
        /// </summary>
        internal void Kill()
        {
            foreach (var child in transform.children.ToList()) child.gameObject.Kill();
            foreach (var c in components) c.Kill();
            destroyed = true;
            UnityPlayer.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Animation animation { get { return gameObject.animation; } }
        internal bool Alive { get { return !destroyed && gameObject.activeInHierarchy; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

        internal void Kill()
        {
            destroyed = true;
            UnityPlayer.comps.Remove(this);
            if (this is MonoBehaviour) UnityPlayer.StopRoutines((MonoBehaviour)this, null);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it sends no OnEnable or OnDisable, while Unity's enabled
        /// property sends them.
        /// </summary>
        public bool enabled = true;
    }

    // World position = parent's position + localPosition; scale and rotation do not carry to children.
    public sealed class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                var p = position;
                bool was = gameObject.activeInHierarchy;
                Link(value);
                position = p;
                UnityPlayer.ActiveChanged(gameObject, was);
            }
        }

        internal Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return Find(name); }

        /// <summary>
        /// Only direct children are searched by whole name here, while Unity's Transform.Find also
        /// follows a path with slashes into grandchildren.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }

        internal void Link(Transform p)
        {
            if ((object)_parent != null) _parent.children.Remove(this);
            _parent = p;
            if ((object)p != null) p.children.Add(this);
        }
    }
}
