/// <summary>
/// Holds a texture, position and flip flag. ToString formats them through a decoded resource
/// string, with those three values as arguments.
/// </summary>
public sealed class SpriteDescriptor
{
	public Texture Texture;

	public Vector2 Position;

	public bool Flipped;

	public SpriteDescriptor()
	{
	}

	public SpriteDescriptor(Texture texture, Vector2 position, bool flipped)
	{
		this.Texture = texture;
		this.Position = position;
		this.Flipped = flipped;
	}

	private string Describe()
	{
		return string.Format(ResourceStrings.DecodeString(604557345), this.Texture, this.Position, this.Flipped);
	}

	public override string ToString()
	{
		return this.Describe();
	}
}
