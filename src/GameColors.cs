/// <summary>
/// Holds four fixed colors, each built once from a hex value and shared read-only by the rest of
/// the program.
/// </summary>
public static class GameColors {
		public static readonly Color ColorRed = Color.FromHex(0xEF3D3D);
		public static readonly Color ColorOrange = Color.FromHex(0xF4EE44);
		public static readonly Color ColorPale = Color.FromHex(0xEAF0F3);
		public static readonly Color ColorSlate = Color.FromHex(0x5B5C61);
}
