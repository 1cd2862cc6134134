/*
 * Runs a full-screen map editor that draws a map from its `MapData` and edits that data from mouse
 * and keyboard input. `Update` does all the work once per frame. It draws the map layers, the
 * units and the numbered flag hexes, then paints a control panel over the left strip and lays out
 * that panel's buttons from the top down. Finally it applies the active tool's mouse edits. Any
 * change made in a frame sets `dataModified`. At the end of that frame the data is saved under
 * `mapName` and handed to the live map holder, if one was given. `OnMapLoaded` rebuilds the cached
 * tree placements and is called after the whole map is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class MapEditorScreen : IScreen
{
    /// <summary>
    /// Left panel strip, 800 wide and full screen height. While the cursor is inside it, no hex
    /// counts as hovered, so panel clicks never edit the map. It is also filled white after the map
    /// is drawn, hiding whatever lies beneath it.
    /// </summary>
    private static readonly Bounds2 uiMapBounds = Bounds2.WithSize(0f, 0f, 800f, InputHelper.FullScreenHeight);

    /// <summary>
    /// The position in this array sets each terrain's hotkey and label: entry i uses `Key.D1 + i`
    /// and shows "(i+1)". For example, `Water` at index 4 is selected with key 5.
    /// </summary>
    private static readonly Terrain[] _terrainTypes = { Terrain.Flat, Terrain.Forest, Terrain.LightForest, Terrain.Road, Terrain.Water, Terrain.WaterSteam, Terrain.SpireField, Terrain.FinalMissionBunker };

    /// <summary>
    /// Indexed the same way as `_terrainTypes`: `Standard`, `Airstrike` and `Tutorial` get keys 1,
    /// 2 and 3.
    /// </summary>
    private static readonly BoundsType[] _boundsTypes = { BoundsType.Standard, BoundsType.Airstrike, BoundsType.Tutorial };

    private MapData data;
    private string mapName;
    /// <summary>
    /// Optional running map that receives `ReplaceData` with the edited data after each save.
    /// </summary>
    private Maybe<MapHolder> maybeGame;
    /// <summary>
    /// Chooses which panel section is shown and which mouse-editing branch runs in `Update`.
    /// </summary>
    private EditTool drawMode = EditTool.Bounds;
    private Terrain selectedTerrain;
    private Team selectedTeam;
    private UnitType selectedUnit = UnitType.USA_Infantry_RifleTeam;
    private bool showTreeDecorations = true;
    /// <summary>
    /// Cached tree placements passed to `DrawMissionLayers`; only `OnMapLoaded` reassigns them.
    /// </summary>
    private List<Tree> treeDecorations = new List<Tree>();

    public MapEditorScreen(string mapName, MapData data, Maybe<MapHolder> game, DetailLevel detailLevel, Difficulty difficulty)
    {
        this.mapName   = mapName;
        this.data      = data;
        this.maybeGame = game;
        // The background tier is set before the first frame is drawn, based on the given detail
        // level and difficulty.
        MissionScreen.SetTierBackground(detailLevel, difficulty);
        this.OnMapLoaded();
    }

    public bool IsFullscreen => true;

    public static MapEditorScreen OpenFromMission(Mission game)
    {
        // Maps without a source path are rejected, because edits are saved back under that name.
        if (!game.Scenario.SourcePath.TryGetValue(out string currentMapName)) { throw new GameException("Can only edit maps that are selected."); }

        return new MapEditorScreen(currentMapName, MapData.Load(currentMapName), (Maybe<MapHolder>) game.Scenario, game.ArtSet, game.BackgroundTier);
    }

    public void OnActivate(bool initial) { }
    public void OnReload() { }

    /// <summary>
    /// Input is read while drawing. Buttons report clicks as they are laid out, so each control's
    /// position and its click handling come from the same running layout point.
    /// </summary>
    public void Update(float dt)
    {
        SpriteBatch.ClearTarget(Color.White);

        var dataModified  = false;
        var mouseHovering = (Maybe<Hex>) MaybeHelper.None;
        // Hex picking only happens outside the panel strip; inside it, `mouseHovering` stays empty
        // and the tool branches below are skipped.
        if (!uiMapBounds.Contains(InputHelper.GetCursorPosition())) { mouseHovering = (Maybe<Hex>) MissionScreen.ScreenToHex(InputHelper.GetCursorPosition()); }

        // Popping the screen does not return early, so the rest of this frame is still drawn and
        // handled.
        if (InputHelper.IsKeyPressed(Key.ESCAPE)) { ScreenStack.PopScreen(); }

        MissionScreen.DrawMissionLayers(new SpriteSource(SortableSprite.Display), this.data, this.treeDecorations, (Maybe<CachedCanvas>) MaybeHelper.None, (Maybe<Vector2>) MaybeHelper.None, (Maybe<Tuple<Texture, Vector2>>) MaybeHelper.None);

        if (this.showTreeDecorations) { MissionScreen.DrawTrees(this.data, Enumerable.Empty<Tree>()); }

        if (this.drawMode == EditTool.Bounds) { MissionScreen.DrawHexBorders(this.data.BoundsShape(), Color.Black); }

        foreach (var team in GameConstants.Teams)
        {
            // Each team's units are stored as a hex-to-unit-type map; every entry is drawn as a
            // sprite with overlays and a text label.
            foreach (var pair in this.data.TeamUnits.GetForTeam(team).unitsByHex)
            {
                var typeName = Utility.CapitalizedFirst(pair.Value.ToString());
                // Keeps the type name starting two characters after the first occurrence of the
                // decoded marker. If the marker is missing, `IndexOf` gives -1, so the label
                // starts at index 1.
                var label    = typeName.Substring(typeName.IndexOf(ResourceStrings.DecodeString(604533856)) + 2);

                var offset = MissionScreen.HexToScreen(pair.Key);
                var unit   = new Unit(pair.Value, team);

                // Units owned by any team other than the default `Team` value are drawn flipped
                // vertically.
                var mirror     = unit.Owner == default(Team) ? Mirror.None : Mirror.Vertical;
                // Only the first frame of the first animation is drawn, so the editor shows a
                // still sprite.
                var unitFrames = UnitTypes.GetDefinition(unit.Type).animations[0].frames;
                var frame      = unitFrames.First();
                var offset2    = offset + MissionScreen.GetFrameOffset(frame, mirror);
                var frameCount = UnitTypes.GetDefinition(pair.Value).poses.Length;
                SpriteBatch.DrawRotatedTexture(frame, Color.White, offset2, QuarterRotations.None, mirror);

                MissionScreen.QueueUnitOverlays(new SpriteSource(SortableSprite.Display), offset, unit, Team.Blue, default(RenderLayer), TextAlignment.Center, 1f, frameCount, 0, default(ColorMode), 0f);

                // The label sits 46 units above the hex centre and uses the owning team's colour.
                var text0 = SpriteBatch.CreateTextOptionsAt(label, offset + new Vector2(0f, -46f), GameAccessors.GetFontSet().UnitLabelFont, GameConstants.GetTeamColor(team));
                text0 = text0.AlignedCenter();
                text0.Draw();
            }
        }

        // A flag's number is its index in `Cells`, so reordering or removing cells renumbers every
        // flag after it.
        foreach (var hexIndex in Enumerable.Range(0, this.data.Cells.Count))
        {
            var hex = this.data.Cells[hexIndex];
            MissionScreen.HighlightHex(hex, Color.LightGray);
            var text1 = SpriteBatch.CreateTextOptionsAt(hexIndex.ToString(), MissionScreen.HexToScreen(hex) + new Vector2(0f, -23), GameAccessors.GetFontSet().FlagNumberFont, Color.LightGray);
            text1 = text1.AlignedCenter();
            text1.Draw();
        }

        // In `Tutorial` bounds, the slanted wall texture is drawn flush with the right edge of the
        // screen.
        if (this.data.Bounds == BoundsType.Tutorial) { SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Textures.Ui.WallSlanted, new Vector2(InputHelper.ScreenWidth - GameAccessors.GetSpriteSheets().Textures.Ui.WallSlanted.GetWidth(), 0f)); }

        if (this.data.Bounds == BoundsType.Airstrike)
        {
            var sheet  = GameAccessors.GetSpriteSheets().Exports.BombBox;
            var offset = new Vector2(816, 1951);
            var scale  = 0.89928055f;

            // Two frames of the bomb box sheet are drawn at the same spot, clipped to a 388 by 254
            // area inset 8 units from `offset`.
            sheet.DrawFrame(0, Color.White, offset + new Vector2(-13, 11), scale, Bounds2.WithSize(offset + new Vector2(8f, 8f), new Vector2(388f, 254f)));
            sheet.DrawFrame(569, Color.White, offset + new Vector2(-13, 11), scale, Bounds2.WithSize(offset + new Vector2(8f, 8f), new Vector2(388f, 254f)));

            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Exports.BombBoxLines, offset);

            var text2 = SpriteBatch.CreateTextOptionsAt("BOMBING", offset + new Vector2(202f, 269f), GameAccessors.GetFontSet().StampFont, Color.Black.WithAlpha(0.7f));
            text2 = text2.AlignedCenter();
            text2.Draw();
        }

        // The panel is filled and outlined after every map layer, so it covers any map content
        // under the strip.
        SpriteBatch.DrawRectangleBounds(Color.White, uiMapBounds);
        SpriteBatch.DrawRectangleOutlineBounds(Color.Black, uiMapBounds, 4f);

        // Layout cursor for the panel. It starts at Y 2200 in the panel's horizontal centre, and
        // every control below moves it down by reducing Y.
        var mapNameCentered = new Vector2(uiMapBounds.Center.X, 2200);
        var text3           = SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604549793), mapNameCentered, GameAccessors.GetFontSet().HeadingFont, Color.Black);
        text3 = text3.AlignedCenter();
        text3.Draw();
        mapNameCentered.Y -= 20;

        // `TrueView` has no hotkey and `Decorations` is passed a null key explicitly; the other
        // four tools use F1 to F4.
        this.ToolButton(ref mapNameCentered, "True View", EditTool.TrueView);
        this.ToolButton(ref mapNameCentered, "Terrain (F1)", EditTool.Bounds, Key.F1);
        this.ToolButton(ref mapNameCentered, "Trees (F2)", EditTool.Terrain, Key.F2);
        this.ToolButton(ref mapNameCentered, "Flags (F3)", EditTool.Flags, Key.F3);
        this.ToolButton(ref mapNameCentered, "Units (F4)", EditTool.Units, Key.F4);
        this.ToolButton(ref mapNameCentered, "Bounds", EditTool.Decorations, null);
        mapNameCentered.Y -= 100;

        {
            Button button;

            button = Drawing.CreateLabeled("Paint Trees", mapNameCentered + new Vector2(-300, 0), new Vector2(600, 80));
            // Pressing F6 does the same as clicking: the tree placements are rebuilt from the
            // current data without changing the map.
            if (button.UpdateAndCheckClick(true, true, null, true) || InputHelper.IsKeyPressed(Key.F6)) { this.OnMapLoaded(); }

            DrawBreak(ref mapNameCentered);

            mapNameCentered.Y -= 100;

            button = Drawing.CreateLabeled("New Randomized Map", mapNameCentered + new Vector2(-300, 0), new Vector2(600, 80));
            if (button.UpdateAndCheckClick(true, true, null, true))
            {
                // `Generate(false)` allows lakes, roads and light forest. The new data is saved at
                // the end of the frame, and trees are re-placed for it at once.
                this.data    = MapGenerator.Generate(false);
                dataModified = true;
                this.OnMapLoaded();
            }

            mapNameCentered.Y -= 100;

            button = Drawing.CreateLabeled("Randomize Trees", mapNameCentered + new Vector2(-300, 0), new Vector2(600, 80));
            if (button.UpdateAndCheckClick(true, true, null, true))
            {
                // Replaces the data with `Mirror` applied to the default `MapVariant`, then saves
                // it and re-places the trees.
                this.data    = this.data.Mirror(default(MapVariant));
                dataModified = true;
                this.OnMapLoaded();
            }

            DrawBreak(ref mapNameCentered);

            if (this.drawMode == EditTool.Bounds)
            {
                mapNameCentered.Y -= 150;
                text3             =  SpriteBatch.CreateTextOptionsAt("Select a theme", mapNameCentered, GameAccessors.GetFontSet().HeadingFont, Color.Black);
                text3 =  text3.AlignedCenter();
                text3.Draw();
                mapNameCentered.Y -= 20;

                for (var index = 0; index < _boundsTypes.Length; index++)
                {
                    var bounds = _boundsTypes[index];
                    mapNameCentered.Y -= 100;

                    button = Drawing.CreateLabeled(string.Format("{0} ({1})", bounds, index + 1), mapNameCentered + new Vector2(-300, 0), new Vector2(600, 80));
                    // A button is clickable only when its type is not the current one, so
                    // re-selecting the active bounds never triggers a save.
                    if (button.UpdateAndCheckClick(bounds != this.data.Bounds, true, Key.D1 + index, true))
                    {
                        this.data.Bounds = bounds;
                        dataModified     = true;
                    }
                }

                mapNameCentered.Y -= 120;

                var text4 = SpriteBatch.CreateTextOptionsAt("Shift map", mapNameCentered, GameAccessors.GetFontSet().HeadingFont, Color.Black);
                text4 = text4.AlignedCenter();
                text4.Draw();

                // `Hex.Zero` means no arrow was clicked this frame. The six unlabeled buttons set
                // the six neighbour offsets, and only the last one clicked in the frame takes
                // effect.
                var translate = Hex.Zero;

                button = Drawing.CreateLabeled("", mapNameCentered + new Vector2(-135, -123), new Vector2(120, 80));
                if (button.UpdateAndCheckClick(true, true, null, true)) { translate = new Hex(-1, 1); }

                button = Drawing.CreateLabeled("", mapNameCentered + new Vector2(7, -123), new Vector2(120, 80));
                if (button.UpdateAndCheckClick(true, true, null, true)) { translate = new Hex(0, 1); }

                button = Drawing.CreateLabeled("", mapNameCentered + new Vector2(-175, -228), new Vector2(120, 80));
                if (button.UpdateAndCheckClick(true, true, null, true)) { translate = new Hex(-1, 0); }

                button = Drawing.CreateLabeled("", mapNameCentered + new Vector2(47, -228), new Vector2(120, 80));
                if (button.UpdateAndCheckClick(true, true, null, true)) { translate = new Hex(1, 0); }

                button = Drawing.CreateLabeled("", mapNameCentered + new Vector2(-135, -333), new Vector2(120, 80));
                if (button.UpdateAndCheckClick(true, true, null, true)) { translate = new Hex(0, -1); }

                button = Drawing.CreateLabeled("", mapNameCentered + new Vector2(7, -333), new Vector2(120, 80));
                if (button.UpdateAndCheckClick(true, true, null, true)) { translate = new Hex(1, -1); }

                if (translate != Hex.Zero)
                {
                    // `Shift` returns new data that replaces the current reference. The tree cache
                    // is not rebuilt here.
                    this.data    = this.data.Shift(translate);
                    dataModified = true;
                }
            }

            if (this.drawMode == EditTool.Terrain)
            {
                mapNameCentered.Y -= 150;
                text3             =  SpriteBatch.CreateTextOptionsAt("Select a terrain", mapNameCentered, GameAccessors.GetFontSet().HeadingFont, Color.Black);
                text3 =  text3.AlignedCenter();
                text3.Draw();
                mapNameCentered.Y -= 20;

                for (var index = 0; index < _terrainTypes.Length; index++)
                {
                    var terrain = _terrainTypes[index];
                    mapNameCentered.Y -= 100;

                    button = Drawing.CreateLabeled(string.Format("{0} ({1})", terrain, index + 1), mapNameCentered + new Vector2(-300, 0), new Vector2(600, 80));
                    // Choosing a terrain only changes the brush; the map changes later, when a
                    // hovered hex is painted.
                    if (button.UpdateAndCheckClick(terrain != this.selectedTerrain, true, Key.D1 + index, true)) { this.selectedTerrain = terrain; }
                }
            }

            if (this.drawMode == EditTool.Flags)
            {
                mapNameCentered.Y -= 150;
                text3             =  SpriteBatch.CreateTextOptionsAt("Tools", mapNameCentered, GameAccessors.GetFontSet().HeadingFont, Color.Black);
                text3 =  text3.AlignedCenter();
                text3.Draw();
                mapNameCentered.Y -= 20;

                mapNameCentered.Y -= 100;
                button            =  Drawing.CreateLabeled("Sort by flags", mapNameCentered + new Vector2(-300, 0), new Vector2(600, 80));
                if (button.UpdateAndCheckClick(true, true, null, true))
                {
                    // Orders flags by Q plus half of R. For example, hex (2, 4) gets key 4, and
                    // hex (5, 0) gets key 5, so it is numbered after (2, 4).
                    this.data.Cells = this.data.Cells.OrderBy(hex => hex.Q + hex.R / 2).ToList();
                    dataModified    = true;
                }
            }

            if (this.drawMode == EditTool.Units)
            {
                mapNameCentered.Y -= 150;
                text3             =  SpriteBatch.CreateTextOptionsAt("Select a team", mapNameCentered, GameAccessors.GetFontSet().HeadingFont, Color.Black);
                text3 =  text3.AlignedCenter();
                text3.Draw();
                mapNameCentered.Y -= 20;

                foreach (var team in GameConstants.Teams)
                {
                    // Each team button is disabled while that team is already selected.
                    if (NavigationButton(ref mapNameCentered, team.ToString(), team != this.selectedTeam)) { this.selectedTeam = team; }
                }

                mapNameCentered.Y -= 100;

                text3 = SpriteBatch.CreateTextOptionsAt("Select a unit", mapNameCentered, GameAccessors.GetFontSet().HeadingFont, Color.Black);
                text3 = text3.AlignedCenter();
                text3.Draw();
                mapNameCentered.Y -= 65;

                text3 = SpriteBatch.CreateTextOptionsAt(Utility.CapitalizedFirst(this.selectedUnit.ToString()), mapNameCentered, GameAccessors.GetFontSet().HeadingFont, Color.Black);
                text3 = text3.AlignedCenter();
                text3.Draw();

                // The picker screen calls `OnSelectedUnitPicked` with its choice; this screen
                // keeps running beneath it on the stack.
                if (InputHelper.IsKeyPressed(Key.BACKQUOTE)) { ScreenStack.PushScreen(new UnitPickerScreen(this.OnSelectedUnitPicked)); }
            }

            if (mouseHovering.TryGetValue(out var mouseHexHovering))
            {
                if (this.drawMode == EditTool.Terrain)
                {
                    var originalTerrain = this.data.GetTerrain(mouseHexHovering);

                    // Holding the left button paints the brush terrain and holding the right
                    // button resets to `Flat`, on every frame the button is down.
                    if (InputHelper.IsMouseButtonDown(MouseButton.Left)) { this.data.SetTerrain(mouseHexHovering, this.selectedTerrain); } else if (InputHelper.IsMouseButtonDown(MouseButton.Right)) { this.data.SetTerrain(mouseHexHovering, Terrain.Flat); }

                    var changedTerrain = this.data.GetTerrain(mouseHexHovering);

                    // Comparing terrain before and after the paint means dragging over hexes that
                    // already match does not save every frame.
                    if (originalTerrain != changedTerrain)
                    {
                        dataModified = true;
                    }
                }
                else if (this.drawMode == EditTool.Flags)
                {
                    // Uses single-frame presses rather than held buttons. A left click appends the
                    // hex as the last flag, and a right click removes it. `dataModified` is set
                    // whether or not the hex was in the list.
                    if (InputHelper.IsMouseButtonPressed(MouseButton.Left))
                    {
                        this.data.Cells.Add(mouseHexHovering);
                        dataModified = true;
                    }
                    else if (InputHelper.IsMouseButtonPressed(MouseButton.Right))
                    {
                        this.data.Cells.Remove(mouseHexHovering);
                        dataModified = true;
                    }
                }
                else if (this.drawMode == EditTool.Units)
                {
                    if (InputHelper.IsMouseButtonDown(MouseButton.Left))
                    {
                        // Placing a unit writes it for the selected team and removes any unit the
                        // opposite team has on the same hex. A held button rewrites the hex and
                        // saves on every frame.
                        this.data.TeamUnits.GetForTeam(this.selectedTeam).unitsByHex[mouseHexHovering] = this.selectedUnit;
                        this.data.TeamUnits.GetForTeam(TeamExtensions.GetOpposite(this.selectedTeam)).unitsByHex.Remove(mouseHexHovering);
                        dataModified = true;
                    }
                    else if (InputHelper.IsMouseButtonDown(MouseButton.Right))
                    {
                        // Right-click works like an eyedropper. Whatever unit each team has on the
                        // hex is removed, and its team and type become the current selection.
                        foreach (var team in GameConstants.Teams) { if (this.data.TeamUnits.GetForTeam(team).unitsByHex.TryGetValue(mouseHexHovering, out UnitType type)) { this.selectedTeam = team; this.selectedUnit = type; this.data.TeamUnits.GetForTeam(team).unitsByHex.Remove(mouseHexHovering); dataModified = true; } }
                    }
                }
            }

            if (this.drawMode == EditTool.Decorations)
            {
                mapNameCentered.Y -= 150;
                text3             =  SpriteBatch.CreateTextOptionsAt("Options", mapNameCentered, GameAccessors.GetFontSet().HeadingFont, Color.Black);
                text3 =  text3.AlignedCenter();
                text3.Draw();
                mapNameCentered.Y -= 20;

                // Each toggle is enabled only when it would change the state, so only one of the
                // two is ever clickable.
                if (NavigationButton(ref mapNameCentered, "Show decorations", !this.showTreeDecorations)) { this.showTreeDecorations = true; }

                if (NavigationButton(ref mapNameCentered, "Hide decorations", this.showTreeDecorations)) { this.showTreeDecorations = false; }
            }

            // All edits in a frame lead to at most one save here, and the saved data is also
            // pushed into the running map, if any.
            if (dataModified)
            {
                this.data.Save(this.mapName);

                foreach (var game in this.maybeGame) { game.ReplaceData(this.data); }
            }
        }
    }

    /// <summary>
    /// Recomputes tree placements from the current `data`. It runs in the constructor, after
    /// generating or mirroring a map, and from the Paint Trees button.
    /// </summary>
    private void OnMapLoaded()
    {
        this.treeDecorations = MissionScreen.CreateTreePlacements(this.data);
    }

    /// <summary>
    /// Lowers the layout point by 100 and draws a 600 by 80 button centred on it. The button is
    /// disabled for the tool already in use, and the optional key acts as a shortcut.
    /// </summary>
    private void ToolButton(ref Vector2 centered, string label, EditTool mode, Key? key = null)
    {
        centered.Y -= 100;
        if (Drawing.CreateLabeled(label, centered + new Vector2(-300, 0), new Vector2(600, 80)).UpdateAndCheckClick(this.drawMode != mode, true, key, true)) { this.drawMode = mode; }
    }

    /// <summary>
    /// Same 100-unit step and button size as `ToolButton`. It returns the click so the caller
    /// decides what to change, and `active` controls whether the button can be clicked.
    /// </summary>
    private static bool NavigationButton(ref Vector2 centered, string label, bool active)
    {
        centered.Y -= 100;
        var button = Drawing.CreateLabeled(label, centered + new Vector2(-300, 0), new Vector2(600, 80));
        return button.UpdateAndCheckClick(active, true, null, true);
    }

    /// <summary>
    /// Takes up 50 units of layout: a 40-unit gap followed by a 600-wide, 10-high black bar.
    /// </summary>
    private static void DrawBreak(ref Vector2 centered)
    {
        centered.Y -= 40;
        SpriteBatch.DrawRectangleVec(Color.Black, centered + new Vector2(-300, 0), new Vector2(600, 10));
        centered.Y -= 10;
    }

    /// <summary>
    /// Callback given to `UnitPickerScreen`; it only changes the unit brush and does not touch the
    /// map.
    /// </summary>
    private void OnSelectedUnitPicked(UnitType unit)
    {
        this.selectedUnit = unit;
    }
}
