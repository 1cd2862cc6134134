/// <summary>
/// Rewrites text so each character either has a glyph in the font's regular atlas or is replaced by
/// a substitute from a lookup table. EnsureLoaded reads a byte table and a text pool from the
/// content folder on first use. EncodeGlyphs then keeps supported characters and, for the rest,
/// reads a three-byte entry indexed by code point.
/// </summary>
public static class GlyphEncoder {
        private static bool loaded;
    private static byte[] glyphMap;
    private static string glyphText;
        private static void EnsureLoaded(){
                if(loaded) {
                        return;
                }
                loaded = true;
                glyphMap = System.IO.File.ReadAllBytes(System.IO.Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604550889)));
                glyphText = System.IO.File.ReadAllText(System.IO.Path.Combine(GameConstants.ContentRoot, ResourceStrings.DecodeString(604550869)));
        }

        public static string EncodeGlyphs(this string text, FontBounds font){
                EnsureLoaded();
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                for(int index = 0; index < text.Length; index++) {
                        char character = text[index];
                        FontGlyphInfo glyph;
                        if(font.Sources[FontStyle.Regular].TryGetGlyph(character, out glyph)) {
                                result.Append(character);
                                continue;
                        }
                        
                        // Each entry is three bytes at code point × 3. A surrogate pair is
                        // combined into one code point and both chars are consumed, so U+1F600
                        // (128512) reads from offset 385536.
                        int offset = character * 3;
                        if(char.IsHighSurrogate(character)) {
                                offset = char.ConvertToUtf32(character, text[index + 1]) * 3;
                                index++;
                        }
                        
                        // A character whose entry lies beyond the table is dropped from the
                        // output.
                        if(offset + 2 < glyphMap.Length) {
                                // The third byte is the substitute's length. A length of 1 or 2
                                // means the first bytes are the characters themselves; any other
                                // value makes bytes 0 and 1 a little-endian start into glyphText.
                                int length = glyphMap[offset + 2];
                                if(length == 1) {
                                        result.Append((char)glyphMap[offset]);
                                } else if(length == 2) {
                                        result.Append((char)glyphMap[offset]);
                                        result.Append((char)glyphMap[offset + 1]);
                                } else {
                                        int start = glyphMap[offset] | (glyphMap[offset + 1] << 8);
                                        result.Append(glyphText.Substring(start, length));
                                }
                        }
                }
                return result.ToString();
        }
}
