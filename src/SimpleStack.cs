/*
 * A last-in, first-out stack over a list whose end is the top. Because items is public, callers
 * such as ScreenStack also read and remove entries by index.
 */
using System;
using System.Collections.Generic;

public sealed class SimpleStack<T0>
{
    public readonly List<T0> items = new List<T0>();

    public SimpleStack()
    {
    }

    public int GetCount()
    {
        return items.Count;
    }

    public void Push(T0 item)
    {
        items.Add(item);
    }

    public T0 Pop() //Pop
    {
        // Pop and Peek throw InvalidOperationException on an empty stack instead of returning a
        // default value.
        if (items.Count == 0) throw new InvalidOperationException(ResourceStrings.DecodeString(604507554));

        int last = items.Count - 1;
        T0 item = items[last];
        items.RemoveAt(last);
        return item;
    }

    public T0 Peek() //Peek
    {
        if (items.Count == 0) throw new InvalidOperationException(ResourceStrings.DecodeString(604507554));

        return items[items.Count - 1];
    }
}
