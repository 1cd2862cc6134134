/*
 * Builds glyph atlases for text rendering, either from a font file or from a 16×16 character grid
 * image. LoadFont renders the requested codepoints once through the native FontRenderer,
 * shelf-packs each glyph bitmap onto 512×512 single-channel pages with PackGlyph, and writes
 * metrics, ranges, glyphs and page pixels to a binary cache file. It then always rebuilds the
 * GlyphAtlas by reading that cache back in the same field order and uploading each page as a
 * texture. LoadCachedFont keeps built atlases in the shared FontBounds.GetEntries() list, so
 * repeat requests for the same path, size and range set reuse one atlas.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

public static class FontAtlasBuilder
{
	/// <summary>
	/// Dimensions of every packed page; the loaded atlas also takes this as its Origin.
	/// </summary>
	static readonly Index2 Size = new Index2( 512, 512 );
	/// <summary>
	/// Part of the cache file name, so changing it makes every font regenerate under a new name
	/// instead of reading an older layout.
	/// </summary>
	static readonly int Version = 7;
	/// <summary>
	/// Pixel gap kept between glyphs and around page edges.
	/// </summary>
	const int FontPadding = 4;

	public static GlyphAtlas LoadFont( string fileName, float pixelSize, int ascentOffset, List<GridCell> ranges ) {
		// For "arial.ttf" at 16 with 3 ranges this gives "arial_16_3_7.dat"; the range count is
		// taken before the codepoint 0 range is inserted.
		string cacheFileName = string.Format( "{0}_{1}_{2}_{3}.dat", 
				Path.GetFileNameWithoutExtension(fileName), pixelSize, ranges.Count, Version );
		string cachePath = Path.Combine( GameConstants.ExtraContentRoot, ResourceStrings.DecodeString( 604551542 ), 
		                                cacheFileName );
		
		// first create the font, if it doesn't exist
		if( DebugFlags.GenerateFonts && !File.Exists( cachePath ) ) {
			Time startTime = Time.Now();
			// The caller's list is modified here, and the extra range is written to the cache, so
			// the cache's first range and first glyph are codepoint 0.
			ranges.Insert( 0, new GridCell( 0x00, 0x00 ) ); // nonexistent char
			
		    float ascent, descent, lineGap;
			IntPtr renderer = FontRenderer.CreateFontRenderer(
				fileName, pixelSize, out ascent, out descent, out lineGap );
			if( renderer == IntPtr.Zero ) {
				throw new GameException( "Failed to initalise font renderer for " + fileName );
			}
			// Pixels is a 1 MiB scratch buffer that receives one glyph bitmap at a time.
			PackingState state = new PackingState { Handle = renderer, Scale = pixelSize, Pixels = new byte[1024 * 1024], Size = Size };
            // Packed before the ranges so later codepoints without a glyph can return this shared
            // entry.
            state.EmptyGlyph = PackGlyph( state, 0x00 );
			List<FontGlyphInfo> glyphs = new List<FontGlyphInfo>();
			foreach( GridCell range in ranges ) {
				// Column and Row are the inclusive first and last codepoints of the range.
				for( int codepoint = range.Column; codepoint <= range.Row; codepoint++ ) {
					FontGlyphInfo glyph = PackGlyph( state, codepoint );
					glyphs.Add( glyph );
				}
			}
			FontRenderer.DestroyFontRenderer( renderer );
			
			// write to the cache
			ByteWriter output = new ByteWriter();
			// The reader below depends on this exact order: three floats, ranges, glyphs (one int
			// and seven floats each), then pages as width, height and raw bytes.
			output.WriteFloat( ascent );
			output.WriteFloat( descent );
			output.WriteFloat( lineGap );
			
			output.WriteInt( ranges.Count );
			foreach( GridCell range in ranges ) {
				output.WriteInt( range.Column );
				output.WriteInt( range.Row );
			}
			
			output.WriteInt( glyphs.Count );
			foreach( FontGlyphInfo glyph in glyphs ) {
				output.WriteInt( glyph.TextureIndex );
				output.WriteFloat( glyph.X ); output.WriteFloat( glyph.Y );
				output.WriteFloat( glyph.Width ); output.WriteFloat( glyph.Height );
				output.WriteFloat( glyph.OffsetX ); output.WriteFloat( glyph.OffsetY );
				output.WriteFloat( glyph.AdvanceX );
			}
			
			output.WriteInt( state.Pages.Count );
			foreach( PixelImage tex in state.Pages ) {
				output.WriteInt( tex.GetWidth() );
				output.WriteInt( tex.GetHeight() );
			    output.WriteBytes( tex.Pixels );
			}
			
            // The cache folder may not exist yet, and WriteAllBytes does not create it.
            Directory.CreateDirectory( Path.Combine( GameConstants.ExtraContentRoot, ResourceStrings.DecodeString( 604551542 ) ) );
			File.WriteAllBytes( cachePath, output.ToArray() );
			
			SimTime timeTaken = Time.Now() - startTime;
			float elapsed = timeTaken.ToMilliseconds();
			if( DebugFlags.LogFontTiming )
				Trace.WriteLine( string.Format( "It took {1} seconds to create font {0}.", 
				                               cachePath, elapsed ) );
		}
		
		// then parse the font
		Time startTime2 = Time.Now();
		GlyphAtlas info = new GlyphAtlas();
		info.Origin = Size.ToVector2();
		
		// When font generation is off, the cache file must already exist or ReadAllBytes throws.
		ByteReader input = new ByteReader( File.ReadAllBytes( cachePath ) );
		info.CellWidth = input.ReadSingle();
		info.CellHeight = input.ReadSingle();
		info.Ascent = input.ReadSingle();
		info.Descent = 2f;
		
		int count = input.ReadInt32();
		info.CodeRanges = new List<GridCell>();
		for( int i = 0; i < count; i++ ) {
			int min = input.ReadInt32();
			int max = input.ReadInt32();
			info.CodeRanges.Add( new GridCell( min, max ) );
		}			
		
		count = input.ReadInt32();
		info.Glyphs = new List<FontGlyphInfo>();
		for( int i = 0; i < count; i++ ) {
			FontGlyphInfo glyph;
			glyph.TextureIndex = input.ReadInt32();
			glyph.X = input.ReadSingle();
			glyph.Y = input.ReadSingle();
			glyph.Width = input.ReadSingle();
			glyph.Height = input.ReadSingle();
			glyph.OffsetX = input.ReadSingle();
			glyph.OffsetY = input.ReadSingle();
			glyph.AdvanceX = input.ReadSingle();
			info.Glyphs.Add( glyph );
		}
		
		int numBitmaps = input.ReadInt32();
		info.Pages = new Texture[numBitmaps];
		for( int i = 0; i < numBitmaps; i++ ) {
			// Pages are stored at one channel, so the byte count read must match the width times
			// height written by PackGlyph.
			PixelFormat format = PixelFormat.R;
			int width = input.ReadInt32();
			int height = input.ReadInt32();
			byte[] src = input.ReadBytes( width * height * Utility.GetBytesPerPixel( format ) );
			PixelImage image = new PixelImage( format, width, height, src );
			info.Pages[i] = RenderBridge.CreateTextureFromImage( image );
			
			if( DebugFlags.Enabled ) {
				string name = String.Format( "font_{1} ({0})", fileName, i );
				RenderBridge.GetNativeApi().SetTextureDebugName( info.Pages[i].BackendTextureObject, name );
			}
		}
		SimTime timeTaken2 = Time.Now() - startTime2;
		float elapsed2 = timeTaken2.ToMilliseconds();
		if( DebugFlags.LogFontTiming )
			Trace.WriteLine( string.Format( "It took {2} seconds to load font {0}.", 
			                               cachePath, info.Pages.Length, elapsed2 ) );
		// Applied after parsing, so the offset never goes into the cache and differing offsets can
		// share one cache file.
		info.Ascent += ascentOffset;
		return info;
	}

	/// <summary>
	/// Shelf packing: glyphs fill a row left to right, a new row starts below the tallest glyph so
	/// far, and a new page starts when a row would overflow the bottom.
	/// </summary>
	static FontGlyphInfo PackGlyph( PackingState state, int codepoint )
	{
		int width = state.Size.X, height = state.Size.Y;
		int glyphIndex = FontRenderer.GetGlyphIndex( state.Handle, codepoint );			
		// Glyph index 0 means the font has no glyph for this codepoint, so it reuses the empty
		// glyph's cell.
		if( glyphIndex == 0 ) return state.EmptyGlyph;
		
		int glyphWidth, glyphHeight, glyphOffsetX, glyphOffsetY;
		float glyphAdvanceX;
		FontRenderer.GetGlyphBitmap( state.Handle, glyphIndex, state.Pixels,
		                                  out glyphWidth, out glyphHeight, out glyphOffsetX, out glyphOffsetY, 
		                            out glyphAdvanceX );
		// The renderer writes into the fixed scratch buffer, so a larger bitmap cannot be copied.
		if( glyphWidth * glyphHeight > state.Pixels.Length )
			throw new GameException( "Glyph dimensions are too large!" );
		
		// reached end of row, must go to next one
		if( state.CursorX + glyphWidth + FontPadding > width ) {
			state.CursorY = state.MaxY + FontPadding;
			state.CursorX = FontPadding;
		}
		
		// need to make a new bitmap
		if( state.CursorY + glyphHeight > height || state.Pages.Count == 0 ) {
			if( state.Pages.Count >= 200 )
				throw new GameException( "Too many font bitmaps created!" );
			state.Pages.Add( new PixelImage( PixelFormat.R, width, height, new byte[width * height] ) );
			
			state.CursorX = FontPadding;
			state.CursorY = FontPadding;
			state.MaxY = FontPadding;
		}
		
		FontGlyphInfo info;
		info.TextureIndex = state.Pages.Count - 1;
		info.X = state.CursorX;
		info.Y = state.CursorY;
		info.Width = glyphWidth;
		info.Height = glyphHeight;
		info.OffsetX = glyphOffsetX;
		// Stores the offset of the glyph's bottom edge, matching the vertically flipped copy
		// below.
		info.OffsetY = glyphOffsetY - glyphHeight;
		info.AdvanceX = glyphAdvanceX;

		PixelImage bmp = state.Pages[state.Pages.Count - 1];
		
		for( int yy = 0; yy < glyphHeight; yy++ ) {
			for( int xx = 0; xx < glyphWidth; xx++ ) {
				int xxx = state.CursorX + xx;
				int yyy = state.CursorY + yy;
				// Pixels past the page edge are dropped, since a glyph wider than a page still
				// starts at x=4.
				if( xxx >= width || yyy >= height ) continue;
				
				// Source rows are read bottom-up, so row 0 of the page gets the glyph's last
				// bitmap row.
				byte src = state.Pixels[ (glyphHeight - yy - 1) * glyphWidth + xx ];
				bmp.Pixels[yyy * width + xxx] = src;
			}
		}
		
		// MaxY tracks the lowest edge in the current row so the next row clears every glyph in it.
		state.MaxY = Math.Max( state.MaxY, state.CursorY + glyphHeight );
		state.CursorX += glyphWidth + FontPadding;
		return info;
	}
	
	public static FontBounds CreateFontSet( string firstFile, string secondFile, string thirdFile, float pixelSize,
	                                       int ascentOffset, bool extended, FontBounds fallback,
	                                       Dictionary<KerningPair, float> kerning ) {
		return new FontBounds( LoadCachedFont( firstFile, pixelSize, ascentOffset, extended ),
		                      LoadCachedFont( secondFile, pixelSize, ascentOffset, extended ),
		                      LoadCachedFont( thirdFile, pixelSize, ascentOffset, extended ),
		                      pixelSize, fallback, kerning );
	}
	
	/// <summary>
	/// Linear search of the shared entry list keyed by full path, pixel size and range choice; a
	/// miss builds the font and appends it for later calls.
	/// </summary>
	static GlyphAtlas LoadCachedFont( string fileName, float pixelSize, int ascentOffset, bool extended ) {
		fileName = Path.Combine( GameConstants.ContentRoot, ResourceStrings.DecodeString( 604551785 ), fileName );
		
		GlyphAtlas info = null;
		foreach( ItemEntry cached in FontBounds.GetEntries() ) {
			if( fileName == cached.FileName && pixelSize == cached.PixelSize && extended == cached.Extended ) {
				info = cached.Data;
				break;
			}
		}
		
		if( info == null ) {
			List<GridCell> ranges = extended ?
				GlyphAtlas.ExtendedCodeRanges() : GlyphAtlas.DefaultCodeRanges();
			info = LoadFont( fileName, pixelSize, ascentOffset, ranges );
			List<ItemEntry> entries = FontBounds.GetEntries();
			ItemEntry entry = new ItemEntry();
			entry.FileName = fileName;
			entry.PixelSize = pixelSize;
			entry.Extended = extended;
			entry.Data = info;
			entries.Add( entry );
		}
		return info;
	}
	
	/// <summary>
	/// Treats the image as 16 columns by 16 rows holding characters 0 to 255 in reading order, with
	/// no per-glyph metrics.
	/// </summary>
	public static GlyphAtlas CreateTextureFont( string fileName ) {
		Texture texture = TextureLoader.Load( fileName, PixelFormat.R );
		TextureLoader.ProcessPending();
		float cellWidth = texture.GetWidth() / 16f;
		float cellHeight = texture.GetHeight() / 16f;
		
		GlyphAtlas info = new GlyphAtlas();
		info.Origin = texture.Size;
		info.Pages = new Texture[1];
		info.Pages[0] = texture;
		info.CellWidth = cellHeight;
		info.CellHeight = 0f;
		info.Ascent = 0f;
		info.Descent = 0f;
		
		GridCell range = new GridCell( 0, 255 );
		info.CodeRanges = new List<GridCell>() { range };
		info.Glyphs = new List<FontGlyphInfo>();
		// For a 256×256 texture each cell is 16 pixels, so codepoint 65 sits at column 1, row 4:
		// X=16, Y=256−64=192, and the negative Height extends the cell downward from that top
		// edge.
		for( int codepoint = range.Column; codepoint <= range.Row; codepoint++ ) {
			info.Glyphs.Add( new FontGlyphInfo() {
				TextureIndex = 0,
				X = codepoint % 16 * cellWidth,
				Y = texture.GetHeight() - codepoint / 16 * cellHeight,
				Width = cellWidth,
				Height = -cellHeight,
				OffsetX = 0f,
				OffsetY = 0f,
				AdvanceX = cellWidth
			} );
		}
		return info;
	}
	
	/// <summary>
	/// Mutable packing state shared by every PackGlyph call for one font; the current page is
	/// always the last one in Pages.
	/// </summary>
	public sealed class PackingState {
		public IntPtr Handle;
		public Index2 Size;
		public float Scale;
		public byte[] Pixels;
		/// <summary>
		/// CursorX and CursorY mark the next free spot on the current page, and MaxY is the lowest
		/// glyph edge in the current row.
		/// </summary>
		public int CursorX, CursorY, MaxY;
		public FontGlyphInfo EmptyGlyph;
		
		// created bitmaps
		public List<PixelImage> Pages = new List<PixelImage>();
	}
}
