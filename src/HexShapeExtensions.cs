/// <summary>
/// Helpers for Outcome2 values, which are never, special or damage shapes: a text label, a
/// canonical damage form and a comparison.
/// </summary>
public static class HexShapeExtensions {
    public static string Describe(this Outcome2 shape){
        if (shape.IsNever()){
            return ResourceStrings.DecodeString(604557777);
        }
        if (shape.IsSpecial()){
            return ResourceStrings.DecodeString(604557765);
        }
        
        Outcome2.DamageData damage = shape.GetDamage();
        // Damage whose Amount equals its Modifier prints as one number; otherwise both numbers go
        // through a format string.
        return damage.Amount != damage.Modifier ? string.Format(ResourceStrings.DecodeString(604557624), damage.Amount, damage.Modifier) : damage.Amount.ToString();
    }
    
    public static Outcome2 Normalize(this Outcome2 shape){
        if (!shape.IsDamage()){
            return shape;
        }
        Outcome2.DamageData damage = shape.GetDamage();
        // Only five damage pairs are known. For example, (2, 4) becomes (1, 3) and (1, 2) becomes
        // (1, 1); any other pair throws UnsupportedShapeException.
        switch(damage.Amount){
            
            case 0 when damage.Modifier == 0:
            return Outcome2.CreateDamage(0, 0);
            
            case 1 when damage.Modifier == 1:
            return Outcome2.CreateDamage(1, 1);
            
            case 1 when damage.Modifier == 2:
            return Outcome2.CreateDamage(1, 1);
            
            case 2 when damage.Modifier == 4:
            return Outcome2.CreateDamage(1, 3);
            
            case 2 when damage.Modifier == 6:
            return Outcome2.CreateDamage(1, 4);
            
            default:
            throw new UnsupportedShapeException();
        }
    }

    /// <summary>
    /// Shapes match when both are never, both are special, or both are damage with equal Amount and
    /// Modifier; mixed kinds give false.
    /// </summary>
    public static bool SameShape(this Outcome2 a, Outcome2 b){
        if (a.IsNever() && b.IsNever()){
            return true;
        }

        if (a.IsSpecial() && b.IsSpecial()){
            return true;
        }

        if (a.IsDamage() && b.IsDamage()){
            Outcome2.DamageData aDamage = a.GetDamage();
            Outcome2.DamageData bDamage = b.GetDamage();
            return aDamage.Amount == bDamage.Amount && aDamage.Modifier == bDamage.Modifier;
        }
        return false;
    }
}
