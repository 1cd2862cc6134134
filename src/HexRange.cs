/*
 * A disc of hexes within Radius of Center. Cells yields the center and then each ring outward,
 * 3r(r+1)+1 hexes, so radius 2 gives 19. A negative radius contains nothing and yields nothing.
 */
using System.Collections.Generic;

public struct HexRange {
    public readonly Hex Center;
    public readonly int Radius;
    public HexRange(Hex source, int maxDistance){
                Center = source;
                Radius = maxDistance;
        }

    public bool Contains(Hex hex){
        return Hex.Distance(Center, hex) <= Radius;
    }
    public override string ToString(){
        return string.Format(ResourceStrings.DecodeString(604524287), Center.Q, Center.R, Radius);
    }
    public IEnumerable<Hex> Cells(){
        return Hex.EnumerateSpiral(Center, Radius);
    }
}
