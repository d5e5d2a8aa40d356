// Stand-in for Unity's Camera (orthographic, mapping screen, viewport and world), Sprite, SpriteRenderer,
// ParticleSystem, Canvas and CanvasGroup.
using System.Collections.Generic;

namespace UnityEngine;

public class Camera : Behaviour
{
    public float orthographicSize { get; set; } = 5;
    public int pixelWidth => Screen.width;
    public int pixelHeight => Screen.height;
    public float aspect => (float)pixelWidth / pixelHeight;

    // The first enabled camera tagged MainCamera, else null.
    public static Camera main
    {
        get
        {
            foreach (var c in Engine.comps)
                if (c is Camera cam && cam.isActiveAndEnabled && cam.gameObject.InScene && cam.gameObject.tag == "MainCamera")
                    return cam;
            return null;
        }
    }

    public Vector3 WorldToViewportPoint(Vector3 p)
    {
        var c = transform.position;
        return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
    }
    public Vector3 ViewportToWorldPoint(Vector3 v)
    {
        var c = transform.position;
        return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
    }
    public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
}

// Sprites are blank placeholders known by name (Resources.Load<Sprite>(name) gives one); a sprite
// renderer's sprite is one world unit square.
public class Sprite : Object
{
    static readonly Dictionary<string, Sprite> named = new Dictionary<string, Sprite>();
    internal static Sprite Named(string name)
    {
        if (!named.TryGetValue(name, out var s)) named[name] = s = new Sprite { name = name };
        return s;
    }
}

public class Renderer : Component
{
    public bool enabled { get; set; } = true;
    public int sortingOrder { get; set; }
    public int sortingLayerID { get; set; }
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite { get; set; }
    public Color color { get; set; } = Color.white;
    public Bounds bounds => new Bounds(transform.position, sprite ? new Vector3(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y)) : Vector3.zero);
}

// Holds its particle count and shape; no particles are drawn.
public class ParticleSystem : Component
{
    // As in Unity, a handle that writes through to its system.
    public struct ShapeModule
    {
        internal ParticleSystem system;
        public Vector3 box { get => system.m_Box; set => system.m_Box = value; }
    }
    Vector3 m_Box;
    public ShapeModule shape => new ShapeModule { system = this };
    public int maxParticles { get; set; } = 1000;
    public void Play() { }
}

[RequireComponent(typeof(RectTransform))]
public class Canvas : Behaviour { }

public class CanvasGroup : Behaviour
{
    float m_Alpha = 1;
    public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    public bool interactable { get; set; } = true;
}
