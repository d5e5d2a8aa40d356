// Stand-in for Unity's 2D physics: box colliders by their bounds, Rigidbody2D velocity, trigger
// enter/exit messages, raycasts filtered by layer mask.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct LayerMask
{
    int m_Mask;
    public static implicit operator int(LayerMask mask) => mask.m_Mask;
    public static implicit operator LayerMask(int value) => new LayerMask { m_Mask = value };
}

// Moves by velocity each frame; gravity is not simulated.
public class Rigidbody2D : Component
{
    public Vector2 velocity { get; set; }
}

public class Collider2D : Behaviour
{
    public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size { get; set; } = Vector2.one;
    public override Bounds bounds
    {
        // Rotation is ignored, so a turned box keeps its unturned extent, where Unity's bounds
        // enclose the rotated box.
        get { var s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0)); }
    }
}

public struct RaycastHit2D
{
    public Collider2D collider { get; set; }
    public float distance { get; set; }
}

public static class Physics2D
{
    public const int DefaultRaycastLayers = ~4, AllLayers = -1;
    internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    static List<Collider2D> Live(int mask)
    {
        var l = new List<Collider2D>();
        foreach (var c in Engine.comps)
            if (c is Collider2D col && col.isActiveAndEnabled && (mask & (1 << c.gameObject.layer)) != 0) l.Add(col);
        return l;
    }

    public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
    {
        var hits = new List<RaycastHit2D>();
        var dir = direction.normalized;
        foreach (var c in Live(layerMask))
        {
            // Slab test against the box; a ray starting inside hits at 0.
            var b = c.bounds;
            float tmin = 0, tmax = distance;
            bool hit = true;
            for (int a = 0; a < 2 && hit; a++)
            {
                float o = a == 0 ? origin.x : origin.y, d = a == 0 ? dir.x : dir.y;
                float lo = a == 0 ? b.min.x : b.min.y, hi = a == 0 ? b.max.x : b.max.y;
                if (Math.Abs(d) < 1e-9f) { hit = o >= lo && o <= hi; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                hit = tmin <= tmax;
            }
            if (hit) hits.Add(new RaycastHit2D { collider = c, distance = tmin });
        }
        hits.Sort((x, y) => x.distance.CompareTo(y.distance));
        int n = Math.Min(hits.Count, results.Length);
        for (int i = 0; i < n; i++) results[i] = hits[i];
        return n;
    }

    // Runs before Update: bodies move by velocity, then triggers start or stop touching.
    internal static void Step()
    {
        foreach (var c in Engine.comps.ToArray())
            if (c is Rigidbody2D rb && !rb.destroyed && rb.gameObject.activeInHierarchy)
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
        var cols = Live(AllLayers);
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < cols.Count; i++)
            for (int j = i + 1; j < cols.Count; j++)
            {
                Collider2D a = cols[i], b = cols[j];
                Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                // Any overlapping pair with a body counts, with no isTrigger check, where Unity
                // sends trigger messages only when one of the two colliders is a trigger.
                if ((ra == null && rb == null) || ra == rb) continue;
                Bounds ba = a.bounds, bb = b.bounds;
                if (ba.min.x <= bb.max.x && ba.max.x >= bb.min.x && ba.min.y <= bb.max.y && ba.max.y >= bb.min.y) now.Add((a, b));
            }
        var old = touching;
        touching = now;
        foreach (var p in now) if (!old.Contains(p)) Trigger(p, "OnTriggerEnter2D");
        foreach (var p in old) if (!now.Contains(p)) Trigger(p, "OnTriggerExit2D");
    }

    static void Trigger((Collider2D a, Collider2D b) p, string message)
    {
        Tell(p.a, p.b, message);
        Tell(p.b, p.a, message);
    }

    // Trigger messages reach disabled scripts too, as in Unity.
    static void Tell(Collider2D self, Collider2D other, string message)
    {
        if (self.destroyed || !self.gameObject.activeInHierarchy) return;
        foreach (var c in self.gameObject.comps.ToArray())
            if (c is MonoBehaviour mb && !mb.destroyed) Engine.Send(mb, message, other);
    }
}
