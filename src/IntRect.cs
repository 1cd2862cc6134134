/// <summary>
/// Holds integer edges, and its size comes from edge differences.
/// </summary>
public struct IntRect
{
	public int Top;
	public int Left;
	public int Bottom;
	public int Right;

	public int Width ()
	{
		// For example, Left 2 and Right 5 give a width of 3.
		return Right - Left;
	}

	public int Height ()
	{
		return Bottom - Top;
	}

	public bool IsEmpty ()
	{
		return Width () == 0 || Height () == 0;
	}

	/// <summary>
	/// The arguments come in the order left, right, top, bottom.
	/// </summary>
	public static IntRect Create (int left, int right, int top, int bottom)
	{
		return new IntRect { Left = left, Right = right, Top = top, Bottom = bottom };
	}

	public override string ToString ()
	{
		return string.Format (ResourceStrings.DecodeString (604504794), Left, Right, Top, Bottom);
	}
}
