using System.Collections.Generic;

public sealed class TextureSet {
	public Texture[] FirstTextures;
	public Texture[] SecondTextures;
	
	public TextureSet() { }
	
	public TextureSet( Texture[] first, Texture[] second ) {
		FirstTextures = first;
		SecondTextures = second;
	}
	
	/// <summary>
	/// Key becomes FirstTextures and Value becomes SecondTextures. The arrays are shared, not
	/// copied.
	/// </summary>
	public static implicit operator TextureSet( KeyValuePair<Texture[], Texture[]> pair ) {
		return new TextureSet( pair.Key, pair.Value );
	}
	
	string GetDebuggerDisplay() {
		// Arrays format as their type name, not their contents.
		return string.Format( "<CachedTexture F:{0}|{1}>", FirstTextures, SecondTextures );
	}
	
	public override string ToString() { return GetDebuggerDisplay(); }
}
