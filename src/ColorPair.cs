/*
 * Holds two colours with value equality. Equals, the operators and GetHashCode all compare
 * FirstColor and SecondColor in order, so swapping them gives a different pair.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Pair of colors.
/// </summary>
public sealed class ColorPair : IEquatable<ColorPair>
{
	public Color FirstColor;
	public Color SecondColor;
	
	public ColorPair() {}

	public ColorPair(Color first, Color second)
	{
		FirstColor = first;
		SecondColor = second;
	}

	/// <summary>
	/// The Key becomes FirstColor and the Value becomes SecondColor.
	/// </summary>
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
        // Order matters: (a, b) and (b, a) usually hash differently.
        int hashcode = 391 + FirstColor.GetHashCode();
        hashcode = hashcode * 23 + SecondColor.GetHashCode();
        return hashcode;
    }

	public override bool Equals(object obj)
	{
		ColorPair asColorPair = obj as ColorPair;
		if ((object)asColorPair == null)
			return false;
		return Equals(asColorPair);
	}
	public bool Equals(ColorPair other)
	{
		if ((object)other == null)
			return false;
		// Uses Color's == on each channel's exact float, so a NaN channel keeps a pair from
		// equalling even itself.
		if (FirstColor != other.FirstColor)
			return false;
		if (SecondColor != other.SecondColor)
			return false;
		return true;
	}
	
	public static bool operator ==(ColorPair value0, ColorPair value1)
	{
		// Two nulls are equal, and null never equals a non-null pair.
		if ((object)value0 == null)
			return (object)value1 == null;
		return value0.Equals(value1);
	}
	
	public static bool operator !=(ColorPair value0, ColorPair value1)
	{
		// Mirrors ==, so the two operators always disagree.
		if ((object)value0 == null)
			return (object)value1 != null;
		return !value0.Equals(value1);
	}
}
