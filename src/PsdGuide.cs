/// <summary>
/// Holds a guide's pixel offset and orientation. ToTiles divides by 32, so 96 pixels give 3 tiles.
/// </summary>
public sealed class PsdGuide
{
	public int Pixels;
	public GuideOrientation Image;

	public PsdGuide() { }

	public float ToTiles() => Pixels / 32f;
}
