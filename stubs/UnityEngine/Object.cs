// Stand-in for the Unity engine (the game's engine, not available here): Object, cloning, finding, destroying.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int _ids;
        static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
        readonly int _id = ++_ids;
        string _name;
        internal bool destroyed;
        internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public virtual string name { get { return _name; } set { _name = value; } }
        public int GetInstanceID() { return _id; }

        // Unity's == : a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// The rotation is ignored here, while Unity sets it on the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position); }

        static Object Clone(Object original, Vector3 position)
        {
            var src = Go(original);
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = position;
            foreach (var pair in map)
            {
                Object from = pair.Key, to = pair.Value;
                if (from is Component && !(from is Transform))
                {
                    foreach (var f in Serialized(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
                    if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
                }
            }
            UnityPlayer.ActiveChanged(root, false);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
            Transform t = go.transform, s = src.transform;
            map[src] = go;
            map[s] = t;
            t.localPosition = s.localPosition;
            t.localScale = s.localScale;
            t.localEulerAngles = s.localEulerAngles;
            foreach (var c in src.components)
                if (!(c is Transform)) map[c] = go.Attach(c.GetType());
            foreach (var child in s.children) CloneTree(child.gameObject, map).transform.Link(t);
            return go;
        }

        // As the serializer copies: references into the cloned tree remapped.
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object m;
            if (v is Object && map.TryGetValue((Object)v, out m)) return m;
            return v;
        }

        // Serialized fields: all of the engine's own components; public or [SerializeField] ones of scripts.
        internal static FieldInfo[] Serialized(Type type)
        {
            FieldInfo[] r;
            if (_fields.TryGetValue(type, out r)) return r;
            var l = new List<FieldInfo>();
            for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                    if (t.Namespace == "UnityEngine" || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                        l.Add(f);
            return _fields[type] = l.ToArray();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            Go(obj).transform.Link(null);
            Go(obj).Kill();
        }

        static GameObject Go(Object o) { return o as GameObject ?? ((Component)o).gameObject; }
        public static void DontDestroyOnLoad(Object target) { Go(target).transform.root.gameObject.keep = true; }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return UnityPlayer.objects.Concat<Object>(UnityPlayer.comps).OfType<T>()
                .Where(o => Go(o).activeInHierarchy).ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// Only one type can be named here, while Unity's RequireComponent also takes two or three
        /// types.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
