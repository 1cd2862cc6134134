using System.Collections.Generic;

public sealed class TextureSet {
	public Texture[] Hit;
	public Texture[] HeavyHit;
	
	public TextureSet() { }
	
	public TextureSet( Texture[] first, Texture[] second ) {
		Hit = first;
		HeavyHit = second;
	}
	
	/// <summary>
	/// Key becomes Hit and Value becomes HeavyHit. The arrays are shared, not
	/// copied.
	/// </summary>
	public static implicit operator TextureSet( KeyValuePair<Texture[], Texture[]> pair ) {
		return new TextureSet( pair.Key, pair.Value );
	}
	
	string GetDebuggerDisplay() {
		// Arrays format as their type name, not their contents.
		return string.Format( "<CachedTexture F:{0}|{1}>", Hit, HeavyHit );
	}
	
	public override string ToString() { return GetDebuggerDisplay(); }
}
