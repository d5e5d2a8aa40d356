// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, siblings, local and world
// position, rotation and scale; RectTransform anchors, sizes and rect as plain values.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Vector3 m_pos;
    internal Quaternion m_rot = Quaternion.identity;
    internal Vector3 m_scale = Vector3.one;
    [NonSerialized] internal Transform m_parent;
    [NonSerialized] internal List<Transform> children = new List<Transform>();

    internal Transform() { }

    public virtual Vector3 localPosition { get => m_pos; set => m_pos = value; }
    public Vector3 localScale { get => m_scale; set => m_scale = value; }
    public Vector3 position
    {
        get => m_parent == null ? localPosition : m_parent.TransformPoint(localPosition);
        set => localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => m_parent == null ? m_rot : m_parent.rotation * m_rot;
        set => m_rot = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
    }
    /// <summary>
    /// Set-only here; Unity's eulerAngles can also be read.
    /// </summary>
    public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
    public Vector3 lossyScale => m_parent == null ? m_scale : Vector3.Scale(m_parent.lossyScale, m_scale);

    public Vector3 TransformPoint(Vector3 p)
    {
        var l = localPosition + m_rot * Vector3.Scale(m_scale, p);
        return m_parent == null ? l : m_parent.TransformPoint(l);
    }
    public Vector3 InverseTransformPoint(Vector3 w)
    {
        var l = Quaternion.Inverse(m_rot) * ((m_parent == null ? w : m_parent.InverseTransformPoint(w)) - localPosition);
        return new Vector3(Div(l.x, m_scale.x), Div(l.y, m_scale.y), Div(l.z, m_scale.z));
    }
    static float Div(float a, float b) => b == 0 ? 0 : a / b;

    /// <summary>
    /// Read-only here; Unity's parent can also be set.
    /// </summary>
    public Transform parent => m_parent;
    public Transform root => m_parent == null ? this : m_parent.root;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public bool IsChildOf(Transform p) => this == p || (m_parent != null && m_parent.IsChildOf(p));

    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == m_parent || (p != null && p.IsChildOf(this))) return;
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        Link(p);
        if (worldPositionStays)
        {
            rotation = wr;
            var ps = p == null ? Vector3.one : p.lossyScale;
            m_scale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            position = wp;
        }
        Engine.Refresh(m_go);
    }

    internal List<Transform> Siblings => m_parent != null ? m_parent.children : m_go.asset ? Engine.assets : Engine.roots;
    internal void Link(Transform p)
    {
        Siblings.Remove(this);
        m_parent = p;
        Siblings.Add(this);
    }

    public int GetSiblingIndex() => Siblings.IndexOf(this);
    public void SetSiblingIndex(int i)
    {
        var s = Siblings;
        s.Remove(this);
        s.Insert(Mathf.Clamp(i, 0, s.Count), this);
    }
    public void SetAsFirstSibling() { SetSiblingIndex(0); }
    public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

    public Transform Find(string n)
    {
        var t = this;
        foreach (var part in n.Split('/'))
        {
            t = t.children.Find(c => c.name == part);
            if (t == null) return null;
        }
        return t;
    }
}

public sealed class RectTransform : Transform
{
    internal RectTransform() { }

    public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 anchoredPosition { get; set; }
    public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    float m_z;

    public Vector3 anchoredPosition3D
    {
        get => new Vector3(anchoredPosition.x, anchoredPosition.y, m_z);
        set { anchoredPosition = value; m_z = value.z; }
    }

    // A screen-space canvas at the root covers the screen, so UI world positions are pixels.
    bool ScreenRoot => !(m_parent is RectTransform) && m_go.GetComponent<Canvas>() is Canvas;
    Rect ParentRect => m_parent is RectTransform p ? p.rect : ScreenRoot ? new Rect(0, 0, Screen.width, Screen.height) : default;
    Vector2 AnchorRef { get { var pr = ParentRect; return pr.min + Vector2.Scale(pr.size, anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot)); } }

    public Rect rect
    {
        get
        {
            var s = ScreenRoot ? new Vector2(Screen.width, Screen.height) : Vector2.Scale(ParentRect.size, anchorMax - anchorMin) + sizeDelta;
            return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
        }
    }
    public override Vector3 localPosition
    {
        get { var r = AnchorRef + anchoredPosition; return new Vector3(r.x, r.y, m_z); }
        set { anchoredPosition = (Vector2)value - AnchorRef; m_z = value.z; }
    }
    public Vector2 offsetMin
    {
        get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
        set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
    }
    public Vector2 offsetMax
    {
        get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
        set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
    }
    // Bottom left, top left, top right, bottom right.
    public void GetWorldCorners(Vector3[] corners)
    {
        var r = rect;
        corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
        corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
        corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
        corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
    }
    internal Rect ScreenRect()
    {
        var c = new Vector3[4];
        GetWorldCorners(c);
        Vector2 min = Vector2.Min(c[0], c[2]), max = Vector2.Max(c[0], c[2]);
        return new Rect(min, max - min);
    }
}

[Flags]
public enum DrivenTransformProperties { AnchoredPositionX = 2, SizeDeltaX = 4096 }

// Only the editor uses what a tracker records.
public struct DrivenRectTransformTracker
{
    public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties) { }
    public void Clear() { }
}
