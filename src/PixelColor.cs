/*
 * Four-byte color stored with no padding in R, G, B, A order, so its memory layout matches packed
 * RGBA pixel data.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct PixelColor {
	public readonly static PixelColor White = new PixelColor( 255, 255, 255, 255 );
	public readonly static PixelColor Black = new PixelColor( 0, 0, 0, 255 );
	
	public PixelColor( byte r, byte g, byte b, byte a ) {
		R = r; G = g; B = b; A = a;
	}
	
	public byte R, G, B, A;
	
	public static PixelColor FromRgb( int color ) {
		// Casting to byte keeps the low 8 bits, so 0x336699 gives R=0x33, G=0x66, B=0x99 and any
		// bits above the red byte are ignored.
		return new PixelColor( (byte)(color >> 16), (byte)(color >> 8), (byte)color, 255 );
	}
}
