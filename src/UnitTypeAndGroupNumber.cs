/*
 * Pairs a unit type with a group number as a mutable key with value equality, and converts
 * implicitly from a KeyValuePair of type and number.
 */
using System;
using System.Collections.Generic;

public sealed class UnitTypeAndGroupNumber : IEquatable<UnitTypeAndGroupNumber>
{
    public UnitType Kind;
    public int GroupNumber;

    public UnitTypeAndGroupNumber()
    {
    }

    public UnitTypeAndGroupNumber(UnitType kind, int groupNumber)
    {
        Kind = kind;
        GroupNumber = groupNumber;
    }

    /// <summary>
    /// The pair's Key becomes Kind and its Value becomes GroupNumber.
    /// </summary>
    public static implicit operator UnitTypeAndGroupNumber(KeyValuePair<UnitType, int> tuple) => new UnitTypeAndGroupNumber(tuple.Key, tuple.Value);

    string ToStringProperty() { return $"{{ UnitType = {Kind}, GroupNumber = {GroupNumber} }}"; }
    public override string ToString() { return ToStringProperty(); }

    public override int GetHashCode()
    {
        // 17 and 23 are prime numbers.
        int hash = 17;

        // Overflow in the multiply-add wraps instead of throwing. Both fields are public and
        // mutable, so changing one after the object is stored as a hash key changes its hash.
        unchecked
        {
            hash = (hash * 23) + Kind.GetHashCode();
            hash = (hash * 23) + GroupNumber.GetHashCode();
        }

        return hash;
    }

    public override bool Equals(object a)
    {
        UnitTypeAndGroupNumber b = a as UnitTypeAndGroupNumber;

        if (b is null)
        {
            return false;
        }

        return Equals(b);
    }

    public bool Equals(UnitTypeAndGroupNumber a)
    {
        if (a is null) return false;
        if (Kind != a.Kind) return false;
        if (GroupNumber != a.GroupNumber) return false;

        return true;
    }

    public static bool operator ==(UnitTypeAndGroupNumber a, UnitTypeAndGroupNumber b)
    {
        // A null left operand throws NullReferenceException here, while a null right operand gives
        // false.
        return a.Equals(b);
    }

    public static bool operator !=(UnitTypeAndGroupNumber a, UnitTypeAndGroupNumber b)
    {
        return !a.Equals(b);
    }
}
