/// <summary>
/// Wraps an asset factory and sound options; the name comes from the factory's label.
/// </summary>
public sealed class Sound
{
	public BaseFactory Asset;
	public SoundOptions Config;

	public Sound ()
	{
	}

	public string GetAssetName ()
	{
		return Asset.Label;
	}
}
