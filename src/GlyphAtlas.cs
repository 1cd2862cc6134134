/*
 * Maps character codes to glyph metrics for a font laid out as consecutive code-point ranges.
 * CodeRanges holds inclusive ranges from Column to Row. Glyphs holds one entry per code point of
 * each range, in list order. So a glyph's index is the size of the earlier ranges plus its offset
 * in its own range. TryGetGlyph and ReplaceUnsupported both test characters against these same
 * ranges.
 */
using System.Collections.Generic;

public sealed class GlyphAtlas{
    public float CellWidth;
    public float CellHeight;
    public float Ascent;
    public float Descent;
    public List<GridCell> CodeRanges;
    public List<FontGlyphInfo> Glyphs;
    public Vector2 Origin;
    public Texture[] Pages;

    public GlyphAtlas(){
    }

    /// <summary>
    /// Zero metrics handed out for '●' by TryGetGlyph before any range is checked.
    /// </summary>
    private static FontGlyphInfo EmptyGlyph = new FontGlyphInfo {
            AdvanceX = 0,
            Height = 0,
            OffsetX = 0,
            OffsetY = 0,
            TextureIndex = 0,
            Width = 0,
            X = 0,
            Y = 0 
    };

    public string ReplaceUnsupported(string text){
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        foreach(var c in text) {
            if(c == '\n') {
                result.Append(c);
                continue;
            }

            // A character outside every range is written as '?'.
            var replacement = '?';
            foreach(var range in CodeRanges) { 
                if(c >= range.Column && c <= range.Row) {
                    replacement = c;
                    break;
                }
            }
            result.Append(replacement);
        }
        return result.ToString();
    }

    public bool TryGetGlyph(int codePoint, out FontGlyphInfo glyph){
        if(codePoint == '●') {
            glyph = EmptyGlyph;
            return true;
        }

        // sum counts the glyphs of the ranges already passed. With the default ranges, 300 lies in
        // 256..591 after the 224 codes of 32..255, so its index is 224 + 44 = 268.
        var sum = 0;
        for(int i = 0; i < CodeRanges.Count; i++) {
            var range = CodeRanges[i];
            if(codePoint >= range.Column && codePoint <= range.Row) {
                var index = sum + (codePoint - range.Column);
                if(index >= Glyphs.Count) {
                    throw new GameException(ResourceStrings.DecodeString(604551773));
                }

                glyph = Glyphs[index];
                return true;
            }
            sum += (range.Row - range.Column) + 1;
        }

        // When no range matched, the first glyph is returned with false; GetGlyph discards the
        // flag and so yields that glyph.
        glyph = Glyphs[0];
        return false;
    }

    public FontGlyphInfo GetGlyph(int codePoint){
        TryGetGlyph(codePoint, out FontGlyphInfo glyph);
        return glyph;
    }

    public static List<GridCell> DefaultCodeRanges() {
        return new List<GridCell> {
            new GridCell(32, 255),       
            new GridCell(256, 591),      
            new GridCell(1024, 1279),    
            new GridCell(8192, 8303),    
            new GridCell(8448, 8527),    
        };
    }

    /// <summary>
    /// These ranges are not in ascending order, so an atlas built with them must store Glyphs in
    /// this list order, not in code-point order.
    /// </summary>
    public static List<GridCell> ExtendedCodeRanges(){
        return new List<GridCell> {
            new GridCell(32, 255),       
            new GridCell(256, 591),      
            new GridCell(880, 1023),     
            new GridCell(1024, 1279),    
            new GridCell(8192, 8303),    
            new GridCell(8448, 8527),    
            new GridCell(8704, 8959),    
            new GridCell(12352, 12543),  
            new GridCell(19968, 40959),  
            new GridCell(12288, 12336),  
            new GridCell(65280, 65520),  
        };
    }
}
