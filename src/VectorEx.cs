/*
 * Helpers that return changed copies of vectors and colours, and per-axis min, max and division of
 * two vectors.
 */
using UnityEngine;

public static class VectorEx
{
    /// <summary>
    /// Marks a position that is not set.
    /// </summary>
    public static readonly Vector3 Incorrect = new Vector3(-10000f, -10000f, -10000f);

    /// <summary>
    /// Vectors and colours are structs, so these return new values and leave the one passed in
    /// unchanged.
    /// </summary>
    public static Vector2 WithX(this Vector2 v, float x)
    {
        return new Vector2(x, v.y);
    }

    public static Vector2 WithY(this Vector2 v, float y)
    {
        return new Vector2(v.x, y);
    }

    public static Vector3 WithX(this Vector3 v, float x)
    {
        return new Vector3(x, v.y, v.z);
    }

    public static Vector3 WithY(this Vector3 v, float y)
    {
        return new Vector3(v.x, y, v.z);
    }

    public static Vector3 WithZ(this Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }

    public static Color WithAlpha(this Color c, float a)
    {
        return new Color(c.r, c.g, c.b, a);
    }

    /// <summary>
    /// Each axis is taken on its own: Min((1,5,0),(3,2,0)) is (1,2,0).
    /// </summary>
    public static Vector3 Min(Vector3 a, Vector3 b)
    {
        return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
    }

    public static Vector3 Max(Vector3 a, Vector3 b)
    {
        return new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
    }

    public static Vector3 Div(Vector3 a, Vector3 b)
    {
        // Division follows float rules, so a zero axis in b gives infinity, or NaN for 0/0,
        // without throwing.
        return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }
}
