using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clones of one prefab under a parent; items handed out are in Used, the rest wait inactive.
/// </summary>
public class Pool<T> where T : MonoBehaviour, IPoolable
{
    private readonly T prefab;
    private readonly Transform parent;
    private readonly Stack<T> free = new Stack<T>();

    public readonly List<T> Used = new List<T>();

    public Pool(T prefab, Transform parent)
    {
        this.prefab = prefab;
        this.parent = parent;
    }

    public T Get()
    {
        return Get(false);
    }

    /// <summary>
    /// keepInactive hands the item out still inactive, so the caller sets it up before it wakes
    /// (its OnSpawned then activates it).
    /// </summary>
    public T Get(bool keepInactive)
    {
        T item;
        if (free.Count > 0)
        {
            item = free.Pop();
        }
        else
        {
            item = Object.Instantiate(prefab, parent);
            item.gameObject.SetActive(false);
            item.OnCreated();
        }
        Used.Add(item);
        item.OnUnpooled();
        if (!keepInactive)
        {
            item.gameObject.SetActive(true);
        }
        return item;
    }

    public void Recycle(T item)
    {
        if (!Used.Remove(item))
        {
            return;
        }
        item.OnPooled();
        item.gameObject.SetActive(false);
        free.Push(item);
    }

    public void RecycleAll()
    {
        for (int i = Used.Count - 1; i >= 0; i--)
        {
            Recycle(Used[i]);
        }
    }
}
