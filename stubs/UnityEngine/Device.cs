// Stand-in for the phone: plays the device input file (wait, click, slide, down, move, up, key,
// show, quit) and prints the screen as text, the renderer's stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine;

public static class Device
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Run(IEnumerable<string> lines)
    {
        foreach (var line in lines)
            if (!Do(line)) break;
    }

    // Runs one command; false when the program should end.
    public static bool Do(string line)
    {
        var p = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return true;
        string name = string.Join(" ", p.Skip(1));
        try
        {
            switch (p[0])
            {
                case "wait": Engine.Run(F(p[1])); break;
                case "click": Click(name); break;
                case "slide": Slide(name.Substring(0, name.LastIndexOf(' ')), F(p[p.Length - 1])); break;
                case "down": Input.Down(int.Parse(p[1]), new Vector2(F(p[2]), F(p[3]))); Engine.Frame(); break;
                case "move": Input.Move(int.Parse(p[1]), new Vector2(F(p[2]), F(p[3]))); Engine.Frame(); break;
                case "up": Input.Up(int.Parse(p[1])); Engine.Frame(); break;
                case "key": Input.Key(Enum.Parse<KeyCode>(p[1], true)); Engine.Frame(); break;
                case "show": Console.Write(Show()); break;
                case "quit": return false;
                default: Console.WriteLine("device: unknown command: " + line.Trim()); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("device: bad line: " + line.Trim());
        }
        return !Application.quitting;
    }

    static float F(string s) => float.Parse(s, Inv);
    static bool Live(Component c) => c is Behaviour b && b.isActiveAndEnabled;

    // The first active object of that name whose click handler takes clicks now gets the click.
    public static void Click(string name)
    {
        var named = Engine.Scene().Where(go => go.name == name).ToList();
        var target = named.FirstOrDefault(go => go.comps.Any(c => c is IPointerClickHandler && Live(c) && (!(c is Selectable s) || s.IsInteractable())));
        if (target == null) Console.WriteLine(named.Count > 0 ? "device: " + name + " does not take clicks now" : "device: no " + name + " on screen");
        else
        {
            var rt = target.transform as RectTransform;
            var e = new PointerEventData(EventSystem.current) { position = rt ? rt.ScreenRect().center : Vector2.zero };
            foreach (var c in target.comps.ToArray())
                if (c is IPointerClickHandler h && Live(c)) Guard(() => h.OnPointerClick(e));
        }
        Engine.Frame();
    }

    public static void Slide(string name, float value)
    {
        var slider = Engine.Scene().Where(go => go.name == name).Select(go => go.GetComponent<Slider>()).FirstOrDefault(s => s != null);
        if (slider == null) Console.WriteLine("device: no slider " + name + " on screen");
        else Guard(() => slider.value = value);
        Engine.Frame();
    }

    // Input is handled inside the frame, as the event system does, so what it turns on wakes at once.
    static void Guard(Action a)
    {
        bool was = Engine.inFrame;
        Engine.inFrame = true;
        try { a(); }
        catch (Exception e) { Debug.LogException(e); }
        finally { Engine.inFrame = was; }
    }

    // One line per active object that shows something, in hierarchy order: path, "text", [sprite]
    // (or [#RRGGBBAA] for a plain image), fill, button or button(off), slider and bar values, emit for
    // an emitting trail, a scale other than 1, w= for a rect a layout controller sizes, and @(x, y)
    // for objects outside a canvas. A canvas group at alpha 0 hides what is under it.
    public static string Show()
    {
        var sb = new StringBuilder();
        sb.Append("== ").Append(SceneManager.GetActiveScene().name).Append(" t=").Append(Time.time.ToString("0.00", Inv)).Append('\n');
        foreach (var r in Engine.roots.ToArray()) Show(r, "", 1, false, sb);
        return sb.ToString();
    }

    static void Show(Transform t, string path, float alpha, bool ui, StringBuilder sb)
    {
        var go = t.gameObject;
        if (!go.activeSelf) return;
        path += (path.Length > 0 ? "/" : "") + go.name;
        foreach (var c in go.comps)
        {
            if (c is Canvas cv) { if (!cv.enabled) return; ui = true; }
            if (c is CanvasGroup g && g.enabled) alpha *= g.alpha;
        }
        if (alpha <= 0) return;
        var parts = new List<string>();
        foreach (var c in go.comps) Describe(c, alpha, parts);
        if (parts.Count > 0)
        {
            if (t.localScale != Vector3.one) parts.Add(string.Format(Inv, "scale=({0:0.##}, {1:0.##})", t.localScale.x, t.localScale.y));
            if (go.comps.Any(c => c is ILayoutSelfController)) parts.Add("w=" + N(((RectTransform)t).rect.width));
            if (!ui) parts.Add(string.Format(Inv, "@({0:0.00}, {1:0.00})", t.position.x, t.position.y));
            sb.Append(path).Append(' ').Append(string.Join(" ", parts)).Append('\n');
        }
        foreach (var ch in t.children.ToArray()) Show(ch, path, alpha, ui, sb);
    }

    static void Describe(Component c, float alpha, List<string> parts)
    {
        switch (c)
        {
            case Image i when i.enabled && i.color.a * alpha > 0:
                var s = i.overrideSprite;
                var col = i.color;
                parts.Add(s ? "[" + s.name + "]" : string.Format("[#{0:X2}{1:X2}{2:X2}{3:X2}]", B(col.r), B(col.g), B(col.b), B(col.a)));
                if (i.type == Image.Type.Filled) parts.Add("fill=" + N(i.fillAmount));
                break;
            case Graphic g when g.enabled && g.color.a * alpha > 0 && Member(g, "text") is string text && text.Length > 0:
                parts.Add("\"" + text.Replace("\n", "\\n") + "\"");
                break;
            case SpriteRenderer r when r.enabled && r.sprite && r.color.a > 0:
                parts.Add("[" + r.sprite.name + "]");
                break;
            case Button b:
                parts.Add(b.IsActive() && b.IsInteractable() ? "button" : "button(off)");
                break;
            case TrailRenderer_Base tr when tr.Emit:
                parts.Add("emit");
                break;
            case Slider sl:
                parts.Add("slider=" + N(sl.value));
                break;
            case EnergyBar bar:
                parts.Add("bar=" + N(bar.valueCurrent) + "/" + N(bar.valueMax));
                break;
        }
    }

    // A public property or field, read by name.
    static object Member(object o, string name)
    {
        var p = o.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        return p != null ? p.GetValue(o) : o.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(o);
    }

    static string N(float v) => v.ToString("0.##", Inv);
    static int B(float v) => Mathf.RoundToInt(Mathf.Clamp01(v) * 255);
}
