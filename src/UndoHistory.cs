/*
 * Keeps a bounded list of states with a cursor for undo and redo. A Push drops any states past the
 * cursor and, once over capacity, the oldest ones. Reset must run before Current.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Undo stack.
/// </summary>
public sealed class UndoHistory<T0>
{
    private readonly int m_capacity;
    private readonly List<T0> m_list = new List<T0>();
    private int m_index;
    /// <summary>
    /// Only MarkChanged sets this to true, and Reset and Push set it back to false; IsDirty reports
    /// it.
    /// </summary>
    private bool m_validState;

    public UndoHistory(int capacity)
    {
        m_capacity = capacity;
    }

    public bool IsDirty()
    {
        return m_validState;
    }

    void SetEmpty(bool empty)
    {
        m_validState = empty;
    }

    public T0 Current()
    {
        return m_list[m_index];
    }

    public void Reset(T0 initialState)
    {
        m_list.Clear();
        m_list.Add(initialState);
        m_index = 0;
        SetEmpty(false);
    }

    public void MarkChanged()
    {
        RemoveRewoundStates();
        SetEmpty(true);
    }

    public void Push(T0 state)
    {
        RemoveRewoundStates();
        m_list.Add(state);
        m_index++;
        // With capacity 3, pushing D onto A, B, C with the cursor at 2 gives B, C, D with the
        // cursor still at 2.
        while (m_list.Count > m_capacity)
        {
            m_list.RemoveAt(0);
            m_index--;
        }
        SetEmpty(false);
    }

    void RemoveRewoundStates()
    {
        // With four states and the cursor at 1, this removes the last two.
        m_list.RemoveRange(m_index + 1, m_list.Count - m_index - 1);
    }

    public bool Undo()
    {
        if (m_index > 0)
        {
            m_index--;
            return true;
        }
        return false;
    }

    public bool Redo()
    {
        if (m_index < m_list.Count - 1)
        {
            m_index++;
            return true;
        }
        return false;
    }

    public override string ToString()
    {
        var builder = new StringBuilder(ResourceStrings.DecodeString(605416050));
        for (int i = 0; i < m_list.Count; i++)
        {
            builder.Append((i == m_index) ? ResourceStrings.DecodeString(605416028) : ResourceStrings.DecodeString(605416037));
        }
        if (IsDirty())
            builder.Append(Utility.Localize(ResourceStrings.DecodeString(605416023)));
        builder.Append("]");
        return builder.ToString();
    }
    
    public List<T0> GetItems()
    {
        // Returns the live list, not a copy.
        return m_list;
    }
}
