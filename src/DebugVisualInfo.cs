/*
 * Keeps one shared, lock-guarded list of named debug overlay entries, with helpers that draw hex
 * labels, region graphs, region paths and flow arrows on the mission screen. The Add methods turn
 * hexes or values into text labels and register a deferred draw callback through AddEntry.
 * AddEntry prefixes the current header and replaces any entry with the same resulting name. The
 * Draw methods render at once through MissionScreen.HexToScreen and SpriteBatch. Header and entry
 * changes happen only while DebugFlags.Enabled is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using NotNull = JetBrains.Annotations.NotNullAttribute;

public sealed class DebugVisualInfo
{
    public Maybe<string> Header;
    public List<VisualEntry> Entries = new List<VisualEntry>();

    private DebugVisualInfo() { }

    [NotNull] private static DebugVisualInfo instance = new DebugVisualInfo();
    [NotNull] private static readonly object instance_lock = new object();

    public static readonly Color DefaultTint = Color.Gray(208);

    private static FontBounds TextStyle() => GameAccessors.GetFontSet().DefaultFont;
    
    /// <summary>
    /// Runs the action on the single instance under instance_lock, so header and list changes from
    /// different threads are serialized. Monitor locks are reentrant, so a callback may call
    /// RunIfEnabled again on the same thread. When the flag is off, the action is skipped entirely.
    /// </summary>
    public static void RunIfEnabled([NotNull] [InstantHandle] Action<DebugVisualInfo> a)
    {
        if (DebugFlags.Enabled)
        {
            lock (instance_lock)
            {
                a(instance);
            }
        }
    }
    
    public static void ClearAll()
    {
        RunIfEnabled(x => x.Entries.Clear());
    }

    /// <summary>
    /// The header stays set and prefixes every later AddEntry id until it is replaced; passing no
    /// value stops the prefixing.
    /// </summary>
    public static void SetHeader(Maybe<string> a)
    {
        if (DebugFlags.Enabled)
        {
            RunIfEnabled(d =>
            {
                d.Header = a;
            });
        }
    }
    
    public static void AddEntry(string id, [NotNull] Action a)
    {
        RunIfEnabled(d =>
        {
            if (d.Header.HasValue())
            {
                id = d.Header.GetValue() + " " + id;
            }
            
            // The prefixed id is the key: with header "AI" and id "paths", the entry is named "AI
            // paths", any older entry of that name is dropped, and the new one goes to the end.
            d.Entries.RemoveAll(x => x.Text == id);
            d.Entries.Add(new VisualEntry
            {
                Text = id,
                Callback = a
            });
        });
    }
    
    public static void AddHexLabels(string id, [NotNull] IEnumerable<Hex> hexes, string text)
    {
        var hex_text = new Dictionary<Hex, string>();
        foreach (var hex in hexes.Distinct())
        {
            hex_text[hex] = text;
        }

        AddTextMap(id, hex_text, 80.0f);
    }
    
    public static void AddHexCounts(string id, [NotNull] IEnumerable<Hex> hexes)
    {
        // Each distinct hex is labelled with its first-seen position, so [A, B, A, C] gives A=0,
        // B=1, C=2.
        AddIntMap(id, hexes.Distinct().Select((hex, index) => new KeyValuePair<Hex, int>(hex, index)).ToDictionary(x => x.Key, x => x.Value));
    }
    public static void AddIntMap(string id, [NotNull] Dictionary<Hex, int> hexes)
    {
        AddTextMap(id, hexes.ToDictionary(x => x.Key, x => x.Value.ToString()), 80.0f);
    }
    public static void AddFloatMap(string id, [NotNull] Dictionary<Hex, float> hexes)
    {
        AddTextMap(id, hexes.ToDictionary(x => x.Key, d => d.Value.ToString()), 80.0f);
    }
    
    /// <summary>
    /// The closure keeps the dictionary itself, so changes made to it before the callback runs show
    /// up in what is drawn.
    /// </summary>
    public static void AddTextMap(string id, [NotNull] Dictionary<Hex, string> hexes, float tile_inset)
    {
        // ReSharper disable once HeapView.ObjectAllocation.Evident
        AddEntry(id, () => DrawHexTexts(hexes, Color.White, tile_inset, -30.0f));
    }
    
    public static void AddRegionCounts([NotNull] string id, [NotNull] Dictionary<MapGraphRegion, int> regions)
    {
        AddEntry(id, () =>
        {
            DrawRegions(regions.ToDictionary(x => x.Key, x => DefaultTint));
            // Every region gets DefaultTint and its count is drawn at its Center; ToDictionary
            // throws if two regions share a Center.
            DrawHexCounts(regions.ToDictionary(x => x.Key.Center, x => x.Value), Color.White, 80.0f, -30.0f);
        });
    }

    public static void DrawHexCounts(Dictionary<Hex, int> hexes, Color color, float tile_inset, float text_offset)
    {
        DrawHexTexts(hexes.ToDictionary(x => x.Key, d => d.Value.ToString()), color, tile_inset, text_offset);
    }

    public static void DrawHexTexts([NotNull] Dictionary<Hex, string> labels, Color color, float tile_inset, float text_offset)
    {
        foreach (var pair in labels)
        {
            DrawHexText(pair.Key, pair.Value, color, tile_inset, text_offset);
        }
    }

    public static void DrawHexText(Hex h, [NotNull] object item, Color color, float tile_inset, float text_offset)
    {
        var text = item.ToString();
        if (text == string.Empty) return;
        
        // The label is shifted by text_offset - 10 on the y axis, so the callers' -30 moves it by
        // -40.
        var p = MissionScreen.HexToScreen(h).Translated(0, text_offset-10);
                
        SpriteBatch.DrawRectangleBounds(color.WithAlpha(0.75f), Bounds2.WithSize(p.X, p.Y, 0, 0).Expanded(tile_inset / 2f, tile_inset / 2f, 6, 30));
        SpriteBatch.CreateTextOptionsAt(text, p, TextStyle(), Color.DarkGray).AlignedCenter().Draw();
    }
    
    public static void DrawRegions([NotNull] Dictionary<MapGraphRegion, Color> colors)
    {
        foreach (var pair in colors)
        {
            var region = pair.Key;
            var color = pair.Value;
            MissionScreen.DrawHexBorders(region.Hexes, color);

            var line_color = Color.White.WithAlpha(0.2f);
            var source = MissionScreen.HexToScreen(region.Center);
            SpriteBatch.DrawDot(line_color, source, 8);
                
            foreach (var neighbor in region.Neighbours)
            {
                var dest = MissionScreen.HexToScreen(neighbor.Center);
                SpriteBatch.DrawLine(source, dest, 4, line_color);
            }
        }
    }
    public static void DrawRegionPath(IList<MapGraphRegion> list, float tile_inset, Color color)
    {
        // A one-region path is a dot of radius tile_inset/2; an empty list draws nothing because
        // the loop bound is -1.
        if (list.Count == 1)
        {
            SpriteBatch.DrawDot(color, MissionScreen.HexToScreen(list[0].Center), tile_inset/2);
        }
        
        for (int i = 0; i < list.Count-1; i++)
        {
            SpriteBatch.DrawLine(MissionScreen.HexToScreen(list[i].Center), MissionScreen.HexToScreen(list[i+1].Center), 12, Color.Red.WithAlpha(0.5f));
        }
    }
    
    public static void DrawFlowArrows(Dictionary<Hex, int> map)
    {
        var c = Color.Blue;
        
        Func<Hex, int> d = hex =>
        {
            // Hexes missing from the map count as 999, which keeps off-map neighbours from being
            // the minimum unless map values exceed it.
            return map.GetMaybe(hex).GetValueOrDefault(999);
        };
        
        foreach (var h in map.Keys)
        {
            var keys = new List<Hex>() {h};
            keys.AddRange(h.Neighbors);
            var cd = d(h);
            var m = keys.Min(d);

            var arrow = Vector2.Zero;

            // Only a hex with a strictly lower neighbour gets an arrow. The arrow sums the pixel
            // offsets of all tied lowest neighbours, then is scaled to 55 pixels. For example,
            // value 3 with neighbours 2, 2 and 5 points between the two 2s. Local minima get only
            // the dot.
            if (m < cd)
            {
                foreach (var n in Utility.AllMinBy<Hex>(h.Neighbors, d))
                {
                    arrow += HexLayout.Default.HexToPixel(n - h);
                }
            }

            if (arrow.LengthSquared() > 0) arrow = arrow.ScaledToLength(55);

            var hpos = MissionScreen.HexToScreen(h);
            SpriteBatch.DrawLine(hpos, hpos + arrow, 4, c);

            SpriteBatch.DrawDot(c, hpos, 6);
        }
    }

    /// <summary>
    /// Text holds the header-prefixed id that AddEntry uses to replace duplicates.
    /// </summary>
    public sealed class VisualEntry
    {
        public string Text;
        public Action Callback;
    }
}
