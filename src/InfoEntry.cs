using System;
using System.Collections;

/// <summary>
/// A step shown over the game: WaitForShow decides when (and whether) it opens, Prepare sets the
/// context up, Tick runs each frame while waitingForClose holds, and Cleanup ends it.
/// </summary>
[Serializable]
public abstract class InfoEntry<T> where T : InfoContext
{
    protected bool waitingForClose;

    public abstract IEnumerator WaitForShow();

    protected abstract void Open();

    protected abstract void Prepare(T context);

    protected abstract void Tick(T context);

    protected abstract void Cleanup(T context);
}
