// Stand-in for UnityEngine.Object, ScriptableObject, Component and Behaviour: Unity's fake null,
// Instantiate (clones a hierarchy and points references inside it at the clones), Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
#pragma warning disable CS0660, CS0661 // == without Equals, as Unity's own

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    string m_name = "";

    public virtual string name { get => m_name; set => m_name = value; }
    /// <summary>
    /// Gives the short type name, as "Player (GameObject)", where Unity's ToString gives the full
    /// one, as "Player (UnityEngine.GameObject)".
    /// </summary>
    public override string ToString() => name + " (" + GetType().Name + ")";

    static bool Dead(Object o) => (object)o == null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);

    internal virtual void Kill() { destroyed = true; }

    public static void Destroy(Object obj) { if (!Dead(obj)) Engine.later.Add(obj); }
    public static void DestroyImmediate(Object obj) { if (!Dead(obj)) obj.Kill(); }
    public static void DontDestroyOnLoad(Object target)
    {
        var go = target as GameObject ?? (target as Component)?.gameObject;
        // A child object marks its root without a message, where Unity logs a warning that
        // DontDestroyOnLoad only works for root objects.
        if (go) go.transform.root.gameObject.keep = true;
    }

    static IEnumerable<T> Found<T>(bool includeInactive)
    {
        foreach (var c in Engine.comps.ToArray())
            if (c is T t && !c.destroyed && c.gameObject.InScene && (includeInactive || c.gameObject.activeInHierarchy)) yield return t;
    }
    public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
    {
        foreach (var t in Found<T>(includeInactive)) return t;
        return null;
    }
    public static T[] FindObjectsOfType<T>() where T : Object => new List<T>(Found<T>(false)).ToArray();

    public static T Instantiate<T>(T original) where T : Object => Clone(original, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent);

    static T Clone<T>(T original, Transform parent) where T : Object
    {
        if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        var map = new Dictionary<Object, Object>();
        var src = original as GameObject ?? (original as Component)?.gameObject;
        if (src == null)
        {
            var o = (Object)Activator.CreateInstance(original.GetType(), true);
            Serial.CopyFields(original, o, map, 0);
            o.name = original.name + "(Clone)";
            return (T)o;
        }
        GameObject go;
        Engine.hold++;
        try
        {
            var comps = new List<Component>();
            go = CloneTree(src, null, map, comps);
            foreach (var c in comps) Serial.CopyFields(c, map[c], map, 0);
            go.name = src.name + "(Clone)";
            var t = go.transform;
            if (src.transform.parent != null && parent == null) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            if (parent != null) t.SetParent(parent, false);
        }
        finally { Engine.hold--; }
        Engine.Refresh(go);
        return (T)map[original];
    }

    static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> comps)
    {
        var go = new GameObject(src, false);
        map[src] = go;
        foreach (var c in src.comps)
        {
            if (c.destroyed) continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            go.Attach(n);
            map[c] = n;
            comps.Add(c);
        }
        go.transform.Link(parent);
        foreach (var ch in src.transform.children) CloneTree(ch.gameObject, go.transform, map, comps);
        return go;
    }
}

// Copies what Unity would serialize: public or [SerializeField] fields (every field of a stand-in
// type unless [NonSerialized]); arrays, lists and [Serializable] classes by value; references to
// objects inside the cloned hierarchy are pointed at their clones.
internal static class Serial
{
    static readonly object Skip = new object();
    static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

    internal static List<FieldInfo> Fields(Type type)
    {
        if (cache.TryGetValue(type, out var list)) return list;
        list = new List<FieldInfo>();
        for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.DeclaringType.Assembly == typeof(Serial).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                    list.Add(f);
        return cache[type] = list;
    }

    internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
    {
        foreach (var f in Fields(src.GetType()))
        {
            var v = Copy(f.GetValue(src), map, depth);
            if (v != Skip) f.SetValue(dst, v);
        }
    }

    static object Copy(object v, Dictionary<Object, Object> map, int depth)
    {
        // A null field stays null even when its type is a [Serializable] class, where Unity's
        // clone gets a new instance of that class.
        if (v == null || v is string || v.GetType().IsValueType) return v;
        if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
        // Delegates are copied, with each target inside the clone swapped for its clone, where
        // Unity, which does not serialize delegates, does not copy them.
        if (v is Delegate d)
        {
            Delegate r = null;
            foreach (var x in d.GetInvocationList())
                r = Delegate.Combine(r, x.Target is Object xo && map.TryGetValue(xo, out var xm) ? Delegate.CreateDelegate(x.GetType(), xm, x.Method) : x);
            return r;
        }
        var t = v.GetType();
        if (depth > 10) return Skip;
        if (v is Array a)
        {
            // Arrays of more than one dimension are copied shallowly, where Unity, which does not
            // serialize them, does not copy them.
            if (a.Rank > 1) return a.Clone();
            var n = Array.CreateInstance(t.GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) { var e = Copy(a.GetValue(i), map, depth + 1); n.SetValue(e == Skip ? null : e, i); }
            return n;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var l = (IList)Activator.CreateInstance(t);
            foreach (var x in (IList)v) { var e = Copy(x, map, depth + 1); l.Add(e == Skip ? null : e); }
            return l;
        }
        if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
        {
            var n = Activator.CreateInstance(t, true);
            CopyFields(v, n, map, depth + 1);
            return n;
        }
        return Skip;
    }
}

public class ScriptableObject : Object
{
}

public class Component : Object
{
    [NonSerialized] internal GameObject m_go;
    public GameObject gameObject => m_go;
    public Transform transform => m_go.transform;
    public override string name { get => m_go.name; set => m_go.name = value; }
    public T GetComponent<T>() => m_go.GetComponent<T>();
    public T[] GetComponents<T>() => m_go.GetComponents<T>();
    public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>();
    public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();

    internal override void Kill()
    {
        // Destroying a Transform is ignored without a message, where Unity refuses it and logs an
        // error.
        if (this is Transform) return;
        if (this is MonoBehaviour mb)
        {
            if (mb.on) { mb.on = false; Engine.Send(mb, "OnDisable"); }
            if (mb.awoken) Engine.Send(mb, "OnDestroy");
            mb.StopAllCoroutines();
        }
        destroyed = true;
        m_go.comps.Remove(this);
    }
}

public class Behaviour : Component
{
    bool m_Enabled = true;
    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            if (this is MonoBehaviour mb) Engine.UpdateState(mb);
        }
    }
    public bool isActiveAndEnabled => m_Enabled && !destroyed && m_go.activeInHierarchy;
}
