// Stand-in for UnityEngine.Input: touches and keys fed by the Device, the first finger doubling as the mouse.
using System.Collections.Generic;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public TouchPhase phase { get; set; }
}

/// <summary>
/// Only Escape is defined here; Unity's KeyCode lists many more keys.
/// </summary>
public enum KeyCode { Escape = 27 }

public static class Input
{
    class Finger { public int id; public Vector2 pos, last; public bool began, ended, gone; }
    static readonly List<Finger> fingers = new List<Finger>();
    static Touch[] now = new Touch[0];
    static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
    static bool mouseDown;

    public static int touchCount => now.Length;
    public static Touch GetTouch(int index) => now[index];
    public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    internal static void Down(int id, Vector2 p)
    {
        fingers.RemoveAll(f => f.id == id);
        fingers.Add(new Finger { id = id, pos = p, last = p, began = true });
    }
    internal static void Move(int id, Vector2 p) { var f = fingers.Find(x => x.id == id); if (f != null) f.pos = p; }
    internal static void Up(int id) { var f = fingers.Find(x => x.id == id); if (f != null) f.ended = true; }
    internal static void Key(KeyCode key) { pressed.Add(key); }

    // What the Device did since the last frame becomes this frame's touches and keys.
    internal static void BeginFrame()
    {
        fingers.RemoveAll(f => f.gone);
        var list = new List<Touch>();
        mouseDown = false;
        foreach (var f in fingers)
        {
            var phase = f.began ? TouchPhase.Began : f.ended ? TouchPhase.Ended : f.pos != f.last ? TouchPhase.Moved : TouchPhase.Stationary;
            list.Add(new Touch
            {
                fingerId = f.id, position = f.pos, phase = phase
            });
            if (f == fingers[0]) mouseDown = phase == TouchPhase.Began;
            f.gone = phase == TouchPhase.Ended;
            f.began = false;
            f.last = f.pos;
        }
        now = list.ToArray();
        down = pressed;
        pressed = new HashSet<KeyCode>();
    }

    internal static void Reset()
    {
        fingers.Clear();
        now = new Touch[0];
        pressed.Clear();
        down.Clear();
        mouseDown = false;
    }
}
