/*
 * Draws the mission map in layers and holds the screen's debug, camera-focus, background,
 * reinforcement and objective HUD helpers. DrawMissionLayers draws the backdrop, hive bases and
 * spire fields first. It then builds one list of water quads and reuses it for the water mask, the
 * animated surface, the edges and the optional light canvas. The mask must be rendered into the
 * map grid before the water shader reads it from texture slot 5. Water and roads choose atlas
 * cells from a six-bit mask of matching neighbours, and PickVariantIndex hashes a hex so its
 * decorative variant stays fixed. Trees go to the caller's sprite sink, and DrawSortedSprites
 * orders sprites by layer, then by descending sprite key, then by sub-layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed partial class MissionScreen : IScreen
{
    public static void DrawMissionLayers(
        SpriteSource addSprite,
        BattleState state,
        List<Tree> trees, Maybe<CachedCanvas> lightCanvas, Maybe<Vector2> focus, Maybe<Tuple<Texture, Vector2>> borderOverlay)
    {
        // Hive hexes are collected before anything is drawn, and hive bases go right after the
        // backdrop, so every later layer is drawn over them.
        List<Hex> hiveHexes = CollectHiveHexes(state);
        SpriteBatch.DrawTextureAt(GetRules().Backdrop, Vector2.Zero);
        TextureSprite waterMask;
        // Each SaveState block restores shader, texture slots and target when it is disposed, so
        // state set for one layer never leaks into the next; slot 3 carries the hex mask for the
        // masked shader in most passes.
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
            SpriteBatch.SetTextureSlot(3, GetRules().HexMask);
            foreach (Hex hex in hiveHexes)
            {
                // Subtracting half the sprite size centres the texture on the hex's screen
                // position.
                SpriteBatch.DrawTextureAt(
                    GameAccessors.GetSpriteSheets().TerrainArt.HiveBase,
                    HexToScreen(hex) - GameAccessors.GetSpriteSheets().TerrainArt.HiveBase.Size / 2);
            }
        }

        using (SpriteBatch.SaveState())
        {
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
            SpriteBatch.SetTextureSlot(3, GetRules().HexMask);
            foreach (Hex hex in GameConstants.FallbackBounds)
            {
                if (state.GetTerrainAt(hex) == Terrain.SpireField)
                {
                    Texture[] textures = GameAccessors.GetSpriteSheets().TerrainArt.SpireTextures;
                    // PickVariantIndex depends only on the hex and the array length, so a spire
                    // field keeps the same texture every frame.
                    Texture texture = textures[PickVariantIndex(hex, textures.Length)];
                    SpriteBatch.DrawTextureAt(texture, HexToScreen(hex) - texture.Size / 2);
                }
            }
        }

        // Sorted once by the DelegateCache.Instance.FlipHex key and reused by the water, steam,
        // road and light passes, so they all visit hexes in the same order.
        Hex[] spacesInDrawOrder = GameConstants.FallbackBounds.OrderBy(DelegateCache.Instance.FlipHex).ToArray();

        // The optional border overlay is drawn after the spires and before any water.
        if (borderOverlay.HasValue())
        {
            SpriteBatch.DrawTextureAt(borderOverlay.GetValue().Item1, borderOverlay.GetValue().Item2);
        }

        // Each water hex adds one entry holding its screen position, size and atlas source; the
        // list is filled once here and read by the mask, surface, edge and light passes.
        List<Triangle> waterTriangles = new List<Triangle>();
        foreach (Hex hex in spacesInDrawOrder)
        {
            if (TerrainExtensions.IsWater(state.GetTerrainAt(hex)))
            {
                Vector2 atlasOrigin = new Vector2(0f, 1610f);
                Vector2 atlasStep = new Vector2(272f, -230f);
                // Bits 0x01 to 0x20 record which of the six neighbours, in the order (1,0), (0,1),
                // (-1,1), (-1,0), (0,-1), (1,-1), are also water, giving a value from 0 to 63 that
                // picks one of 64 atlas cells.
                int adjacencyFlags = 0;
                if (TerrainExtensions.IsWater(state.GetTerrainAt(hex + new Hex(1, 0))))
                {
                    adjacencyFlags |= 0x01;
                }
                if (TerrainExtensions.IsWater(state.GetTerrainAt(hex + new Hex(0, 1))))
                {
                    adjacencyFlags |= 0x02;
                }
                if (TerrainExtensions.IsWater(state.GetTerrainAt(hex + new Hex(-1, 1))))
                {
                    adjacencyFlags |= 0x04;
                }
                if (TerrainExtensions.IsWater(state.GetTerrainAt(hex + new Hex(-1, 0))))
                {
                    adjacencyFlags |= 0x08;
                }
                if (TerrainExtensions.IsWater(state.GetTerrainAt(hex + new Hex(0, -1))))
                {
                    adjacencyFlags |= 0x10;
                }
                if (TerrainExtensions.IsWater(state.GetTerrainAt(hex + new Hex(1, -1))))
                {
                    adjacencyFlags |= 0x20;
                }
                Vector2 size = new Vector2(136f, 154f);
                // The position is the top-left corner of a 136 by 154 cell centred on the hex.
                Vector2 position = HexToScreen(hex) - 0.5f * size;
                // The flags index an eight-column grid: column flags % 8 steps right by 272 and
                // row flags / 8 steps up by 230 from y 1610. Example: flags 13 give column 5, row
                // 1, so the source is (1360, 1380); flags 0 give (0, 1610).
                Vector2 source = atlasOrigin + new Vector2(adjacencyFlags % 8 * atlasStep.X, adjacencyFlags / 8 * atlasStep.Y);
                // Triangle receives position, size and source, and its PointA, PointB and PointC
                // are later passed to DrawTextureFromSource in that same order.
                waterTriangles.Add(new Triangle(position, size, source));
            }
        }

        // Both branches render a mask into the map grid and assign waterMask; the shaded style
        // marks shadowed forest, the other style marks the land touching water.
        if (GetRules().ShoreStyle == ShoreStyle.Shaded)
        {
            HexSet shadedHexes = new HexSet();
            foreach (Hex hex in GameConstants.FallbackBounds)
            {
                Terrain hexTerrain = state.GetTerrainAt(hex);
                if (hexTerrain == Terrain.Forest || hexTerrain == Terrain.LightForest)
                {
                    // Only Forest or LightForest hexes whose (0,-1) or (1,-1) neighbour is water
                    // get a shadow.
                    if (TerrainExtensions.IsWater(state.GetTerrainAt(hex + new Hex(0, -1))) || TerrainExtensions.IsWater(state.GetTerrainAt(hex + new Hex(1, -1))))
                    {
                        shadedHexes.Add(hex);
                    }
                }
            }
            RenderBridge.PushDebugGroup(ResourceStrings.DecodeString(604510282));
            // The grid is resized to the current screen size before rendering, so the mask lines
            // up with the screen coordinates from HexToScreen.
            GetMapGrid().Resize(InputHelper.ScreenSize);
            // RenderWithClear returns the target cleared to black; shadows, then the water quads,
            // are drawn into it.
            waterMask = GetMapGrid().RenderWithClear(Color.Black);
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.SetTarget(waterMask);
                Texture[] shadows = GameAccessors.GetSpriteSheets().EffectArt.ShoreShadows;
                // Read right to left on a unit quad: shift by -0.5 to centre it, scale to the
                // texture size, then the per-hex transform moves it to the hex centre.
                Matrix4 shadowTransform = Matrix4.Scale(shadows[0].Size.ToVector3(1f)) * Matrix4.Translation(new Vector2(-0.5f, -0.5f));
                int shadowIndex = 0;
                foreach (Hex hex in shadedHexes)
                {
                    Matrix4 transform = Matrix4.Translation(HexToScreen(hex)) * shadowTransform;
                    // Shadows cycle in visiting order: the first shadowed hex uses shadows[0], the
                    // second shadows[1], wrapping through the modulo, which needs at least one
                    // shadow texture.
                    SpriteBatch.DrawTextureTransformed(shadows[shadowIndex % shadows.Length], Color.White, transform);
                    shadowIndex++;
                }
            }
            RenderBridge.PopDebugGroup();
        }
        else
        {
            HexSet waterHexes = new HexSet();
            HexSet shoreHexes = new HexSet();
            foreach (Hex hex in GameConstants.FallbackBounds)
            {
                if (TerrainExtensions.IsWater(state.GetTerrainAt(hex)))
                {
                    waterHexes.Add(hex);
                    // Every hex in the radius-1 ring around a water hex is collected, water or
                    // not; Exclude below removes the water hexes, leaving only land that touches
                    // water.
                    shoreHexes.UnionWith(Hex.EnumerateRing(hex, 1));
                }
            }
            shoreHexes.Exclude(waterHexes);
            RenderBridge.PushDebugGroup(ResourceStrings.DecodeString(604510633));
            GetMapGrid().Resize(InputHelper.ScreenSize);
            waterMask = GetMapGrid().RenderWithClear(Color.Black);
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.SetTarget(waterMask);
                Texture shoreTexture = GameAccessors.GetSpriteSheets().TerrainArt.ShoreTexture;
                Matrix4 shoreTransform = Matrix4.Scale(shoreTexture.Size.ToVector3(1f)) * Matrix4.Translation(new Vector2(-0.5f, -0.5f));
                foreach (Hex hex in shoreHexes)
                {
                    Matrix4 transform = Matrix4.Translation(HexToScreen(hex)) * shoreTransform;
                    SpriteBatch.DrawTextureTransformed(shoreTexture, Color.White, transform);
                }
            }
            RenderBridge.PopDebugGroup();
        }

        RenderBridge.PushDebugGroup(ResourceStrings.DecodeString(604510615));
        using (SpriteBatch.SaveState())
        {
            // The water quads are drawn with WaterMask into the same target as the shore or shadow
            // marks, so the finished mask holds both before the surface pass reads it.
            SpriteBatch.SetTarget(waterMask);
            // Even-coordinate rounding is switched off for these quad passes and comes back when
            // the block ends.
            SpriteBatch.DisableEvenCoordinateRounding();
            foreach (Triangle triangle in waterTriangles)
            {
                SpriteBatch.DrawTextureFromSource(GetRules().WaterMask, Color.White, triangle.PointA, triangle.PointB, triangle.PointC);
            }
        }
        RenderBridge.PopDebugGroup();

        RenderBridge.PushDebugGroup(ResourceStrings.DecodeString(604510705));
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.DisableEvenCoordinateRounding();
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().WaterShader);
            SpriteBatch.SetTextureSlot(1, GetRules().WaterNoise);
            SpriteBatch.SetSampler(1, BlendMode.Wrap);
            SpriteBatch.SetTextureSlot(2, GetRules().WaterGradient);
            SpriteBatch.SetTextureSlot(3, GetRules().HexMask);
            SpriteBatch.SetTextureSlot(4, GetRules().WaterDetail);
            // Slot 5 exposes the mask built above, so this pass relies on the mask passes having
            // already run in this call.
            SpriteBatch.SetTextureSlot(5, waterMask.Texture);
            // Texture coordinates are scaled by screen size over noise size, so the noise, sampled
            // with wrap from slot 1, tiles across the screen instead of stretching.
            SpriteBatch.SetTexCoord(InputHelper.ScreenSize.ToVector2() / GetRules().WaterNoise.Size);
            // The red channel carries a counter that loops every 25 seconds; green and blue stay 0
            // unless a ripple focus is set below.
            Color waterParameters = new Color(Time.GetLoopingCounter(SimTime.FromSeconds(25d)), 0f, 0f, 1f);
            // The ripple shows only when a focus point exists and neither Highlight nor Overlay is
            // set; otherwise slot 6 gets the blank texture in place of a ripple frame.
            if (focus.HasValue() && !GetRules().Highlight.HasValue() && !GetRules().Overlay.HasValue())
            {
                int rippleCount = GameAccessors.GetSpriteSheets().EffectArt.RippleFrames.Length;
                // The loop period is frame count / 30 seconds, and the counter is scaled by the
                // frame count, so frames advance thirty times a second. Example: 15 frames loop
                // every 0.5 seconds.
                int rippleFrame = (int)(rippleCount * Time.GetLoopingCounter(SimTime.FromSeconds(rippleCount / 30f)));
                SpriteBatch.SetTextureSlot(6, GameAccessors.GetSpriteSheets().EffectArt.RippleFrames[rippleFrame]);
                // The focus is packed as a fraction of the screen, x over ScreenWidth and y over
                // FullScreenHeight. Example: focus (960, 540) on a 1920 by 1080 screen gives G 0.5
                // and B 0.5.
                waterParameters.G = focus.GetValue().X / InputHelper.ScreenWidth;
                waterParameters.B = focus.GetValue().Y / InputHelper.FullScreenHeight;
            }
            else
            {
                SpriteBatch.SetTextureSlot(6, GameAccessors.GetSpriteSheets().BlankTexture);
            }
            foreach (Triangle triangle in waterTriangles)
            {
                SpriteBatch.DrawTextureFromSource(GetRules().WaterSurface, waterParameters, triangle.PointA, triangle.PointB, triangle.PointC);
            }
        }
        RenderBridge.PopDebugGroup();

        RenderBridge.PushDebugGroup(ResourceStrings.DecodeString(604510679));
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.DisableEvenCoordinateRounding();
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
            SpriteBatch.SetTextureSlot(3, GetRules().HexMask);
            foreach (Triangle triangle in waterTriangles)
            {
                // The edge pass reuses the same quads and atlas sources as the surface and draws
                // them with the masked shader.
                SpriteBatch.DrawTextureFromSource(GetRules().WaterEdge, Color.White, triangle.PointA, triangle.PointB, triangle.PointC);
            }
        }
        RenderBridge.PopDebugGroup();

        RenderBridge.PushDebugGroup(ResourceStrings.DecodeString(604510523));
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.DisableEvenCoordinateRounding();
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
            SpriteBatch.SetTextureSlot(3, GetRules().HexMask);
            foreach (Hex hex in spacesInDrawOrder)
            {
                if (state.GetTerrainAt(hex) == Terrain.WaterSteam)
                {
                    // A per-hex pick between two steam animations, so neighbouring steam hexes can
                    // show different sequences.
                    Texture[] textures = PickVariantIndex(hex, 2) == 0
                        ? GameAccessors.GetSpriteSheets().TerrainArt.SteamFramesA
                        : GameAccessors.GetSpriteSheets().TerrainArt.SteamFramesB;
                    int frame = (int)(textures.Length * Time.GetLoopingCounter(SimTime.FromSeconds(textures.Length / 30f)));
                    // Steam frames are placed at a fixed offset from the hex centre rather than
                    // centred by their size.
                    SpriteBatch.DrawTextureAt(textures[frame], HexToScreen(hex) + new Vector2(-38f, -20f));
                }
            }
        }
        RenderBridge.PopDebugGroup();

        // Draw roads
        RenderBridge.PushDebugGroup(ResourceStrings.DecodeString(604510501));
        // Roads use their own shader, with the road shadow atlas in slot 1 and road noise in slot
        // 2.
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.DisableEvenCoordinateRounding();
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().RoadShader);
            SpriteBatch.SetTextureSlot(1, GetRules().RoadShadows.Atlas);
            SpriteBatch.SetTextureSlot(2, GetRules().RoadNoise);
            SpriteBatch.SetTextureSlot(3, GetRules().HexMask);
            foreach (Hex hex in spacesInDrawOrder)
            {
                if (state.GetTerrainAt(hex) == Terrain.Road)
                {
                    // The bit layout is the same six-neighbour layout as the water mask, but it
                    // tests for Road.
                    int adjacencyFlags = 0;
                    if (state.GetTerrainAt(hex + new Hex(1, 0)) == Terrain.Road)
                    {
                        adjacencyFlags |= 0x01;
                    }
                    if (state.GetTerrainAt(hex + new Hex(0, 1)) == Terrain.Road)
                    {
                        adjacencyFlags |= 0x02;
                    }
                    if (state.GetTerrainAt(hex + new Hex(-1, 1)) == Terrain.Road)
                    {
                        adjacencyFlags |= 0x04;
                    }
                    if (state.GetTerrainAt(hex + new Hex(-1, 0)) == Terrain.Road)
                    {
                        adjacencyFlags |= 0x08;
                    }
                    if (state.GetTerrainAt(hex + new Hex(0, -1)) == Terrain.Road)
                    {
                        adjacencyFlags |= 0x10;
                    }
                    if (state.GetTerrainAt(hex + new Hex(1, -1)) == Terrain.Road)
                    {
                        adjacencyFlags |= 0x20;
                    }
                    int spriteVariantIndex = PickVariantIndex(hex, GetRules().RoadVariantCount);
                    // RoadShapeIndices maps the 0–63 mask to a shape index, and a mask with no
                    // entry falls back to 0. Example: road neighbours at (1,0) and (-1,0) give
                    // mask 0x01 | 0x08 = 9.
                    int roadVariantIndex = MaybeExtensions.GetMaybe(GameAccessors.GetWeaponProfiles().RoadShapeIndices, adjacencyFlags).GetValueOrDefault(0);
                    // Roads.Get takes the shape index together with the hashed variant index,
                    // which lies in 0 to RoadVariantCount - 1.
                    SpriteInfo roadVariant = GetRules().Roads.Get(roadVariantIndex, spriteVariantIndex);
                    Vector2 textureOffsetPosition = HexToScreen(hex) - 0.5f * roadVariant.Size;
                    SpriteBatch.DrawTextureFromSource(roadVariant.Sprite, Color.White, textureOffsetPosition, roadVariant.Size, roadVariant.Position);
                }
            }
        }
        RenderBridge.PopDebugGroup();

        // Draw foliage
        RenderBridge.PushDebugGroup(ResourceStrings.DecodeString(604510484));
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.DisableEvenCoordinateRounding();
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
            SpriteBatch.SetTextureSlot(3, GetRules().HexMask);
            // Forest picks a hashed variant, while light forest picks by GetRoadShape, so its look
            // follows the neighbouring terrain rather than the hash.
            foreach (Hex hex in GameConstants.FallbackBounds)
            {
                Terrain hexTerrain = state.GetTerrainAt(hex);
                if (hexTerrain == Terrain.Forest)
                {
                    SpriteInfo[] variants = GetRules().ForestSprites;
                    int chosenIndex = PickVariantIndex(hex, variants.Length);
                    SpriteInfo treeFoliage = variants[chosenIndex];
                    // The -512,-512 offset plus the sprite's Origin is the same placement formula
                    // that DrawTrees and DrawSortedSprites use for atlas sprites.
                    SpriteBatch.DrawTextureFromSource(
                        treeFoliage.Sprite,
                        Color.White,
                        HexToScreen(hex) + new Vector2(-512f, -512f) + treeFoliage.Origin,
                        treeFoliage.Size,
                        treeFoliage.Position);
                }
                else if (hexTerrain == Terrain.LightForest)
                {
                    Orientation kind = GetRoadShape(state, hex);
                    SpriteInfo sprite;
                    if (kind == Orientation.Horizontal)
                    {
                        sprite = GetRules().LightForestHorizontal;
                    }
                    else if (kind == Orientation.Vertical)
                    {
                        sprite = GetRules().LightForestVertical;
                    }
                    else
                    {
                        sprite = GetRules().LightForestPlain;
                    }
                    SpriteBatch.DrawTextureFromSource(
                        sprite.Sprite,
                        Color.White,
                        HexToScreen(hex) + new Vector2(-512f, -512f) + sprite.Origin,
                        sprite.Size,
                        sprite.Position);
                }
            }
        }
        RenderBridge.PopDebugGroup();

        // While the debug key is held the trees are not queued, so the ground layers show without
        // them.
        if (!IsDebugKeyDown())
        {
            foreach (Tree tree in trees)
            {
                // Trees are not drawn here; they are handed to addSprite so the caller can sort
                // them with the other sprites.
                addSprite.Invoke(SortableSprite.ForCard(tree.Layer, tree.Element, tree.Position));
            }
        }

        // The light pass runs only when a canvas is given: it clears the canvas to transparent,
        // fills it with 0xFFF1D9 at 62% alpha, then adds water and road light.
        if (lightCanvas.HasValue())
        {
            using (SpriteBatch.SaveState())
            {
                SpriteBatch.SetTarget(lightCanvas.GetValue().RenderWithClear(Color.Transparent));
                Color lightColor = Color.FromHex(0xFFF1D9);
                SpriteBatch.DrawRectangleVec(lightColor.WithAlpha(0.62f), Vector2.Zero, lightCanvas.GetValue().GetSize().ToVector2());
                SpriteBatch.SetShader(GameAccessors.GetSlotTable().LightShader);
                foreach (Triangle triangle in waterTriangles)
                {
                    // Position and size are divided by two when drawn into the light canvas, as
                    // the road pass below also does.
                    SpriteBatch.DrawTextureSubRegion(GetRules().WaterSurface, lightColor, triangle.PointA / 2, triangle.PointB / 2, triangle.PointC, triangle.PointB);
                }
                foreach (Hex hex in spacesInDrawOrder)
                {
                    if (state.GetTerrainAt(hex) == Terrain.Road)
                    {
                        // The road mask and variant are computed exactly as in the road pass, so
                        // the RoadShadows sprite matches the road drawn at that hex.
                        int adjacencyFlags = 0;
                        if (state.GetTerrainAt(hex + new Hex(1, 0)) == Terrain.Road)
                        {
                            adjacencyFlags |= 0x01;
                        }
                        if (state.GetTerrainAt(hex + new Hex(0, 1)) == Terrain.Road)
                        {
                            adjacencyFlags |= 0x02;
                        }
                        if (state.GetTerrainAt(hex + new Hex(-1, 1)) == Terrain.Road)
                        {
                            adjacencyFlags |= 0x04;
                        }
                        if (state.GetTerrainAt(hex + new Hex(-1, 0)) == Terrain.Road)
                        {
                            adjacencyFlags |= 0x08;
                        }
                        if (state.GetTerrainAt(hex + new Hex(0, -1)) == Terrain.Road)
                        {
                            adjacencyFlags |= 0x10;
                        }
                        if (state.GetTerrainAt(hex + new Hex(1, -1)) == Terrain.Road)
                        {
                            adjacencyFlags |= 0x20;
                        }
                        int clicheIndex = PickVariantIndex(hex, GetRules().RoadVariantCount);
                        int variant = MaybeExtensions.GetMaybe(GameAccessors.GetWeaponProfiles().RoadShapeIndices, adjacencyFlags).GetValueOrDefault(0);
                        SpriteInfo texture = GetRules().RoadShadows.Get(variant, clicheIndex);
                        Vector2 centeredTextureOffset = HexToScreen(hex) - 0.5f * texture.Size;
                        SpriteBatch.DrawTextureSubRegion(texture.Sprite, lightColor, centeredTextureOffset / 2, texture.Size / 2, texture.Position, texture.Size);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Highlight is drawn at HighlightAlpha and Overlay at full white, each stepping frames thirty
    /// times a second over the bottom bounds; when both are set, both draw, highlight first.
    /// </summary>
    public static void DrawSelectionEffects()
    {
        if (GetRules().Highlight.HasValue())
        {
            int highlightFrames = GetRules().Highlight.GetValue().Frames.Length;
            int frame = (int)(highlightFrames * Time.GetLoopingCounter(SimTime.FromSeconds(highlightFrames / 30f)));
            GetRules().Highlight.GetValue().DrawFrame(frame, Color.White.WithAlpha(GetRules().HighlightAlpha), Vector2.Zero, 1f, InputHelper.GetBottomBounds());
        }
        if (GetRules().Overlay.HasValue())
        {
            int overlayFrames = GetRules().Overlay.GetValue().Frames.Length;
            int frame = (int)(overlayFrames * Time.GetLoopingCounter(SimTime.FromSeconds(overlayFrames / 30f)));
            GetRules().Overlay.GetValue().DrawFrame(frame, Color.White, Vector2.Zero, 1f, InputHelper.GetBottomBounds());
        }
    }

    private static int PickVariantIndex(Hex hex, int size)
    {
        // The hex's hash code is passed through Scramble and reduced modulo size, so the result
        // depends only on the hex and the size, and repeats for every call with the same pair.
        return Utility.Modulo((int)Utility.Scramble((ulong)hex.GetHashCode()), size);
    }

    private static Orientation GetRoadShape(BattleState state, Hex forest)
    {
        // Horizontal is tested first, so light forest open on both axes counts as horizontal; Both
        // is returned only when neither pair of opposite neighbours is open.
        if (IsOpenForRoad(state, forest + new Hex(-1, 0)) && IsOpenForRoad(state, forest + new Hex(1, 0)))
        {
            return Orientation.Horizontal;
        }
        if (IsOpenForRoad(state, forest + new Hex(0, -1)) && IsOpenForRoad(state, forest + new Hex(0, 1)))
        {
            return Orientation.Vertical;
        }
        return Orientation.Both;
    }

    private static bool IsOpenForRoad(BattleState state, Hex hex)
    {
        // Only Ground and Road count as open.
        Terrain terrain = state.GetTerrainAt(hex);
        return terrain == Terrain.Ground || terrain == Terrain.Road;
    }

    public static void DrawTrees(BattleState state, IEnumerable<Tree> trees)
    {
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.DisableEvenCoordinateRounding();
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().MaskedShader);
            SpriteBatch.SetTextureSlot(3, GetRules().HexMask);
            // These trees are drawn right away with the masked shader rather than going through
            // the sorted sprite path.
            foreach (Tree tree in trees)
            {
                SpriteBatch.DrawTextureFromSource(tree.Element.Sprite, Color.White, tree.Position + new Vector2(-512f, -512f) + tree.Element.Origin, tree.Element.Size, tree.Element.Position);
            }
        }
        // TreeShade covers the screen from the origin and is drawn after the saved state is
        // restored, so it is not drawn with the masked shader set above.
        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().EffectArt.TreeShade, Vector2.Zero);
    }

    public static void DrawSortedSprites(IEnumerable<SortableSprite> sortableSprites, Maybe<Color> colorMask, Texture verticalTexture)
    {
        using (SpriteBatch.SaveState())
        {
            SpriteBatch.SetTextureSlot(3, GetRules().HexMask);
            // LINQ OrderBy is stable and each later sort becomes the primary key, so the final
            // order is by Layer, then by the descending GetSpriteY key, then by SubLayer.
            foreach (SortableSprite gfx in sortableSprites.OrderBy(d => d.SubLayer).OrderByDescending(DelegateCache.Instance.GetSpriteY).OrderBy(q => q.Layer))
            {
                // The shader is set again for every sprite because the glow and depth passes below
                // switch to the tint shader.
                Color color;
                // A colour mask draws every sprite with the tint shader in that one colour, and it
                // also suppresses the glow and depth passes.
                if (colorMask.HasValue())
                {
                    SpriteBatch.SetShader(GameAccessors.GetSlotTable().TintShader);
                    color = colorMask.GetValue();
                }
                else
                {
                    // Without a mask, each sprite uses its own Target shader, or the default
                    // shader when it has none, along with its own Tint.
                    SpriteBatch.SetShader(gfx.Target.GetValueOrDefault(GameAccessors.GetSlotTable().DefaultShader));
                    color = gfx.Tint;
                }
                // Slot 1 holds verticalTexture only for VerticalElement sprites not marked
                // KeepOnScreen; all other sprites get the white texture.
                bool useVerticalTexture = gfx.Layer == SortingLayer.VerticalElement && !gfx.KeepOnScreen;
                SpriteBatch.SetTextureSlot(1, useVerticalTexture ? verticalTexture : GameAccessors.GetSpriteSheets().WhiteTexture);
                if (gfx.Source.HasValue())
                {
                    // For atlas and transformed sprites, rounding follows the camera: on when
                    // zoomed, off otherwise; the bounds and fallback branches always switch it on.
                    if (GameLogic.GetCameraMode() == CameraMode.Zoomed)
                    {
                        SpriteBatch.EnableEvenCoordinateRounding();
                    }
                    else
                    {
                        SpriteBatch.DisableEvenCoordinateRounding();
                    }
                    SpriteBatch.DrawTextureFromSource(gfx.Image, color, gfx.BasePosition + new Vector2(-512f, -512f) + gfx.Source.GetValue().Origin, gfx.Source.GetValue().Size, gfx.Source.GetValue().Position);
                }
                else if (gfx.IsVisible)
                {
                    if (GameLogic.GetCameraMode() == CameraMode.Zoomed)
                    {
                        SpriteBatch.EnableEvenCoordinateRounding();
                    }
                    else
                    {
                        SpriteBatch.DisableEvenCoordinateRounding();
                    }
                    // Mirroring on X swaps the UVs, mirrors the anchor and pivot horizontally and
                    // flips the rotation sign, so a mirrored sprite turns as the mirror image of
                    // the plain one.
                    bool mirror = gfx.Flip == Mirror.X;
                    Vector2 offsetOffset = new Vector2(512f, 512f) - gfx.Image.DrawingOrigin;
                    if (mirror)
                    {
                        offsetOffset.X = gfx.Image.GetWidth() - offsetOffset.X;
                    }
                    Vector2 relativePosition = gfx.Origin - new Vector2(512f, 512f);
                    if (mirror)
                    {
                        relativePosition.X *= -1f;
                    }
                    // Read right to left on the unit quad: scale to image size, shift by
                    // -(offsetOffset + relativePosition), rotate about the origin, shift by
                    // relativePosition, scale uniformly by gfx.Scale, then move to BasePosition.
                    // The image point at offsetOffset + relativePosition is therefore the rotation
                    // pivot.
                    Matrix4 mat = Matrix4.Translation(gfx.BasePosition) * Matrix4.UniformScale(gfx.Scale) * Matrix4.Translation(relativePosition) * Matrix4.RotationZ(mirror ? gfx.Rotation : -gfx.Rotation) * Matrix4.Translation(-offsetOffset - relativePosition) * Matrix4.Scale(gfx.Image.Size.ToVector3(0f));
                    Bounds2 uvBounds = Bounds2.WithSize(0f, 0f, 1f, 1f);
                    if (mirror)
                    {
                        // Swapping the X bounds reverses the texture horizontally without changing
                        // the quad.
                        uvBounds.Min.X = 1f;
                        uvBounds.Max.X = 0f;
                    }
                    SpriteBatch.DrawTransformedSubTexture(gfx.Image, color, mat, uvBounds);
                    if (GetRules().GlowStrength > 0f && gfx.KeepOnScreen && !colorMask.HasValue())
                    {
                        SpriteBatch.SetShader(GameAccessors.GetSlotTable().TintShader);
                        // Glow applies only to KeepOnScreen sprites while GlowStrength is
                        // positive, and its alpha scales with the sprite's own alpha. Example:
                        // GlowStrength 0.5 and colour alpha 0.8 give a glow alpha of 0.4.
                        Color glow = Color.FromHex(0x131E1B).WithAlpha(GetRules().GlowStrength * color.A);
                        SpriteBatch.DrawTransformedSubTexture(gfx.Image, glow, mat, uvBounds);
                    }
                    if (gfx.Depth > 0f && !colorMask.HasValue())
                    {
                        SpriteBatch.SetShader(GameAccessors.GetSlotTable().TintShader);
                        // The overlay alpha is Depth × OverlayColor.A × colour alpha. Example:
                        // depth 0.5, overlay alpha 0.8 and colour alpha 1 give 0.4.
                        Color overlay = OverlayColor.WithAlpha(gfx.Depth * OverlayColor.A * color.A);
                        SpriteBatch.DrawTransformedSubTexture(gfx.Image, overlay, mat, uvBounds);
                    }
                }
                else if (gfx.Bounds.HasValue())
                {
                    SpriteBatch.EnableEvenCoordinateRounding();
                    // Sprites with bounds are stretched into those bounds.
                    SpriteBatch.DrawTextureInBounds(gfx.Image, color, gfx.Bounds.GetValue());
                }
                else
                {
                    SpriteBatch.EnableEvenCoordinateRounding();
                    // Sprites with no source, no visibility flag and no bounds are drawn at
                    // BasePosition with default rotation and their Flip.
                    SpriteBatch.DrawRotatedTexture(gfx.Image, color, gfx.BasePosition, default(QuarterRotations), gfx.Flip);
                }
            }
        }
    }

    private Vector2 GetUnitDrawPosition(Hex hex, List<Tuple<Unit, UnitAnimationState>> animationStates)
    {
        // A unit found in the session wins; only when none is there is the first animation state
        // whose unit stands on the hex used.
        Maybe<Unit> maybeUnit = session.FindUnitAt(hex);
        if (!maybeUnit.HasValue())
        {
            foreach (Tuple<Unit, UnitAnimationState> mix in animationStates)
            {
                if (mix.Item1.Location == hex)
                {
                    maybeUnit = mix.Item1;
                    break;
                }
            }
        }

        Vector2 position = HexToScreen(hex);
        if (maybeUnit.HasValue())
        {
            UnitTypeDefinition definition = UnitTypes.GetDefinition(maybeUnit.GetValue().Type);
            // Non-flipped helicopters have the definition's Armor value added to Y; other units,
            // and hexes with no unit, keep the plain hex position.
            if (definition.IsHelicopter() && !maybeUnit.GetValue().IsFlipped)
            {
                position.Y += definition.Armor;
            }
        }
        return position;
    }

    private void ShowDebugOverlay()
    {
        // Builds a region graph from the current map, prints a planning report for Team.Orange
        // over a dark panel, then labels the hexes each planned group covers.
        DebugContext2 debugText = new DebugContext2();
        MapGraph graph = MapGraph.Build(session.CurrentMission().GetMap());
        DebugVisualInfo.DrawRegions(graph.Regions.ToDictionary(a => a, DelegateCache.Instance.GetDebugColor));
        Color backgroundColor = Color.Black;
        // The panel is 800 wide, full height, black at 95% alpha.
        SpriteBatch.DrawRectangle(backgroundColor.WithAlpha(0.95f), 0f, 0f, 800f, InputHelper.FullScreenHeight);
        Bounds2 rect = InputHelper.GetBottomBounds();
        Vector2 debugTextOriginPosition = rect.TopLeft;
        // Text starts at the top-left of the bottom bounds, shifted by (40, -60).
        debugText.Position = debugTextOriginPosition.Translated(40f, -60f);
        debugText.Font = GameAccessors.GetFontSet().DebugFont;
        Action<string> scribble = debugText.PrintLine;
        Mission scenario = Missions.GetMission(Context.MissionId);
        Layout team = scenario.UnitsByTeam.For(Team.Blue);
        Layout team2 = scenario.UnitsByTeam.For(Team.Orange);
        // The plan is built from the mission data each time the overlay is drawn.
        PlanningState plan = SmartAntagonist.CreatePlan(scenario, Team.Orange, session.GetIsSecondPlayer());
        Color color = Color.Red;
        MapEntry profileValues = CampaignData.Campaign.GetEntry(scenario.MissionId);

        scribble(string.Format(ResourceStrings.DecodeString(604510470), profileValues.PrimaryName, profileValues.SecondaryName));
        scribble(string.Empty);
        scribble(ResourceStrings.DecodeString(604510566) + string.Join(ResourceStrings.DecodeString(604510540), team.Quantities.Select(DelegateCache.Instance.IntToText)));
        scribble(ResourceStrings.DecodeString(604510529) + string.Join(ResourceStrings.DecodeString(604510540), team2.Quantities.Select(a => a.ToString())));
        scribble(string.Empty);
        scribble(ResourceStrings.DecodeString(604510895));
        var stats = new Dictionary<ProductionKey, int>();
        foreach (PlannedUnitGroup job in plan.PlannedGroups)
        {
            foreach (UnitType unitType in job.UnitTypes)
            {
                ProductionKey category = SmartPlanner.GetUnitCategory(unitType);
                // Counts planned units per production category, and a category seen for the first
                // time starts from 0.
                stats[category] = MaybeExtensions.GetMaybe(stats, category).GetValueOrDefault(0) + 1;
            }
        }
        foreach (KeyValuePair<ProductionKey, int> stat in stats)
        {
            scribble(string.Format(ResourceStrings.DecodeString(604510874), stat.Value, stat.Key));
        }
        scribble(string.Empty);
        // The index rises for every group, including groups with no units, so each letter stays
        // tied to the group's position in PlannedGroups even when nothing is printed for it.
        int initialPlanGroupIndex = 0;
        var visitsToDebugStringsAccumulation = new Dictionary<Hex, string>();
        foreach (PlannedUnitGroup group in plan.PlannedGroups)
        {
            // GetRegionLetter turns 0 into "A", 1 into "B" and so on.
            string initialPlanGroupString = GetRegionLetter(initialPlanGroupIndex);
            if (group.UnitTypes.Length != 0)
            {
                scribble(string.Format(ResourceStrings.DecodeString(604510855), initialPlanGroupString, group.Role, group.Name));
                foreach (UnitType unit in group.UnitTypes)
                {
                    UnitTypeDefinition unitTypeReporter = UnitTypes.GetDefinition(unit);
                    scribble(string.Format(ResourceStrings.DecodeString(604510962), unitTypeReporter.Strength, unit));
                }
                scribble(string.Empty);
            }
            {
                IEnumerable<Hex> all;
                List<MapGraphRegion> regions = graph.RegionsNear(group.Placement);
                // Each unordered pair of nearby regions is checked once, because j starts after i,
                // and a translucent red line joins the centres of neighbouring regions.
                for (int i = 0; i < regions.Count; i++)
                {
                    for (int j = i + 1; j < regions.Count; j++)
                    {
                        MapGraphRegion regionA = regions[i];
                        MapGraphRegion regionB = regions[j];
                        if (regionA.Neighbours.Contains(regionB))
                        {
                            SpriteBatch.DrawLine(HexToScreen(regionA.Center), HexToScreen(regionB.Center), 20f, color.WithAlpha(0.4f));
                        }
                    }
                }
                // With zero or one nearby region the group's own placement hexes are labelled;
                // otherwise only the region centres are.
                if (regions.Count <= 1)
                {
                    all = group.Placement;
                }
                else
                {
                    all = regions.Select(a => a.Center);
                }
                foreach (Hex hex in all)
                {
                    // Letters accumulate per hex, so a hex covered by groups A and C reads "AC".
                    visitsToDebugStringsAccumulation[hex] = MaybeExtensions.GetMaybe(visitsToDebugStringsAccumulation, hex).GetValueOrDefault(string.Empty) + initialPlanGroupString;
                }
            }
            initialPlanGroupIndex++;
        }
        DebugVisualInfo.DrawHexTexts(visitsToDebugStringsAccumulation, color, 90f, 0f);
        // When IsDebugOverlay is set, the frame is read back from the screen canvas, flipped
        // vertically and saved as a PNG named from the mission's two names, after the output
        // directory is created.
        if (IsDebugOverlay)
        {
            // Flush comes first so pending sprite draws reach the texture before its pixels are
            // read.
            SpriteBatch.Flush();
            PixelImage snapshot = RenderBridge.ReadTexturePixels(GameLogic.Instance.ScreenCanvas.TakeTarget(true).Texture);
            System.IO.Directory.CreateDirectory(ResourceStrings.DecodeString(604510942));
            string baseFileName = string.Format(ResourceStrings.DecodeString(604510916), profileValues.PrimaryName, profileValues.SecondaryName);
            snapshot.FlipVertical();
            snapshot.SavePng(baseFileName);
        }
    }

    private void ApplyCameraFocus(CameraFocus newFocus)
    {
        // The comparison uses the pending focus if one is queued, else the current view, so
        // several changes in one frame are compared against the latest request.
        CameraFocus previousFocus = PendingView.GetValueOrDefault(GetView());
        // The focus-change sound plays only when the screen, unit id or unit type differs, but the
        // new focus is stored either way.
        if (previousFocus.GetScreen() != newFocus.GetScreen()
            || previousFocus.GetUnitId() != newFocus.GetUnitId()
            || previousFocus.GetUnitType() != newFocus.GetUnitType())
        {
            Audio.PlayOnce(GameAccessors.GetSoundBank().Sounds.Interface.FocusChange);
        }
        PendingView = newFocus;
    }

    private void ResetCameraFocus()
    {
        // Resetting goes through ApplyCameraFocus, so it can also play the sound.
        ApplyCameraFocus(CameraFocus.CreateNone());
    }

    public static void SetTierBackground(DetailLevel detailLevel, Difficulty difficulty)
    {
        // Each detail level and difficulty pair maps to one background; any value outside Low/High
        // or the four difficulties throws UnsupportedShapeException and leaves Background
        // unchanged.
        if (detailLevel == DetailLevel.Low)
        {
            if (difficulty == Difficulty.Easy)
            {
                GameLogic.Instance.Background = GameAccessors.GetWeaponProfiles().BackgroundLowEasy;
                return;
            }
            if (difficulty == Difficulty.Normal)
            {
                GameLogic.Instance.Background = GameAccessors.GetWeaponProfiles().BackgroundLowNormal;
                return;
            }
            if (difficulty == Difficulty.Hard)
            {
                GameLogic.Instance.Background = GameAccessors.GetWeaponProfiles().BackgroundLowHard;
                return;
            }
            if (difficulty == Difficulty.Expert)
            {
                GameLogic.Instance.Background = GameAccessors.GetWeaponProfiles().BackgroundLowExpert;
                return;
            }
            throw new UnsupportedShapeException();
        }
        if (detailLevel == DetailLevel.High)
        {
            if (difficulty == Difficulty.Easy)
            {
                GameLogic.Instance.Background = GameAccessors.GetWeaponProfiles().BackgroundHighEasy;
                return;
            }
            if (difficulty == Difficulty.Normal)
            {
                GameLogic.Instance.Background = GameAccessors.GetWeaponProfiles().BackgroundHighNormal;
                return;
            }
            if (difficulty == Difficulty.Hard)
            {
                GameLogic.Instance.Background = GameAccessors.GetWeaponProfiles().BackgroundHighHard;
                return;
            }
            if (difficulty == Difficulty.Expert)
            {
                GameLogic.Instance.Background = GameAccessors.GetWeaponProfiles().BackgroundHighExpert;
                return;
            }
            throw new UnsupportedShapeException();
        }
        throw new UnsupportedShapeException();
    }

    public static string GetRegionLetter(int index)
    {
        // Character code 65 is 'A', so index 0 gives "A" and 2 gives "C"; indices past 25 run into
        // the characters after 'Z'.
        return ((char)(65 + index)).ToString();
    }

    private void UpdateReinforcements(MissionObjective.DeliverUnitsData factionVictory)
    {
        DeckItemUnitTypeFilter victoryObjective = new DeckItemUnitTypeFilter();
        victoryObjective.Objective = factionVictory;
        // Takes the largest Blue deck quantity among items of the objective's type, counting an
        // item with no quantity as int.MaxValue, or 0 when no item matches.
        int additionalUnitCount = Utility.MaxOrNone(
            session.CurrentMission().UnitsByTeam.For(Team.Blue).Items
                .Where(victoryObjective.IsDeckItemOfObjectiveType)
                .Select(f => f.Quantity.GetValueOrDefault(int.MaxValue))).GetValueOrDefault(0);
        // Units still deployable are that quantity minus those already deployed, floored at 0.
        // Example: quantity 3 with 1 deployed gives 2.
        int count = Math.Max(0, additionalUnitCount - MaybeExtensions.GetMaybe(session.teamStates.For(Team.Blue).DeployedCounts, victoryObjective.Objective.Type).GetValueOrDefault(0));
        int count2 = session.GetUnits().Where(victoryObjective.IsObjectiveUnitTypeMatch).Count();
        // When remaining plus existing matching units fall below the objective count less
        // TurnIndex, the selected team switches to orange. Example: 2 + 1 = 3 against Count 5 and
        // TurnIndex 1 gives 3 < 4, so it switches.
        if (count + count2 < victoryObjective.Objective.Count - TurnIndex)
        {
            SelectedTeam = Team.Orange;
        }
    }

    /// <summary>
    /// Wraps a hex set so ContainsHex can serve as a membership predicate.
    /// </summary>
    private sealed class HexFilter
    {
        public ChainedSet<Hex> hexes;

        internal bool ContainsHex(Hex hex)
        {
            return hexes.Contains(hex);
        }
    }

    private sealed class DebugClickContext
    {
        public Hex fromHex;
        public Hex toHex;
        public DebugContext owner;

        /// <summary>
        /// Blocks the edge between the two hexes on the current map while the owner is active, and
        /// unblocks it otherwise.
        /// </summary>
        internal void ApplyEdgeChange()
        {
            if (owner.IsActive)
            {
                owner.Handlers.Session.CurrentMission().GetMap().BlockEdge(fromHex, toHex);
                return;
            }
            owner.Handlers.Session.CurrentMission().GetMap().UnblockEdge(fromHex, toHex);
        }
    }

    /// <summary>
    /// The Show methods fill the header text, detail text and current and target values;
    /// DrawObjectiveHeader draws the control-point panel and its markers.
    /// </summary>
    private sealed class ObjectiveHudContext
    {
        public bool useAlternateLayout;
        public string headerText;
        public string detailText;
        public int currentValue;
        public int targetValue;
        public MissionScreen screen;

        internal void DrawObjectiveHeader(MissionObjective.ControlPointsData objective)
        {
            if (useAlternateLayout)
            {
                // The alternate layout sits 32 lower, at 1966 instead of 1934, and spaces its
                // markers 102 apart instead of 100.
                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Hud.ObjectivePanel.AlternateFrame, new Vector2(108f, 1966f));
            }
            else
            {
                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Hud.ObjectivePanel.Frame, new Vector2(108f, 1934f));
            }
            headerText = objective.Contested ? ResourceStrings.DecodeString(604530752) : ResourceStrings.DecodeString(604530805);
            // Only owned points get a marker, and its slot comes from the point's index, so an
            // unowned point leaves a gap.
            for (int index = 0; index < screen.session.controlPoints.Length; index++)
            {
                if (screen.session.controlPoints[index].Owner.HasValue())
                {
                    // The player's own team and any other owner get different markers, with
                    // separate art for each layout.
                    Texture marker = screen.session.controlPoints[index].Owner.GetValue() == screen.PlayerTeam
                        ? (useAlternateLayout ? GameAccessors.GetSpriteSheets().Hud.ObjectivePanel.AlternateOwnMarker : GameAccessors.GetSpriteSheets().Hud.ObjectivePanel.OwnMarker)
                        : (useAlternateLayout ? GameAccessors.GetSpriteSheets().Hud.ObjectivePanel.AlternateEnemyMarker : GameAccessors.GetSpriteSheets().Hud.ObjectivePanel.EnemyMarker);
                    Vector2 position = useAlternateLayout ? new Vector2(128f, 2004f) + new Vector2(index * 102, 0f) : new Vector2(128f, 1958f) + new Vector2(index * 100, 0f);
                    SpriteBatch.DrawTextureAt(marker, position);
                }
            }
        }

        internal void ShowKillObjective(MissionObjective.DestroySpecificEnemiesData objective)
        {
            ObjectiveFilterContext filter = new ObjectiveFilterContext();
            filter.Objective = objective;
            headerText = ResourceStrings.DecodeString(604531089);
            detailText = ResourceStrings.DecodeString(604531165);
            currentValue = screen.CountMatchingUnits();
            // The target counts orange deployment placements of the objective's unit type, while
            // the current value comes from CountMatchingUnits.
            targetValue = screen.session.CurrentMission().GetMap().GetDeployment(Team.Orange).Placements.Where(filter.IsObjectiveUnitType).Count();
        }

        internal void ShowUnitCountObjective(MissionObjective.DeliverUnitsData objective)
        {
            headerText = ResourceStrings.DecodeString(604531147);
            detailText = ResourceStrings.DecodeString(604530971);
            // Progress for the deliver objective is the turn index, measured against the
            // objective's count.
            currentValue = screen.TurnIndex;
            targetValue = objective.Count;
        }

        internal void ShowTurnObjective(MissionObjective.TurnObjective objective)
        {
            headerText = ResourceStrings.DecodeString(604530945);
            detailText = ResourceStrings.DecodeString(604531043);
            // The turn objective shows 0 of 1 or 1 of 1, depending on whether the objective has
            // been declared.
            currentValue = screen.session.hasDeclaredObjective ? 1 : 0;
            targetValue = 1;
        }
    }

    private sealed class CapturePointContext
    {
        public ControlPoint controlPoint;

        /// <summary>
        /// Both predicates match by location only, against the stored control point.
        /// </summary>
        internal bool MatchesControlUnit(Unit unit)
        {
            return unit.Location == controlPoint.Location;
        }

        internal bool MatchesControlPoint(ControlPoint point)
        {
            return point.Location == controlPoint.Location;
        }
    }

    private sealed partial class TeamFilterContext
    {
        public Team Team;
        public MissionScreen Screen;
        public Func<Unit, bool> unitFilter;
    }
}
