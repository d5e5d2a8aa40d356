// Stand-in for UnityEngine.Resources: assets are JSON files under Resources/ beside the program,
// loaded into ScriptableObjects field by field; sprites are blank placeholders known by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine;

public static class Resources
{
    static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

    internal static void Clear() { cache.Clear(); }

    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

    // Resources/{path}.json, cached per path; null when missing.
    public static Object Load(string path, Type type)
    {
        if (typeof(Sprite).IsAssignableFrom(type)) return Sprite.Named(path.Substring(path.LastIndexOf('/') + 1));
        if (cache.TryGetValue(path, out var o)) return o;
        var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
        // Any type but Sprite or a ScriptableObject, such as a prefab GameObject, gives null here,
        // where Unity would load it.
        if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
        using var doc = JsonDocument.Parse(File.ReadAllText(file));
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
        if (t == typeof(string)) return e.GetString();
        if (t == typeof(bool)) return e.GetBoolean();
        if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
        if (typeof(Object).IsAssignableFrom(t)) return Load(e.GetString(), t);
        if (t.IsArray)
        {
            var a = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
            int i = 0;
            foreach (var x in e.EnumerateArray()) a.SetValue(Value(x, t.GetElementType()), i++);
            return a;
        }
        var o = Activator.CreateInstance(t, true);
        Fill(o, e);
        return o;
    }
}
