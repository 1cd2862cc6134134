using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One definition object per unit type, made once and shared, so a change to a definition is seen
/// by every later caller. Invalid has no definition.
/// </summary>
public static class UnitTypes
{
    private static readonly UnitType[] allUnitTypes = ((UnitType[])Enum.GetValues(typeof(UnitType)))
        .Where(type => type != UnitType.Invalid)
        .ToArray();

    private static readonly Dictionary<UnitType, UnitTypeDefinition> definitions = allUnitTypes
        .ToDictionary(type => type, type => new UnitTypeDefinition { Type = type });

    /// <summary>
    /// Every unit type except Invalid, in enum order.
    /// </summary>
    public static IEnumerable<UnitType> AllUnitTypes()
    {
        return allUnitTypes;
    }

    public static UnitTypeDefinition GetDefinition(UnitType type)
    {
        return definitions[type];
    }
}
