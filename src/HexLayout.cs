/*
 * Maps axial hex coordinates to pixel offsets and back for a given hex size. HexToPixel gives x =
 * width × (q + r/2) and y = height × r, so with the default 136×115, hex (1, 2) maps to (272,
 * 230).
 */
using System;

public sealed class HexLayout
{
	public HexLayout(Index2 size)
	{
		this.HexSize = size.ToVector2();
	}

	public float HexWidth()
	{
		return this.HexSize.X;
	}

	public Vector2 HexToScreen(Hex hex, Vector2 origin)
	{
		return origin + this.HexToPixel(hex);
	}

	public Vector2 HexToPixel(Hex hex)
	{
		float x = this.HexSize.X * (hex.Q + 0.5f * hex.R);
		float y = this.HexSize.Y * hex.R;
		return new Vector2(x, y);
	}

	public Hex PixelToHex(Vector2 point, Vector2 origin)
	{
		Vector2 offset = point - origin;
		// Inverts HexToPixel, then cube-rounds: the component with the largest rounding error is
		// recomputed from the other two, so q + r + s stays 0.
		float q = offset.X / this.HexSize.X - 0.5f * offset.Y / this.HexSize.Y;
		float r = offset.Y / this.HexSize.Y;
		float s = -q - r;
		int roundedQ = (int)Math.Round((double)q);
		int roundedR = (int)Math.Round((double)r);
		int roundedS = (int)Math.Round((double)s);
		float diffQ = Math.Abs(q - roundedQ);
		float diffR = Math.Abs(r - roundedR);
		float diffS = Math.Abs(s - roundedS);
		if (diffQ > diffR && diffQ > diffS)
		{
			roundedQ = -roundedR - roundedS;
		}
		else if (diffR > diffS)
		{
			roundedR = -roundedQ - roundedS;
		}
		else
		{
			roundedS = -roundedQ - roundedR;
		}
		return new Hex(roundedQ, roundedR);
	}

	public readonly Vector2 HexSize;

	public static HexLayout Default = new HexLayout(new Index2(136, 115));
}
