// Stand-in for UnityEngine.GameObject: active self and in hierarchy, layer, tag, components.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new List<Component>();
    internal Transform m_tr;
    internal bool keep, asset;
    bool m_active = true;

    public GameObject(string name)
    {
        this.name = name;
        Attach(new Transform());
        Engine.roots.Add(m_tr);
    }
    // A clone's shell: the caller attaches its components and links its transform.
    internal GameObject(GameObject like, bool _)
    {
        name = like.name; layer = like.layer; tag = like.tag; m_active = like.m_active;
    }

    public Transform transform => m_tr;
    /// <summary>
    /// Any value is stored here, while Unity accepts only layers 0 to 31.
    /// </summary>
    public int layer { get; set; }
    /// <summary>
    /// Any string is stored here, while Unity throws when setting a tag not defined in the project.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public bool activeSelf => m_active;
    public bool activeInHierarchy => !destroyed && m_active && (m_tr.m_parent == null ? !asset : m_tr.m_parent.m_go.activeInHierarchy);
    internal bool InScene => !destroyed && !m_tr.root.m_go.asset;

    public void SetActive(bool value)
    {
        if (m_active == value) return;
        m_active = value;
        Engine.Refresh(this);
    }

    internal void Attach(Component c)
    {
        c.m_go = this;
        comps.Add(c);
        Engine.comps.Add(c);
        if (c is Transform t) m_tr = t;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
        if (typeof(Transform).IsAssignableFrom(type))
            return type == typeof(RectTransform) && !(m_tr is RectTransform) ? ToRect() : m_tr;
        var c = (Component)Activator.CreateInstance(type, true);
        Attach(c);
        if (c is MonoBehaviour mb) Engine.UpdateState(mb);
        return c;
    }

    // Unity swaps a plain Transform for a RectTransform in place.
    RectTransform ToRect()
    {
        var old = m_tr;
        var r = new RectTransform { m_go = this, m_rot = old.m_rot, m_scale = old.m_scale, m_parent = old.m_parent, children = old.children };
        var sib = old.Siblings;
        sib[sib.IndexOf(old)] = r;
        foreach (var ch in r.children) ch.m_parent = r;
        comps[comps.IndexOf(old)] = r;
        Engine.comps[Engine.comps.IndexOf(old)] = r;
        old.destroyed = true;
        m_tr = r;
        r.localPosition = old.m_pos;
        return r;
    }

    public T GetComponent<T>()
    {
        foreach (var c in comps) if (c is T t) return t;
        return default;
    }
    public Component GetComponent(Type type)
    {
        foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
        return null;
    }
    public T[] GetComponents<T>()
    {
        var l = new List<T>();
        foreach (var c in comps) if (c is T t) l.Add(t);
        return l.ToArray();
    }
    public T GetComponentInChildren<T>()
    {
        if (!activeInHierarchy) return default;
        foreach (var c in comps) if (c is T t) return t;
        foreach (var ch in m_tr.children)
        {
            var r = ch.m_go.GetComponentInChildren<T>();
            if (r != null) return r;
        }
        return default;
    }
    /// <summary>
    /// Every ancestor is searched here, active or not; Unity's overload without includeInactive
    /// returns only components on active objects.
    /// </summary>
    public T GetComponentInParent<T>()
    {
        for (var t = m_tr; t != null; t = t.m_parent)
        {
            var c = t.m_go.GetComponent<T>();
            if (c != null) return c;
        }
        return default;
    }

    internal List<GameObject> Tree()
    {
        var l = new List<GameObject>();
        AddTree(l);
        return l;
    }
    void AddTree(List<GameObject> l)
    {
        l.Add(this);
        foreach (var ch in m_tr.children) ch.m_go.AddTree(l);
    }

    internal override void Kill()
    {
        var tree = Tree();
        foreach (var go in tree)
            foreach (var c in go.comps.ToArray())
                if (c is MonoBehaviour mb && mb.on) { mb.on = false; Engine.Send(mb, "OnDisable"); }
        foreach (var go in tree)
            foreach (var c in go.comps.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Engine.Send(mb, "OnDestroy");
        foreach (var go in tree)
        {
            go.destroyed = true;
            foreach (var c in go.comps) { c.destroyed = true; (c as MonoBehaviour)?.StopAllCoroutines(); }
        }
        m_tr.Siblings.Remove(m_tr);
    }
}
