/*
 * Keeps an ordered, duplicate-free set of callbacks and calls them in the order they were added,
 * in versions for zero to three arguments. Each class pairs a linked list, which fixes the call
 * order, with a dictionary from each delegate to its list node. Add checks membership and Remove
 * unlinks through the dictionary without searching the list. Call walks the nodes directly, so
 * callbacks may add or remove entries while it runs.
 */
using System;
using System.Collections.Generic;

namespace TMPro
{
    public class FastAction
    {
        /// <summary>
        /// The list and the dictionary always hold the same delegates: Add and Remove update both
        /// together.
        /// </summary>
        LinkedList<Action> delegates = new LinkedList<Action>();
        Dictionary<Action, LinkedListNode<Action>> lookup = new Dictionary<Action, LinkedListNode<Action>>();

        public void Add(Action rhs)
        {
            // Delegate equality compares target and method, so re-adding the same handler does
            // nothing and it keeps its first position; a null delegate throws from the dictionary
            // lookup.
            if (!lookup.ContainsKey(rhs))
                lookup[rhs] = delegates.AddLast(rhs);
        }

        public void Remove(Action rhs)
        {
            LinkedListNode<Action> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                // Removing a delegate that was never added, or was already removed, does nothing.
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call()
        {
            // A callback added during Call is appended at the end and runs in the same pass.
            // The next node is kept, as a callback that removes itself loses its link.
            for (LinkedListNode<Action> current = delegates.First, next; current != null; current = current.List != null ? current.Next : next)
            {
                next = current.Next;
                // An exception thrown by a callback ends the pass, and the callbacks after it do
                // not run.
                current.Value();
            }
        }
    }

    /// <summary>
    /// Same pattern as the plain version, with the argument passed unchanged to every callback.
    /// </summary>
    public class FastAction<A>
    {
        LinkedList<Action<A>> delegates = new LinkedList<Action<A>>();
        Dictionary<Action<A>, LinkedListNode<Action<A>>> lookup = new Dictionary<Action<A>, LinkedListNode<Action<A>>>();

        public void Add(Action<A> rhs)
        {
            if (!lookup.ContainsKey(rhs))
                lookup[rhs] = delegates.AddLast(rhs);
        }

        public void Remove(Action<A> rhs)
        {
            LinkedListNode<Action<A>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a)
        {
            // Walks the nodes the same way as the plain Call, so removal and addition during the
            // pass behave alike.
            for (LinkedListNode<Action<A>> current = delegates.First, next; current != null; current = current.List != null ? current.Next : next)
            {
                next = current.Next;
                current.Value(a);
            }
        }
    }

    /// <summary>
    /// Two-argument version of the same registry.
    /// </summary>
    public class FastAction<A, B>
    {
        LinkedList<Action<A, B>> delegates = new LinkedList<Action<A, B>>();
        Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>> lookup = new Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>>();

        public void Add(Action<A, B> rhs)
        {
            if (!lookup.ContainsKey(rhs))
                lookup[rhs] = delegates.AddLast(rhs);
        }

        public void Remove(Action<A, B> rhs)
        {
            LinkedListNode<Action<A, B>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a, B b)
        {
            for (LinkedListNode<Action<A, B>> current = delegates.First, next; current != null; current = current.List != null ? current.Next : next)
            {
                next = current.Next;
                current.Value(a, b);
            }
        }
    }

    /// <summary>
    /// Three-argument version of the same registry.
    /// </summary>
    public class FastAction<A, B, C>
    {
        LinkedList<Action<A, B, C>> delegates = new LinkedList<Action<A, B, C>>();
        Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>> lookup = new Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>>();

        public void Add(Action<A, B, C> rhs)
        {
            if (!lookup.ContainsKey(rhs))
                lookup[rhs] = delegates.AddLast(rhs);
        }

        public void Remove(Action<A, B, C> rhs)
        {
            LinkedListNode<Action<A, B, C>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call(A a, B b, C c)
        {
            for (LinkedListNode<Action<A, B, C>> current = delegates.First, next; current != null; current = current.List != null ? current.Next : next)
            {
                next = current.Next;
                current.Value(a, b, c);
            }
        }
    }
}
