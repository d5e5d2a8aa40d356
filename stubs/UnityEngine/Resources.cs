// Stand-in for UnityEngine.Resources: assets are JSON files under Resources/ beside the program,
// loaded into ScriptableObjects field by field; sprites are blank placeholders known by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public static class Resources
{
    static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
    static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

    internal static void Clear() { cache.Clear(); }

    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

    // Resources/{path}.json, cached per path; null when missing.
    public static Object Load(string path, Type type)
    {
        if (typeof(Sprite).IsAssignableFrom(type)) return Sprite.Named(path.Substring(path.LastIndexOf('/') + 1));
        if (cache.TryGetValue(path, out var o)) return o;
        var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
        if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
        using var doc = JsonDocument.Parse(File.ReadAllText(file), options);
        var so = (Object)Activator.CreateInstance(type, true);
        so.name = path.Substring(path.LastIndexOf('/') + 1);
        cache[path] = so;
        Fill(so, doc.RootElement);
        Engine.Send(so, "Awake");
        Engine.Send(so, "OnEnable");
        return so;
    }

    static void Fill(object target, JsonElement e)
    {
        var fields = Serial.Fields(target.GetType());
        foreach (var p in e.EnumerateObject())
        {
            var f = fields.Find(x => x.Name == p.Name);
            if (f == null) Debug.LogWarning("Resources: " + target.GetType().Name + " has no field " + p.Name);
            else f.SetValue(target, Value(p.Value, f.FieldType));
        }
    }

    static object Value(JsonElement e, Type t)
    {
        if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
        if (t == typeof(bool)) return e.GetBoolean();
        if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
        if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
        if (t == typeof(LayerMask)) return (LayerMask)e.GetInt32();
        if (t == typeof(AnimationCurve))
        {
            var k = new List<Keyframe>();
            foreach (var p in e.EnumerateArray()) k.Add(new Keyframe(p[0].GetSingle(), p[1].GetSingle()));
            return new AnimationCurve(k.ToArray());
        }
        if (typeof(Object).IsAssignableFrom(t))
        {
            if (e.ValueKind == JsonValueKind.String) return Load(e.GetString(), t);
            var inline = Activator.CreateInstance(t, true);
            Fill(inline, e);
            return inline;
        }
        if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
        {
            var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            var l = new List<object>();
            foreach (var x in e.EnumerateArray()) l.Add(Value(x, et));
            if (t.IsArray)
            {
                var a = Array.CreateInstance(et, l.Count);
                for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
                return a;
            }
            var list = (IList)Activator.CreateInstance(t);
            foreach (var x in l) list.Add(x);
            return list;
        }
        var o = t == typeof(Color) ? Color.black : Activator.CreateInstance(t, true);
        Fill(o, e);
        return o;
    }
}
