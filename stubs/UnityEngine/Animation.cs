// Stand-in for Unity's Animator (parameters and a current state whose normalizedTime grows 1 a second;
// a state's clip event reaches the object's scripts as the state starts), AnimationCurve and Gradient
// (both linear between keys).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct AnimatorStateInfo
{
    public float normalizedTime { get; internal set; }
}

public class Animator : Behaviour
{
    readonly Dictionary<int, bool> flags = new Dictionary<int, bool>();
    readonly Dictionary<int, string> events = new Dictionary<int, string>();
    int state;
    float time;
    public float speed { get; set; } = 1;

    // FNV-1a: the same name always gives the same hash.
    public static int StringToHash(string name)
    {
        uint h = 2166136261;
        foreach (char c in name) h = (h ^ c) * 16777619;
        return (int)h;
    }

    // The host's part: the function a state's clip calls at its start, as the scene's controller holds it.
    public void AddEvent(string stateName, string functionName) { events[StringToHash(stateName)] = functionName; }

    internal void Tick() { if (isActiveAndEnabled) time += Time.deltaTime * speed; }

    public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(StringToHash(stateName), layer, normalizedTime); }
    /// <summary>
    /// The layer argument is ignored, and one state is kept for the whole animator, where Unity
    /// keeps a current state per layer.
    /// </summary>
    public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
    {
        if (!float.IsNegativeInfinity(normalizedTime)) time = normalizedTime;
        else if (state != stateNameHash) time = 0;
        state = stateNameHash;
        if (time == 0 && isActiveAndEnabled && events.TryGetValue(state, out var f))
            foreach (var c in gameObject.comps.ToArray()) if (c is MonoBehaviour) Engine.Send(c, f);
    }
    /// <summary>
    /// The layer index is ignored, and normalizedTime here counts seconds scaled by speed with no
    /// clip length, where in Unity 1 is one whole pass of the state's clip.
    /// </summary>
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = time };

    /// <summary>
    /// These parameters are only stored and never change the state, unlike Unity, where the
    /// controller's transitions read them.
    /// </summary>
    public void SetBool(int id, bool value) { flags[id] = value; }
    public void SetTrigger(int id) { flags[id] = true; }
    public void ResetTrigger(int id) { flags[id] = false; }
}

[Serializable]
public struct Keyframe
{
    public float time, value;
    public Keyframe(float time, float value) { this.time = time; this.value = value; }
}

[Serializable]
public class AnimationCurve
{
    public Keyframe[] keys;
    public AnimationCurve() : this(new Keyframe[0]) { }
    public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

    public float Evaluate(float t)
    {
        if (keys.Length == 0) return 0;
        for (int i = 0; i < keys.Length; i++)
            if (t <= keys[i].time)
                return i == 0 ? keys[0].value : Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
        return keys[keys.Length - 1].value;
    }
}

[Serializable]
public struct GradientColorKey
{
    public Color color;
    public float time;
    public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
}

[Serializable]
public struct GradientAlphaKey
{
    public float alpha, time;
    public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
}

[Serializable]
public class Gradient
{
    public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0) };
    public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0) };
    public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }

    public Color Evaluate(float t)
    {
        var c = Color.white;
        for (int i = 0; i < colorKeys.Length; i++)
            if (t <= colorKeys[i].time || i == colorKeys.Length - 1)
            {
                c = i == 0 || t >= colorKeys[i].time ? colorKeys[i].color
                    : Color.Lerp(colorKeys[i - 1].color, colorKeys[i].color, (t - colorKeys[i - 1].time) / (colorKeys[i].time - colorKeys[i - 1].time));
                break;
            }
        for (int i = 0; i < alphaKeys.Length; i++)
            if (t <= alphaKeys[i].time || i == alphaKeys.Length - 1)
            {
                c.a = i == 0 || t >= alphaKeys[i].time ? alphaKeys[i].alpha
                    : Mathf.Lerp(alphaKeys[i - 1].alpha, alphaKeys[i].alpha, (t - alphaKeys[i - 1].time) / (alphaKeys[i].time - alphaKeys[i - 1].time));
                break;
            }
        return c;
    }
}
