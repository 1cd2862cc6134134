using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Pair of colors.
/// </summary>
public sealed class ColorPair : IEquatable<ColorPair>
{
	/// <summary>
	/// Both fields feed GetHashCode, so changing them while the pair sits in a hashed collection
	/// makes it unfindable.
	/// </summary>
	public Color FirstColor;
	public Color SecondColor;
	
	public ColorPair() {}

	public ColorPair(Color first, Color second)
	{
		FirstColor = first;
		SecondColor = second;
	}

	public static implicit operator ColorPair(KeyValuePair<Color, Color> v)
	{		
		return new ColorPair(v.Key, v.Value);
	}

    string ToStringImp()
    {
        return string.Format(ResourceStrings.DecodeString(604511705), FirstColor, SecondColor);
    }

    public override string ToString()
    {
        return ToStringImp();
    }

    public override int GetHashCode()
    {
        // 391 is 17 * 23, and each field is folded in with factor 23. Swapping the two colours
        // therefore gives a different hash.
        int hashcode = 391 + FirstColor.GetHashCode();
        hashcode = hashcode * 23 + SecondColor.GetHashCode();
        return hashcode;
    }

	public override bool Equals(object obj)
	{
		ColorPair asColorPair = obj as ColorPair;
		// The casts to object keep the overloaded == from calling itself.
		if ((object)asColorPair == null)
			return false;
		return Equals(asColorPair);
	}
	public bool Equals(ColorPair other)
	{
		if ((object)other == null)
			return false;
		if (FirstColor != other.FirstColor)
			return false;
		if (SecondColor != other.SecondColor)
			return false;
		return true;
	}
	
	public static bool operator ==(ColorPair value0, ColorPair value1)
	{
		// Two nulls compare equal, and null never equals a pair.
		if ((object)value0 == null)
			return (object)value1 == null;
		return value0.Equals(value1);
	}
	
	public static bool operator !=(ColorPair value0, ColorPair value1)
	{
		if ((object)value0 == null)
			return (object)value1 != null;
		return !value0.Equals(value1);
	}
}

/// <summary>
/// Named campaign entry with its formation, kind and slot assignments.
/// </summary>
public sealed class CampaignEntry
{
	public string Name;
	public Formation Details;
	public MissionRules Kind;
	public SlotAssignment[] Parts;

	public CampaignEntry() {}

	public CampaignEntry(string name, Formation details, MissionRules kind, SlotAssignment[] parts)
	{
		Name = name;
		Details = details;
		Kind = kind;
		Parts = parts;
	}

    string ToStringImp()
    {
        return string.Format(ResourceStrings.DecodeString(604523830), Name, Details, Kind, Parts);
    }

    public override string ToString()
    {
        return ToStringImp();
    }
}

/// <summary>
/// Undo stack.
/// </summary>
public sealed class UndoHistory<T0>
{
    /// <summary>
    /// At most m_capacity states are held. m_index points at the current state, and any states
    /// after it are redo states.
    /// </summary>
    private readonly int m_capacity;
    private readonly List<T0> m_list = new List<T0>();
    private int m_index;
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
        // Throws until Reset has added a first state.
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
        // Drops any redo states. Like Push, this needs Reset to have run first, or RemoveRange
        // gets a negative count on the empty list.
        RemoveRewoundStates();
        // Only Push and Reset clear this flag; Undo and Redo leave it as it is.
        SetEmpty(true);
    }

    public void Push(T0 state)
    {
        RemoveRewoundStates();
        m_list.Add(state);
        m_index++;
        // Oldest states are dropped first. With capacity 3 and [a,b,c] at index 2, pushing d gives
        // [b,c,d] at index 2.
        while (m_list.Count > m_capacity)
        {
            m_list.RemoveAt(0);
            m_index--;
        }
        SetEmpty(false);
    }

    void RemoveRewoundStates()
    {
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
    
    /// <summary>
    /// The live list is returned, so changes to it alter the history.
    /// </summary>
    public List<T0> GetItems()
    {
        return m_list;
    }
}
