// Stand-in for the Unity engine (the game's engine, not available here): Object, cloning, finding, destroying.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static int _ids;
    static readonly Dictionary<Type, FieldInfo[]> _fields = new();
    readonly int _id = ++_ids;
    string _name;
    internal bool destroyed;
    internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public virtual string name { get => _name; set => _name = value; }
    public int GetInstanceID() => _id;

    // Unity's == : a destroyed object equals null.
    public static bool operator ==(Object a, Object b)
    {
        bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position);

    static Object Clone(Object original, Vector3 position)
    {
        var src = Go(original);
        var map = new Dictionary<Object, Object>();
        var root = CloneTree(src, map);
        root.name = src.name + "(Clone)";
        root.transform.localPosition = position;
        foreach (var (from, to) in map)
            if (from is Component && !(from is Transform))
            {
                foreach (var f in Serialized(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
                if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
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
        if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
        return v;
    }

    // Serialized fields: all of the engine's own components; public or [SerializeField] ones of scripts.
    internal static FieldInfo[] Serialized(Type type)
    {
        if (_fields.TryGetValue(type, out var r)) return r;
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

    static GameObject Go(Object o) => o as GameObject ?? ((Component)o).gameObject;
    public static void DontDestroyOnLoad(Object target) => Go(target).transform.root.gameObject.keep = true;

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() where T : Object =>
        UnityPlayer.objects.Concat<Object>(UnityPlayer.comps).OfType<T>()
            .Where(o => Go(o).activeInHierarchy).ToArray();
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent(Type requiredComponent) : Attribute
{
    public Type m_Type0 = requiredComponent;
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute { }
