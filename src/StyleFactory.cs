/*
 * Builds and draws interface pieces: buttons that change texture with hold and compatibility
 * state, a unit info panel that lists the unit's variant rows and reports which one the cursor is
 * over, pip-style health bars, outlined and width-fitted text, and digit counters. DrawText is the
 * shared text path for most of the other methods. It draws four offset copies in a ColorPair's
 * SecondColor, then the main text in its FirstColor. DrawUnitPanel reads the cursor position and
 * mouse delta during the call and returns its drag-and-drop results through out parameters and its
 * return value. The PlayHoverSound helpers fire only on the frame the cursor enters an area, by
 * comparing the current cursor position with the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class StyleFactory
{
    /// <summary>
    /// Each ColorPair is passed to DrawText, which fills the glyphs with FirstColor and draws the
    /// outline copies with SecondColor, so the second argument of each pair here is the outline
    /// colour.
    /// </summary>
    public static readonly ColorPair ActiveStyle = new ColorPair(Color.FromHex(15596796), Color.FromHex(13141));
    public static readonly ColorPair HighlightStyle = new ColorPair(Color.FromHex(13230819), Color.FromHex(13141));
    /// <summary>
    /// PlainStyle and GhostStyle use Transparent as their second colour, so DrawText still draws
    /// the four outline copies for them, but those copies cannot be seen.
    /// </summary>
    public static readonly ColorPair PlainStyle = new ColorPair(Color.FromHex(13141), Color.Transparent);
    public static readonly ColorPair GhostStyle = new ColorPair(Color.FromHex(8247), Color.Transparent);
    public static readonly ColorPair BorderStyle = new ColorPair(Color.FromHex(2553231), Color.FromHex(13141));
    public static readonly ColorPair SelectedStyle = new ColorPair(Color.FromHex(32599), Color.FromHex(13141));
    public static readonly ColorPair HeaderStyle = new ColorPair(Color.FromHex(4424673), Color.FromHex(1769557));
    public static readonly ColorPair FooterStyle = new ColorPair(Color.FromHex(12927), Color.FromHex(1769557));
    public static readonly ColorPair WarningStyle = new ColorPair(Color.FromHex(16765519), Color.FromHex(6029849));
    public static readonly ColorPair DangerStyle = new ColorPair(Color.FromHex(11429146), Color.FromHex(6029849));
    /// <summary>
    /// MutedStyle takes its fill from GameConstants.HighlightColor instead of a hex value, so it
    /// changes whenever that constant changes.
    /// </summary>
    public static readonly ColorPair MutedStyle = new ColorPair(GameConstants.HighlightColor, Color.Transparent);
    /// <summary>
    /// Returns a Button whose renderer picks one of three textures. It draws hover when
    /// isCompatible is false, and that check comes first, so hover wins even while the button is
    /// held. It draws background while held, and renderedBackground otherwise. Each texture is
    /// drawn at the Min corner of the bounds the Button passes to the renderer.
    /// </summary>
    public static Button MakeButton(Texture renderedBackground, Texture background, Texture hover, Vector2 startPos)
    {
        // The lambda reads renderedBackground.Size every time it is called, not once here.
        // Expanded(-1, -1) is then applied to the box that has the texture's size, so the hit area
        // differs from the drawn texture by that amount.
        Button.BoundsProvider bounds = () => Bounds2.WithSize(
                                                 startPos, renderedBackground.Size)
                                             .Expanded(
                                                 -1,
                                                 -1);
        return new Button
            {
                BoundsGetter = bounds,
                Renderer = delegate(Bounds2 bounds2, bool held, bool isCompatible)
                {
                    if (!isCompatible)
                    {
                        SpriteBatch.DrawTextureAt(
                            hover,
                            bounds2.Min);
                        return;
                    }

                    if (held)
                    {
                        SpriteBatch.DrawTextureAt(
                            background,
                            bounds2.Min);
                        return;
                    }

                    SpriteBatch.DrawTextureAt(
                        renderedBackground,
                        bounds2.Min);
                }
            };
    }

    /// <summary>
    /// Works like MakeButton, with two differences. The hit box is visibleBounds translated by
    /// offset, and every texture is drawn at offset itself rather than at the bounds the Button
    /// passes in. The texture order is compatibleDragging when not compatible, compatibleHover
    /// while held, and compatibleIdle otherwise.
    /// </summary>
    public static Button MakeButtonInBounds(
        Texture compatibleIdle,
        Texture compatibleHover,
        Texture compatibleDragging,
        Vector2 offset,
        Bounds2 visibleBounds)
    {
        Button.BoundsProvider bounds = () => visibleBounds.Translated(offset)
                                                          .Expanded(
                                                              -1,
                                                              -1);
        return new Button
            {
                BoundsGetter = bounds,
                Renderer = delegate(Bounds2 bounds2, bool held, bool isCompatible)
                {
                    if (!isCompatible)
                    {
                        SpriteBatch.DrawTextureAt(
                            compatibleDragging,
                            offset);
                        return;
                    }

                    if (held)
                    {
                        SpriteBatch.DrawTextureAt(
                            compatibleHover,
                            offset);
                        return;
                    }

                    SpriteBatch.DrawTextureAt(
                        compatibleIdle,
                        offset);
                }
            };
    }

    /// <summary>
    /// Draws one unit's panel with its variant rows and works out the drop target under the cursor.
    /// allHitArea receives the panel area including the rows. itemToAddTo receives the unit under
    /// the cursor, either a row's unit or else the panel's own unit, paired with a Y value; it is
    /// None when the cursor is outside the panel. dragState is an enum parameter, so the changes
    /// made to it below stay local to this call.
    /// </summary>
    public static bool DrawUnitPanel(
        UnitType unitType,
        Team targetingTeam,
        Team unitTeam,
        Mirror mirror,
        Vector2 topCenter,
        AbilityState dragState,
        int amountCollected,
        Maybe<int> requireAmount,
        bool isDiscardTray,
        float itemPadding,
        bool isActiveLevel,

        // Calculated Parameters
        out Bounds2 allHitArea,
        out Maybe<UnitAmount> itemToAddTo)
    {
        var isCompatible = false;

        // Once the required amount is met (for example 3 of 3, or 4 of 3), the panel counts as
        // compatible and is drawn as if nothing were being dragged. With no required amount it is
        // never compatible.
        if (requireAmount.HasValue()
            && amountCollected >= requireAmount.GetValue())
        {
            dragState = AbilityState.None;
            isCompatible = true;
        }

        // A discard tray also ignores the drag state. Forcing None here and above also makes the
        // final return value false for this call. itemToAddTo is still computed from the cursor.
        if (isDiscardTray)
        {
            dragState = AbilityState.None;
        }

        var data = UnitTypes.GetDefinition(unitType);

        var children = new List<UnitCount> { };

        // Consecutive equal entries of data.Variants are merged into one row with a count. Repeats
        // that are not adjacent stay separate rows, so [A, A, B, A] gives (A,2), (B,1), (A,1).
        // Suppressive units and the active-level layout get no rows at all.
        if (!data.IsSuppressive
            && !isActiveLevel)
        {
            foreach (var requireSide in data.Variants)
            {
                if (children.Count > 0
                    && children.Last()
                               .Unit
                    == requireSide)
                {
                    children.Last()
                            .Count++;
                }
                else
                {
                    children.Add(new UnitCount(requireSide, 1));
                }
            }
        }

        // The panel is 612 by 162, or 548 by 162 on the active level, a difference of 64.
        // contentOffset below also shifts by 64 on the active level.
        allHitArea = Bounds2.WithSize(
            topCenter,
            new Vector2(isActiveLevel ? 548 : 612, 162));

        if (children.Count > 0)
        {
            // Each row grows the area by lowering Min.Y: 16, plus one (140 + itemPadding) step per
            // row, plus one more itemPadding. With 2 rows and itemPadding 4 that is 16 + 144 * 2 +
            // 4 = 308.
            allHitArea.Min.Y -= 16 + (140 + itemPadding) * children.Count + itemPadding;
        }

        var childBounds = new Bounds2[children.Count];

        // Row i is 532 by 126 and sits 64 right of the panel's left edge. Its Min.Y is Top - 302 -
        // itemPadding, minus one (140 + itemPadding) step per earlier row. With itemPadding 4, row
        // 0 starts at Top - 306 and row 1 at Top - 450. Consecutive rows leave a gap of 14 +
        // itemPadding.
        for (var i = 0; i < children.Count; i++)
        {
            childBounds[i] = Bounds2.WithSize(
                allHitArea.Left + 64,
                allHitArea.Top - 302 - itemPadding - (140 + itemPadding) * i,
                532,
                126);
        }

        // Hit testing runs only while the cursor is inside the whole panel. The panel's own unit,
        // paired with the panel's Max.Y, is the default target until a row claims the cursor.
        if (allHitArea.Contains(InputHelper.GetCursorPosition()))
        {
            var hovering = false;
            var hoverDiscard = false;
            itemToAddTo = new UnitAmount(unitType, allHitArea.Max.Y);

            for (var i = 0; i < children.Count; i++)
            {
                var bounds = childBounds[i];
                // Each row's test box is stretched into the gaps. It gains 8 at Max.Y for the
                // first row and 5 for the others. At Min.Y it gains 16 + itemPadding for the last
                // row and 8 + itemPadding for the rest. Between two rows this fills 13 +
                // itemPadding of the 14 + itemPadding gap, so the stretched boxes never overlap
                // and at most one row claims the cursor.
                bounds.Max.Y += i == 0 ? 8 : 5;
                bounds.Min.Y -= i == children.Count - 1 ? 16 + itemPadding : 8 + itemPadding;

                // Plays the hover sound on the frame the cursor enters this row's stretched box.
                PlayHoverSound(bounds);

                if (bounds.Contains(InputHelper.GetCursorPosition()))
                {
                    hovering = true;
                    // The target reports the unstretched row's Max.Y; the stretched box is used
                    // only for testing.
                    itemToAddTo = new UnitAmount(
                        children[i]
                            .Unit,
                        childBounds[i]
                            .Max
                            .Y);
                }

                // Tests the previous cursor position, which is the current position minus the
                // mouse delta. This is set when the cursor was over any row on the previous frame.
                if (bounds.Contains(InputHelper.GetCursorPosition() - InputHelper.GetMouseDelta()))
                {
                    hoverDiscard = true;
                }
            }

            // Plays the sound when the cursor is now on the panel but outside every row, and it
            // has either just left a row or just entered the panel from outside. Entering a row is
            // already handled by PlayHoverSound in the loop.
            if (!hovering
                && (hoverDiscard
                    || !allHitArea.Contains(InputHelper.GetCursorPosition() - InputHelper.GetMouseDelta())))
            {
                Audio.PlayOnce(
                    GameAccessors.GetSoundBank()
                                 .Groups.InterfaceSounds.HoverSound);
            }
        }
        else
        {
            itemToAddTo = MaybeHelper.None;
        }

        var isOriginBoundary = dragState == AbilityState.Origin;

        // Compares the target's Kind with the panel's own unitType. While the cursor is over a row
        // whose unit differs, the panel frame does not show the dragged state; rows make their own
        // test further down.
        var isBeingDragged = dragState == AbilityState.Dragging
                             && itemToAddTo.HasValue()
                             && itemToAddTo.GetValue()
                                           .Kind
                             == unitType;

        // showEmpty is true whenever dragState is None, which includes the compatible and
        // discard-tray cases forced above. It halves the frame alpha and fades the names, images
        // and counters.
        var showEmpty = dragState == AbilityState.None;

        // The required-amount info is shown only while the requirement exists and is not yet met.
        var showRequiredInfo = requireAmount.HasValue() && !isCompatible;

        var allColor = showEmpty ? Color.White.WithAlpha(0.5f) : Color.White;
        {
            if (!isActiveLevel)
            {
                // The two frame families are placed differently. With rows, the chosen texture is
                // stretched over the whole area expanded by 6, so it also spans the rows. Without
                // rows, it is drawn at its own size with its corner at Min offset by (-6, -6). No
                // frame is drawn on the active level.
                if (children.Count > 0)
                {
                    Texture texture;

                    // Frame state priority is Origin first, then being dragged onto, then idle.
                    // Each state has one texture for when the required-amount info is shown and
                    // another for when it is not.
                    if (isOriginBoundary)
                    {
                        texture = showRequiredInfo
                            ? GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdv.cea
                            : GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdv.ced;
                    }
                    else if (isBeingDragged)
                    {
                        texture = showRequiredInfo
                            ? GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdt.cef
                            : GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdt.cei;
                    }
                    else
                    {
                        texture = showRequiredInfo
                            ? GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdu.cen
                            : GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdu.ceq;
                    }

                    SpriteBatch.DrawTextureInBounds(
                        texture,
                        allColor,
                        allHitArea.Expanded(
                            6,
                            6));
                }
                else
                {
                    Texture texture;

                    if (isOriginBoundary)
                    {
                        texture = showRequiredInfo
                            ? GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdv.cdz
                            : GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdv.cec;
                    }
                    else if (isBeingDragged)
                    {
                        texture = showRequiredInfo
                            ? GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdt.cee
                            : GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdt.ceh;
                    }
                    else
                    {
                        texture = showRequiredInfo
                            ? GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdu.cem
                            : GameAccessors.GetSpriteSheets()
                                .Interface.cct.cdu.cep;
                    }

                    SpriteBatch.DrawTexture(
                        texture,
                        allColor,
                        allHitArea.Min + new Vector2(-6, -6));
                }
            }

            // Names use ActiveStyle and descriptions use HighlightStyle unless the panel is drawn
            // empty, in which case both use PlainStyle.
            var nameColor = showEmpty ? PlainStyle : ActiveStyle;

            var descriptionColor = showEmpty ? PlainStyle : HighlightStyle;

            // The strength counter is skipped once the panel is compatible and on the active
            // level. It is drawn with maximumDigits 1, so only the last digit of data.Strength
            // appears: a strength of 12 shows as 2. Its Y offset is -70 while the required info is
            // shown and -110 otherwise.
            if (!isCompatible && !isActiveLevel)
            {
                var zoomBackground = isBeingDragged || isOriginBoundary
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccp
                    : GameAccessors.GetSpriteSheets()
                        .Interface.cco;

                DrawCounterDigits(
                    data.Strength,
                    allHitArea.TopLeft + new Vector2(14, showRequiredInfo ? -70 : -110),
                    1,
                    zoomBackground,
                    showEmpty,
                    true);
            }

            // Formats amountCollected and the required amount through a resource format string.
            // The Y offset is -93 when compatible, which is also when the counter is not drawn,
            // and -133 otherwise.
            if (requireAmount.HasValue()
                && !isActiveLevel)
            {
                DrawText(
                    string.Format(
                        ResourceStrings.DecodeString(604623806),
                        amountCollected,
                        requireAmount.GetValue()),
                    allHitArea.TopLeft + new Vector2(32, isCompatible ? -93 : -133),
                    TextAlignment.Center,
                    nameColor,
                    TextAlign.Body,
                    false,
                    true,
                    false);
            }

            // On the active level the panel is 64 narrower, so every text line and the image move
            // 64 to the left together.
            var contentOffset = allHitArea.TopLeft
                                + new Vector2(isActiveLevel ? -64 : 0, 0);

            string name, remainingTopLine;

            // With a short name, the full fallback name becomes the second line. Without one, the
            // fallback name is the title and a fixed resource string fills the second line.
            if (data.ShortName.HasValue())
            {
                name = data.ShortName.GetValue();
                remainingTopLine = data.FallbackName;
            }
            else
            {
                name = data.FallbackName;
                remainingTopLine = ResourceStrings.DecodeString(605414664);
            }

            // The three text lines share an X offset of 80 from contentOffset and sit at Y offsets
            // -56, -99 and -131. Only the uppercased title uses the Title style with the border
            // font.
            DrawText(
                name.ToUpper(),
                contentOffset + new Vector2(80, -56),
                TextAlignment.Left,
                nameColor,
                TextAlign.Title,
                true,
                true,
                false);

            DrawText(
                remainingTopLine,
                contentOffset + new Vector2(80, -99),
                TextAlignment.Left,
                descriptionColor,
                TextAlign.Body,
                false,
                true,
                false);

            DrawText(
                data.FullName,
                contentOffset + new Vector2(80, -131),
                TextAlignment.Left,
                descriptionColor,
                TextAlign.Body,
                false,
                true,
                false);
            {
                // Scouting units use data.Offset when it has a value and fall back to data.Anchor.
                // Other units always use Anchor.
                var image = data.IsScouting
                    ? data.Offset.GetValueOrDefault(
                        data.Anchor)
                    : data.Anchor;

                // Mirror.X negates only the horizontal part of the offset; the sprite itself is
                // flipped by the draw call further down.
                if (mirror == Mirror.X)
                {
                    image.X *= -1;
                }
                {
                    var imageOpacity = showEmpty ? 0.5f : 1;
                    {
                        var imginalSpriteYOffset = data.Sight;
                        {
                            // The image centre is 532 to the right of contentOffset, with a Y
                            // offset of -97 shifted by data.Sight.
                            var imageCenter = contentOffset
                                              + new Vector2(532, -97 + imginalSpriteYOffset);
                            {
                                Texture texture;

                                // When data.old has a value it is the texture. Otherwise the first
                                // frame of the first animation is used, from Walk or Idle depending
                                // on IsScouting.
                                if (data.old.HasValue())
                                {
                                    texture = data.old.GetValue();
                                }
                                else if (data.IsScouting)
                                {
                                    texture = data.Animations[0]
                                                  .Walk.First();
                                }
                                else
                                {
                                    texture = data.Animations[0]
                                                  .Idle.First();
                                }
                                {
                                    // The sprite is placed at the image centre, plus the frame
                                    // offset MissionScreen gives for this texture and mirror, plus
                                    // the unit offset, with half of data.Reach subtracted in Y.
                                    // The overlays below add half of Reach instead. With Reach 40,
                                    // the sprite gets -20 and the overlays +20.
                                    var drawPosition = imageCenter
                                                       + MissionScreen.GetFrameOffset(
                                                           texture,
                                                           mirror)
                                                       + image
                                                       + new Vector2(0, -data.Reach / 2f);
                                    {
                                        SpriteBatch.DrawRotatedTexture(
                                            texture,
                                            Color.White.WithAlpha(
                                                imageOpacity),
                                            drawPosition,
                                            QuarterRotations.None,
                                            mirror);
                                        {
                                            // A new Unit is built on every call from unitType and
                                            // targetingTeam and handed to QueueUnitOverlays
                                            // together with unitTeam, the same opacity and the
                                            // preview colour mode. Its HasCommandAura is copied
                                            // from IsScouting.
                                            var unit = new Unit(unitType, targetingTeam);

                                            unit.HasCommandAura = data.IsScouting;

                                            MissionScreen.QueueUnitOverlays(
                                                new SpriteSource(
                                                    SortableSprite.Display),
                                                imageCenter
                                                + new Vector2(0,
                                                    data.Reach
                                                    / 2f),
                                                unit,
                                                unitTeam,
                                                RenderLayer.Player,
                                                TextAlignment.Center,
                                                imageOpacity,
                                                0,
                                                0,
                                                ColorMode.Preview,
                                                0);

                                            // The discard tray adds an icon whose corner is at
                                            // TopLeft + (-6, -166). Its label is centred at that
                                            // point rounded by RoundedToEven, plus (311, 73).
                                            if (isDiscardTray)
                                            {
                                                var trashCenter = allHitArea.TopLeft
                                                                  + new Vector2(-6, -166);

                                                SpriteBatch.DrawTextureAt(
                                                    GameAccessors.GetSpriteSheets()
                                                        .Interface.cct.cdq,
                                                    trashCenter);

                                                DrawText(
                                                    ResourceStrings.DecodeString(605414767),
                                                    trashCenter.RoundedToEven()
                                                    + new Vector2(311, 73),
                                                    TextAlignment.Center,
                                                    HighlightStyle,
                                                    TextAlign.Title,
                                                    true,
                                                    true,
                                                    false);
                                            }

                                            // Each row is drawn from its own unit definition in
                                            // this order: inner plate, border piece, optional
                                            // padding strip, name with count, full name, then the
                                            // first animation frame.
                                            for (var i = 0; i < children.Count; i++)
                                            {
                                                var childData = UnitTypes.GetDefinition(
                                                    children[i]
                                                       .Unit);

                                                // A row counts as hovered only while dragging, with
                                                // a target whose Kind equals this row's unit.
                                                // Because the comparison is by unit, two separate
                                                // rows with the same unit light up together.
                                                var isChildIconBeingHovered = dragState == AbilityState.Dragging
                                                                              && itemToAddTo.HasValue()
                                                                              && itemToAddTo.GetValue()
                                                                                            .Kind
                                                                              == children[i]
                                                                                 .Unit;

                                                // The row image is mirrored for Mirror.X like the
                                                // panel image, but unlike the panel image it always
                                                // uses Anchor and never data.Offset.
                                                var childImage = childData.Anchor;

                                                if (mirror == Mirror.X)
                                                {
                                                    childImage.X *= -1;
                                                }

                                                // The inner plate is 0.3 alpha when the panel is
                                                // empty, 0.8 when the row is hovered and 0.6
                                                // otherwise.
                                                Color childInnerColor;

                                                if (showEmpty)
                                                {
                                                    childInnerColor = Color.White.WithAlpha(
                                                        0.3f);
                                                }
                                                else if (isChildIconBeingHovered)
                                                {
                                                    childInnerColor = Color.White.WithAlpha(
                                                        0.8f);
                                                }
                                                else
                                                {
                                                    childInnerColor = Color.White.WithAlpha(
                                                        0.6f);
                                                }

                                                {
                                                    // This reuses the texture variable of the panel
                                                    // image, which has already been drawn. The plate is
                                                    // drawn at its own size with its corner at the row's
                                                    // Min offset by (-6, -6).
                                                    if (isOriginBoundary)
                                                    {
                                                        texture = GameAccessors.GetSpriteSheets()
                                                                    .Interface.cct.cdv.ceb;
                                                    }
                                                    else if (isChildIconBeingHovered)
                                                    {
                                                        texture = GameAccessors.GetSpriteSheets()
                                                                    .Interface.cct.cdt.ceg;
                                                    }
                                                    else
                                                    {
                                                        texture = GameAccessors.GetSpriteSheets()
                                                                    .Interface.cct.cdu.ceo;
                                                    }

                                                    SpriteBatch.DrawTexture(
                                                        texture,
                                                        childInnerColor,
                                                        childBounds[i]
                                                           .Min
                                                        + new Vector2(-6, -6));
                                                }

                                                Color childBorderColor;

                                                if (showEmpty)
                                                {
                                                    childBorderColor = Color.White.WithAlpha(
                                                        0.3f);
                                                }
                                                else
                                                {
                                                    childBorderColor = Color.White.WithAlpha(
                                                        0.6f);
                                                }

                                                // The last row gets its own border texture and the
                                                // others share one. The border has only Origin and
                                                // default variants and no hovered variant.
                                                if (isOriginBoundary)
                                                {
                                                    texture = i == children.Count - 1
                                                        ? GameAccessors.GetSpriteSheets()
                                                            .Interface.cct.cdv.cdy
                                                        : GameAccessors.GetSpriteSheets()
                                                            .Interface.cct.cdv.cdw;
                                                }
                                                else
                                                {
                                                    texture = i == children.Count - 1
                                                        ? GameAccessors.GetSpriteSheets()
                                                            .Interface.cct.cdu.cel
                                                        : GameAccessors.GetSpriteSheets()
                                                            .Interface.cct.cdu.cej;
                                                }

                                                SpriteBatch.DrawTexture(
                                                    texture,
                                                    childBorderColor,
                                                    childBounds[i]
                                                       .TopLeft
                                                    + new Vector2(-38,
                                                        -126));

                                                // When itemPadding is positive, a strip 38 wide and
                                                // itemPadding tall is drawn beside the row at
                                                // TopLeft + (-38, 14). It fills the extra spacing
                                                // that the padding adds to the layout.
                                                if (itemPadding > 0)
                                                {
                                                    texture = isOriginBoundary
                                                        ? GameAccessors.GetSpriteSheets()
                                                            .Interface.cct.cdv.cdx
                                                        : GameAccessors.GetSpriteSheets()
                                                            .Interface.cct.cdu.cek;

                                                    SpriteBatch.DrawTextureRect(
                                                        texture,
                                                        childBorderColor,
                                                        childBounds[i]
                                                           .TopLeft
                                                        + new Vector2(-38,
                                                            14),
                                                        new Vector2(
                                                            38,
                                                            itemPadding));
                                                }

                                                // A count of exactly 1 selects one resource format
                                                // string and any other count selects the other. Both
                                                // receive the uppercased short name, falling back to
                                                // FallbackName, and the count.
                                                var childName = string.Format(
                                                    children[i]
                                                        .Count
                                                    == 1
                                                        ? ResourceStrings.DecodeString(604509483)
                                                        : ResourceStrings.DecodeString(605414732),
                                                    childData.ShortName.GetValueOrDefault(
                                                             childData.FallbackName)
                                                             .ToUpper(),
                                                    children[i]
                                                        .Count);

                                                // Only Enemy_Infantry_AntiTankMissileTeam rows with
                                                // a count above 1 pass true to DrawText's
                                                // isRepeatingWord, which narrows that name to 97%
                                                // width.
                                                var isEnemyAtgm = childData.Type
                                                                  ==
                                                                  UnitType.Enemy_Infantry_AntiTankMissileTeam
                                                                  && children[i]
                                                                         .Count
                                                                  >
                                                                  1;

                                                DrawText(
                                                    childName,
                                                    childBounds[i]
                                                       .TopLeft
                                                    + new Vector2(16, -53),
                                                    TextAlignment.Left,
                                                    nameColor,
                                                    TextAlign.Title,
                                                    true,
                                                    true,
                                                    isEnemyAtgm);

                                                DrawText(
                                                    childData.FullName,
                                                    childBounds[i]
                                                       .TopLeft
                                                    + new Vector2(16, -94),
                                                    TextAlignment.Left,
                                                    descriptionColor,
                                                    TextAlign.Body,
                                                    false,
                                                    true,
                                                    false);

                                                var childImageCenter = childBounds[i]
                                                                      .TopLeft
                                                                     + new Vector2(466,
                                                                         -72);

                                                var childImageOpacity = showEmpty ? 0.5f : 1;

                                                // Unlike the panel image, rows ignore data.old and
                                                // always take the first Walk or Idle frame of the
                                                // first animation.
                                                var childKeyframe = childData.IsScouting
                                                    ? childData.Animations[0]
                                                               .Walk.First()
                                                    : childData.Animations[0]
                                                               .Idle.First();

                                                // Row images shift by childData.Radius in Y, where
                                                // the panel image uses half of Reach.
                                                var childImagePosition = childImageCenter
                                                                         +
                                                                         MissionScreen.GetFrameOffset(
                                                                             childKeyframe,
                                                                             mirror)
                                                                         + childImage
                                                                         + new Vector2(
                                                                             0,
                                                                             childData
                                                                                .Radius);

                                                SpriteBatch.DrawRotatedTexture(
                                                    childKeyframe,
                                                    Color.White.WithAlpha(
                                                        childImageOpacity),
                                                    childImagePosition,
                                                    QuarterRotations.None,
                                                    mirror);
                                            }

                                            // True only while dragging, with a target under the
                                            // cursor, on a frame where the left mouse button is
                                            // pressed. Compatible panels and discard trays always
                                            // return false because their dragState was forced to
                                            // None.
                                            return dragState == AbilityState.Dragging
                                                   && itemToAddTo.HasValue()
                                                   && InputHelper.IsMouseButtonPressed(
                                                       MouseButton.Left);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lays out two rows of pips in one horizontal run and submits each pip as an overlay sprite
    /// through the spriteSheet delegate. The first row has numBuffs slots and the second has
    /// numEmptyBuffs slots. It returns a hit box around the whole run, and on the active turn it
    /// also submits a background sprite stretched over that box.
    /// </summary>
    public static Bounds2 DrawHealthBar(
        SpriteSource spriteSheet,
        Vector2 worldPosition,
        RenderLayer owner,
        TeamSide buffType,
        bool isActiveTurn,
        int totalBuffs,
        int numBuffs,
        int numDebuffs,
        int numEmptyBuffs,
        float opacity,
        TextAlignment align)
    {
        Texture blackBuff;
        Texture greenBuff;
        Texture hiddenBuff;
        Texture redBuff;
        Texture draggableBg;

        // Textures come from a table indexed by buffType (First, Second or Third) and owner
        // (Player or Enemy); any other value throws UnsupportedShapeException. In every case, when
        // isActiveTurn is false blackBuff and hiddenBuff get the same texture, and so do greenBuff
        // and redBuff. Off-turn, the two rows therefore differ only by filled versus unfilled.
        switch (buffType)
        {
        case TeamSide.First:
            switch (owner)
            {
            case RenderLayer.Player:
                blackBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfw
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cgd;

                greenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfj
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfp;

                hiddenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfz
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cgd;

                redBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfl
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfp;

                draggableBg = GameAccessors.GetSpriteSheets()
                                .Interface.ccv.cfh.cfs;

                break;
            case RenderLayer.Enemy:
                blackBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgt
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgz;

                greenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgh
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgn;

                hiddenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgv
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgz;

                redBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgj
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgn;

                draggableBg = GameAccessors.GetSpriteSheets()
                                .Interface.ccv.cfg.cgq;

                break;
            default:
                throw new UnsupportedShapeException();
            }

            break;
        case TeamSide.Second:
            switch (owner)
            {
            case RenderLayer.Player:
                blackBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cgb
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cgf;

                greenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfn
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfq;

                hiddenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cga
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cgf;

                redBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfm
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfq;

                draggableBg = GameAccessors.GetSpriteSheets()
                                .Interface.ccv.cfh.cfu;

                break;
            case RenderLayer.Enemy:
                blackBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgx
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cha;

                greenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgl
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgo;

                hiddenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgw
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cha;

                redBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgk
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgo;

                draggableBg = GameAccessors.GetSpriteSheets()
                                .Interface.ccv.cfg.cgr;

                break;
            default:
                throw new UnsupportedShapeException();
            }

            break;
        case TeamSide.Third:
            switch (owner)
            {
            case RenderLayer.Player:
                blackBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfv
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cgc;

                greenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfi
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfo;

                hiddenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfy
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cgc;

                redBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfk
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cfo;

                draggableBg = GameAccessors.GetSpriteSheets()
                                .Interface.ccv.cfh.cfr;

                break;
            case RenderLayer.Enemy:
                blackBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgs
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgy;

                greenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgg
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgm;

                hiddenBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgu
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgy;

                redBuff = isActiveTurn
                    ? GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgi
                    : GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfg.cgm;

                draggableBg = GameAccessors.GetSpriteSheets()
                                .Interface.ccv.cfg.cgp;

                break;
            default:
                throw new UnsupportedShapeException();
            }

            break;
        default:
            throw new UnsupportedShapeException();
        }

        var isPlayer = owner == RenderLayer.Player;
        // Pips advance by their width plus overlay, so neighbouring pips overlap by 8 for players
        // and 6 for enemies.
        var overlay = isPlayer ? -8 : -6;
        // The run width counts every slot of both rows, with the overlap removed between pips but
        // not at the ends. With 20-wide pips, a player and 3 + 2 slots, it is (20 - 8) * 5 + 8 =
        // 68, which is the same as 20 + 4 * 12.
        var allWidth = (blackBuff.GetWidth() + overlay) * (numBuffs + numEmptyBuffs) - overlay;

        // Center moves the start left by half the run and Right by the whole run. Left and any
        // other value leave the start as given.
        switch (align)
        {
        case TextAlignment.Center:
            worldPosition.X -= (float)allWidth / 2;
            break;
        case TextAlignment.Right:
            worldPosition.X -= allWidth;
            break;
        }

        // Enemy bars move 4 in Y on the active turn.
        if (!isPlayer
            & isActiveTurn)
        {
            worldPosition.Y += 4;
        }

        // Pass 0 fills the first numBuffs slots against totalBuffs. Pass 1 then continues the same
        // run with numEmptyBuffs slots filled against numDebuffs.
        for (var type = 0; type < 2; type++)
        {
            var curBuff = type == 1
                ? numDebuffs
                : totalBuffs;

            var maxBuff = type == 1
                ? numEmptyBuffs
                : numBuffs;

            for (var i = 0; i < maxBuff; i++)
            {
                Texture texture;

                // Slot i is filled while the count reaches i + 1. With 3 slots and totalBuffs 2,
                // slots 0 and 1 get blackBuff and slot 2 gets greenBuff. In pass 1 the filled
                // texture is hiddenBuff and the unfilled one is redBuff.
                if (curBuff >= i + 1)
                {
                    texture = type == 1
                        ? hiddenBuff
                        : blackBuff;
                }
                else
                {
                    texture = type == 1
                        ? redBuff
                        : greenBuff;
                }

                // Each pip goes through the spriteSheet delegate as an overlay on the health bar
                // layer rather than being drawn immediately, so its draw order is set by that
                // sorting layer.
                spriteSheet(
                    SortableSprite.CreateOverlay(
                        texture,
                        worldPosition,
                        Color.White.WithAlpha(opacity),
                        SortingLayer.HealthbarsAndStatusIcons,
                        Mirror.None,
                        GameAccessors.GetSpriteSheets()
                            .Interface.ccv.cfh.cge));

                worldPosition.X += blackBuff.GetWidth() + overlay;
            }
        }

        // After the loops X has moved by allWidth + overlay, so subtracting allWidth leaves it at
        // the start plus overlay. That is 8 left of the start for players and 6 left for enemies.
        worldPosition.X -= allWidth;

        // The player box begins 6 left of the first pip and is allWidth + 12 wide, so it reaches 6
        // past each end. The enemy box begins 8 left and is allWidth + 16 wide, so it reaches 8
        // past each end. The height comes from the background texture.
        var bounds = isPlayer
            ? Bounds2.WithSize(
                       worldPosition
                       + new Vector2(
                           2,
                           -4),
                       new Vector2(allWidth + 12, draggableBg.GetHeight()))
        : Bounds2.WithSize(
            worldPosition
          + new Vector2(
                 -2,
                 -8),
            new Vector2(
                allWidth
              + 16,
                 draggableBg.GetHeight()));

        // The background is submitted only on the active turn, but the bounds are returned either
        // way.
        if (isActiveTurn)
        {
            spriteSheet(
                SortableSprite.CreateHealthbar(
                    draggableBg,
                    bounds,
                    Color.White.WithAlpha(opacity),
                    GameAccessors.GetSpriteSheets()
                        .Interface.ccv.cfh.cft));
        }

        return bounds;
    }

    /// <summary>
    /// Draws text in a fixed colour, squeezed to fit maxWidth, then draws it a second time one unit
    /// to the right. The chosen font and the extra character spacing (1 or 2) both depend on
    /// isBlack.
    /// </summary>
    public static Bounds2 DrawFittedText(
        string text,
        Vector2 worldPosition,
        TextAlignment align,
        bool isBlack,
        int maxWidth)
    {
        var font = isBlack
            ? GameAccessors.GetFontSet()
                .Font6
            : GameAccessors.GetFontSet()
                .Font8;

        var extraSpace = isBlack
            ? 1
            : 2;

        var options = SpriteBatch.CreateTextOptionsAt(
                text,
                worldPosition,
                font,
                Color.FromHex(
                    10856355))
            .WithAdditionalCharacterSpacing(
                extraSpace,
                true);

        var optionsWithAlign = options.WithAlignment(align);

        var width = optionsWithAlign.Measure()
                                    .Width;

        // Text that is too wide is scaled horizontally by maxWidth / width. The vertical factor's
        // divisor never drops below maxWidth, so that factor is at most 1 and stays exactly 1
        // while the overflow is 20 or less.
        if (width > maxWidth)
        {
            optionsWithAlign =
                optionsWithAlign.WithTransform(
                    Matrix4.Scale(
                        new Vector3(
                            maxWidth / width,
                            maxWidth / Math.Max(maxWidth, width - 20),
                            1)));
        }

        // The returned bounds come from this first draw. The second copy, shifted by (1, 0) with
        // the same scale, is drawn but not measured.
        var output = optionsWithAlign.DrawAndMeasure();

        options = optionsWithAlign.WithPosition(optionsWithAlign.Position + new Vector2(1, 0));

        options.Draw();

        // The measured bounds pass through Expanded(0, 1, 0, 0) before they are returned.
        return output.Expanded(0, 1, 0, 0);
    }

    /// <summary>
    /// Draws text with a four-direction outline, or only measures it when draw is false, and
    /// returns the measured bounds. drawBorder does not switch the outline on or off: it picks the
    /// font and spacing for Body, Small and Title and is ignored for Label and Counter. The outline
    /// is drawn whenever draw is true.
    /// </summary>
    public static Bounds2 DrawText(
        string text,
        Vector2 position,
        TextAlignment alignment,
        ColorPair colorPalette,
        TextAlign fontStyle,
        bool drawBorder,
        bool draw,
        bool isRepeatingWord)
    {
        FontBounds baseFont;
        int extraSpaceA;
        int extraSpaceB;

        // extraSpaceA is the outline offset: 1 for every style except Counter, which uses 2.
        // extraSpaceB is the added character spacing: 1 or 0 for the three bordered styles, 2 for
        // Label and 1 for Counter. Any other style throws UnsupportedShapeException.
        switch (fontStyle)
        {
        case TextAlign.Body:
            baseFont = drawBorder
                ? GameAccessors.GetFontSet()
                    .Font15
                : GameAccessors.GetFontSet()
                    .Font16;

            extraSpaceA = 1;
            extraSpaceB = drawBorder
                ? 1
                : 0;

            break;
        case TextAlign.Small:
            baseFont = drawBorder
                ? GameAccessors.GetFontSet()
                    .Font14
                : GameAccessors.GetFontSet()
                    .Font17;

            extraSpaceA = 1;
            extraSpaceB = drawBorder
                ? 1
                : 0;

            break;
        case TextAlign.Title:
            baseFont = drawBorder
                ? GameAccessors.GetFontSet()
                    .Font13
                : GameAccessors.GetFontSet()
                    .Font18;

            extraSpaceA = 1;
            extraSpaceB = drawBorder
                ? 1
                : 0;

            break;
        case TextAlign.Label:
            baseFont = GameAccessors.GetFontSet()
                .Font7;

            extraSpaceA = 1;
            extraSpaceB = 2;

            break;
        case TextAlign.Counter:
            baseFont = GameAccessors.GetFontSet()
                .Font9;

            extraSpaceA = 2;
            extraSpaceB = 1;

            break;
        default:
            throw new UnsupportedShapeException();
        }

        var options = SpriteBatch.CreateTextOptions(text);

        options = options.WithPosition(position);

        options = options.WithFont(baseFont);

        options = options.WithAlignment(alignment);

        // The spacing and the 1.2 line spacing are applied before the width transform, so the
        // measurement and all five draws share them.
        options = options.WithAdditionalCharacterSpacing(
                    extraSpaceB,
                    true)
                         .WithLineSpacing(1.2f);
        TextDrawingOptions optionsWithAlign;

        // Repeated-word text is scaled to 97% width and keeps its full height.
        if (isRepeatingWord)
        {
            optionsWithAlign =
                options.WithTransform(Matrix4.Scale(new Vector3(0.97f, 1, 1)));
        }
        else
        {
            optionsWithAlign = options;
        }

        // Draws SecondColor copies offset left, right, down and up by extraSpaceA, then the
        // FirstColor text on top, and returns the bounds of that last draw only. Reordering these
        // draws would put an outline copy over the fill.
        if (draw)
        {
            options = optionsWithAlign.WithColor(
                           colorPalette.SecondColor)
                                      .WithPosition(
                                          optionsWithAlign.Position
                                          + new Vector2(-extraSpaceA, 0));

            options.Draw();

            options = optionsWithAlign.WithColor(
                           colorPalette.SecondColor)
                                      .WithPosition(
                                          optionsWithAlign.Position
                                          + new Vector2(extraSpaceA, 0));

            options.Draw();

            options = optionsWithAlign.WithColor(
                           colorPalette.SecondColor)
                                      .WithPosition(
                                          optionsWithAlign.Position
                                          + new Vector2(0, -extraSpaceA));

            options.Draw();

            options = optionsWithAlign.WithColor(
                           colorPalette.SecondColor)
                                      .WithPosition(
                                          optionsWithAlign.Position
                                          + new Vector2(0, extraSpaceA));

            options.Draw();

            options = optionsWithAlign.WithColor(
                           colorPalette.FirstColor);

            return options.DrawAndMeasure();
        }

        // When draw is false nothing is drawn; the call measures with the same font, spacing and
        // transform.
        return optionsWithAlign.Measure();
    }

    /// <summary>
    /// Draws num as maxLength digits, 28 apart, using the Counter style. Zeros before the first
    /// non-zero digit are still drawn, but in PlainStyle. Digits above maxLength are dropped, so
    /// 1234 with maxLength 2 shows 34.
    /// </summary>
    public static void DrawNumber(int num, Vector2 position, int maxLength)
    {
        var hasStarted = false;

        for (var i = 0; i < maxLength; i++)
        {
            var i2 = maxLength - i;

            // Takes the digit at place i2: for 407 with maxLength 4, i2 = 4 gives 407 % 10000 /
            // 1000 = 0, i2 = 3 gives 4, i2 = 2 gives 0, and i2 = 1 gives 7.
            var digit = (num
                      % (int)Math.Pow(
                          10,
                          i2))
                      / (int)Math.Pow(
                          10,
                          i2
                        - 1);

            // The last place always counts as started, so 0 is drawn in ActiveStyle as its final
            // digit. Once started, the style stays ActiveStyle for the remaining places.
            if (digit > 0 || i2 == 1)
            {
                hasStarted = true;
            }

            DrawText(
                digit.ToString(),
                position
              + new Vector2(
                    i
                  * 28,
                    0),
                TextAlignment.Left,
                hasStarted
                    ? ActiveStyle
                    : PlainStyle,
                TextAlign.Counter,
                true,
                true,
                false);
        }
    }

    /// <summary>
    /// Draws num as maximumDigits cells cut from a strip that is 11 cells wide. Negative numbers
    /// are clamped to 0. Zeros after the first shown digit use cell 10 instead of cell 0, which
    /// keeps them apart from leading zeros. isInactive drops every digit to 0.3 alpha.
    /// </summary>
    public static void DrawCounterDigits(
        int num,
        Vector2 objectPosition,
        int maximumDigits,
        Texture spriteSheet,
        bool isInactive,
        bool isLeadingZero)
    {
        num = Math.Max(0, num);

        // Each cell is one eleventh of the texture width and its full height.
        var digitSize = new Vector2(
            spriteSheet.GetWidth() / 11f,
            spriteSheet.GetHeight());

        // Digits are spaced by 85% of a cell's width, rounded down to an even integer. A 220-wide
        // strip gives 20-wide cells, and 17 rounds down to a spacing of 16.
        var digitSeparate = (int)(digitSize.X * 0.85f) / 2 * 2;

        var hasStarted = false;

        var color = Color.White;

        var colorRepeating = color.WithAlpha(isInactive
            ? 0.3f
            : 1);

        for (var i = 0; i < maximumDigits; i++)
        {
            var i2 = maximumDigits - i;

            var digit = (num
                      % (int)Math.Pow(
                          10,
                          i2))
                      / (int)Math.Pow(
                          10,
                          i2
                        - 1);

            // Non-zero digits and the last place start the number. When num is 0 and isLeadingZero
            // is false, nothing starts, so the final 0 keeps cell 0.
            if (digit > 0 || i2 == 1)
            {
                if (isLeadingZero || num > 0)
                {
                    hasStarted = true;
                }
            }

            // For 407 over 4 places the cells are 0, 4, 10, 7: the leading zero keeps cell 0 and
            // the inner zero moves to cell 10.
            if (digit == 0 & hasStarted)
            {
                digit = 10;
            }

            // The source region is given in fractions of the texture: X at digit / 11 and width
            // 1/11 (0.0909...), covering the full height.
            SpriteBatch.DrawRotatedMirroredRegion(
                spriteSheet,
                colorRepeating,
                objectPosition + new Vector2(i * digitSeparate, 0),
                digitSize,
                Bounds2.WithSize(
                    digit
                  / 11f,
                    0,
                    0.09090909f,
                    1),
                QuarterRotations.None,
                Mirror.None);
        }
    }

    /// <summary>
    /// Plays the hover sound only on the frame the cursor enters hitBox: now inside, but outside at
    /// the previous position, which is the current position minus the mouse delta. Staying inside
    /// or leaving plays nothing.
    /// </summary>
    public static void PlayHoverSound(Bounds2 hitBox)
    {
        if (hitBox.Contains(InputHelper.GetCursorPosition())
            && !hitBox.Contains(
                InputHelper.GetCursorPosition() - InputHelper.GetMouseDelta()))
        {
            Audio.PlayOnce(
                GameAccessors.GetSoundBank()
                             .Groups.InterfaceSounds.HoverSound);
        }
    }

    /// <summary>
    /// The same entry test as PlayHoverSound, for a polygon area instead of a box.
    /// </summary>
    public static void PlayHoverSoundForArea(Polygon hitBox)
    {
        if (hitBox.ContainsPoint(InputHelper.GetCursorPosition())
            && !hitBox.ContainsPoint(
                InputHelper.GetCursorPosition() - InputHelper.GetMouseDelta()))
        {
            Audio.PlayOnce(
                GameAccessors.GetSoundBank()
                             .Groups.InterfaceSounds.HoverSound);
        }
    }

    /// <summary>
    /// Draws the text in palette four times, offset left, right, down and up by expansion, then
    /// once in color at the original position on top. Unlike DrawText, it takes its colours and
    /// outline width directly and returns nothing.
    /// </summary>
    public static void DrawOutlinedText(TextDrawingOptions options, Color color, Color palette, int expansion)
    {
        var withPallete = options.WithColor(palette);
        withPallete = withPallete.WithPosition(options.Position + new Vector2(-expansion, 0));
        withPallete.Draw();
        withPallete = options.WithColor(palette);
        withPallete = withPallete.WithPosition(options.Position + new Vector2(expansion, 0));
        withPallete.Draw();
        withPallete = options.WithColor(palette);
        withPallete = withPallete.WithPosition(options.Position + new Vector2(0, -expansion));
        withPallete.Draw();
        withPallete = options.WithColor(palette);
        withPallete = withPallete.WithPosition(options.Position + new Vector2(0, expansion));
        withPallete.Draw();
        withPallete = options.WithColor(color);
        withPallete.Draw();
    }
}
