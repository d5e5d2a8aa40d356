// Stand-in for UnityEngine.MonoBehaviour, its coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    [NonSerialized] internal bool awoken, started, on;
    [NonSerialized] internal List<Coroutine> routines = new List<Coroutine>();

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (!gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        var c = new Coroutine(this, routine);
        routines.Add(c);
        Engine.routines.Add(c);
        c.Advance();
        return c;
    }
    public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    public void StopAllCoroutines()
    {
        foreach (var c in routines) c.done = true;
        routines.Clear();
    }
}

public class YieldInstruction { }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// Unity runs these as nested enumerators: MoveNext is keepWaiting.
public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public virtual void Reset() { }
}

public sealed class Coroutine : YieldInstruction
{
    readonly MonoBehaviour owner;
    readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal bool done;
    object wait;
    double until;
    int frame;

    internal Coroutine(MonoBehaviour owner, IEnumerator root) { this.owner = owner; stack.Push(root); }

    // Update phase: null, WaitForSeconds and Coroutine waits resume on a later frame than the
    // one they were yielded on; end of frame: WaitForEndOfFrame.
    internal bool Ready(bool endOfFrame)
    {
        if (done || !owner || !owner.gameObject.activeInHierarchy) { done = true; return false; }
        if (wait is WaitForEndOfFrame) return endOfFrame;
        if (endOfFrame || frame >= Time.frameCount || (wait is Coroutine c && !c.done)) return false;
        return Time.t + 1e-6 >= until;
    }

    internal void Advance()
    {
        while (!done)
        {
            var top = stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); done = true; return; }
            if (done) return;
            if (!more)
            {
                stack.Pop();
                done = stack.Count == 0;
                continue;
            }
            if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
            wait = top.Current;
            until = wait is WaitForSeconds w ? Time.t + w.seconds : 0;
            frame = Time.frameCount;
            return;
        }
    }
}
