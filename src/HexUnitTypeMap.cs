/*
 * Holds one Hex-to-UnitType dictionary; unitsByHex, Placements and Units all return that same
 * instance, so changes through any are shared.
 */
using System.Collections.Generic;

public sealed class HexUnitTypeMap {
    public Dictionary<Hex, UnitType> UnitTypesByHex = new Dictionary<Hex, UnitType>();

    public Dictionary<Hex, UnitType> unitsByHex => UnitTypesByHex;

    public Dictionary<Hex, UnitType> Placements => UnitTypesByHex;

    public Dictionary<Hex, UnitType> Units => UnitTypesByHex;
}
