/*
 * Nested helper classes of MissionScreen. Most of them hold one or a few public fields and expose
 * a method that tests or acts on a single item against those fields, so the method can be passed
 * as a predicate or callback to LINQ calls and draw routines. MissionCommandHandlers is the
 * largest. It holds the screen, the session and some lookup sets, draws the debug list and the
 * terrain and unit info panels, and reacts to player selections by stamping LastUpdate or
 * LastRender and storing pending orders on the screen. DrawCallbacks routes a hex click through
 * those handlers. AbilityEnumerator is a hand-written iterator over a unit's abilities,
 * CameraFocus is a small record built only through static factories, and DelegateCache keeps
 * static delegate slots that point at its shared Instance. The fields of each helper must be
 * assigned before its methods run, because the methods read them directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public sealed partial class MissionScreen : IScreen
{
  private sealed partial class TeamFilterContext
  {
    /// <summary>
    /// Accepts a unit only when both conditions hold: its owner equals Team, and the session does
    /// not report its Id as attached.
    /// </summary>
    internal bool IsUnitOfTeamNotLocked(Unit unit)
    {
      return unit.Owner == Team && !Screen.session.IsAttached(unit.Id);
    }
  }

  /// <summary>
  /// Holds a destroy-specific-enemies objective so that hex-to-type map entries can be filtered by
  /// the objective's Types.
  /// </summary>
  private sealed class ObjectiveFilterContext
  {
    public MissionObjective.DestroySpecificEnemiesData Objective;

    /// <summary>
    /// Only the entry's value (the unit type) is tested against Objective.Types; the hex key is
    /// ignored.
    /// </summary>
    internal bool IsObjectiveUnitType(KeyValuePair<Hex, UnitType> entry)
    {
      return Objective.Types.Contains(entry.Value);
    }
  }

  private sealed class MissionScreenContext
  {
    public UnitTypeDefinition Definition;
    public UnitAnimationState AnimationState;
    public Vector2 Position;
    public MissionScreen Screen;
    public SortingLayer Layer;

    /// <summary>
    /// Only air-defense definitions get a shadow; for every other definition this does nothing. The
    /// shadow goes on SortingSubLayer.Below of the given Layer so it sits under the unit.
    /// </summary>
    internal void DrawShadow(float alpha)
    {
      if (Definition.IsAirDefense)
      {
        Mirror facing = AnimationState.Facing;
        // The anchor's X is negated when the unit faces mirrored. For example, with Anchor (10,
        // -5) and facing None the shadow lands at Position + (10, -5); with any other facing it
        // lands at Position + (-10, -5).
        Vector2 shadowPosition = Position + new Vector2(
          Definition.Anchor.X * (facing == Mirror.None ? 1 : -1),
          Definition.Anchor.Y);
        Screen.CreateSingleHexEffect(Layer, SortingSubLayer.Below,
          shadowPosition, facing,
          GameAccessors.GetSpriteSheets().Assets.drv.ebo, alpha);
      }
    }
  }

  /// <summary>
  /// Each predicate reads Map.GetTerrain for the hex and compares it with one Terrain value, so Map
  /// must be set before any of them is called.
  /// </summary>
  private sealed class TerrainFilters
  {
    public BattleState Map;
    public Func<Hex, bool> IsSpireField;
    public Func<Hex, bool> IsForest;

    internal bool IsSpireFieldHex(Hex hex)
    {
      return Map.GetTerrain(hex) == Terrain.SpireField;
    }

    internal bool IsForestHex(Hex hex)
    {
      return Map.GetTerrain(hex) == Terrain.Forest;
    }

    internal bool IsLightForestHex(Hex hex)
    {
      return Map.GetTerrain(hex) == Terrain.LightForest;
    }
  }

  private sealed class ControlPointHexFilter
  {
    public Hex Hex;

    /// <summary>
    /// Used by DrawTerrainInfoPanel with Any to ask whether some control point sits exactly on the
    /// inspected hex.
    /// </summary>
    internal bool IsControlPointAt(ControlPoint controlPoint)
    {
      return controlPoint.Hex == Hex;
    }
  }

  private sealed class RemovalContext
  {
    public SessionFeedback.TurnStartedFields Feedback;

    /// <summary>
    /// Matches by team only: a placement passes when its Owner equals the team named in the
    /// turn-started feedback.
    /// </summary>
    internal bool IsFeedbackForUnit(TeamPlacement placement)
    {
      return placement.Owner == Feedback.Team;
    }
  }

  private sealed class AbilityUnitFilter
  {
    public MissionObjective.DestroySpecificEnemiesData Objective;

    /// <summary>
    /// Requires both conditions: the unit is owned by Team.Orange, and its type is listed in the
    /// objective's Types.
    /// </summary>
    internal bool IsOrangeObjectiveUnit(Unit unit)
    {
      return unit.Owner == Team.Orange && Objective.Types.Contains(unit.Type);
    }
  }

  private sealed class TextPanelDrawer
  {
    public bool IsSingleColor;
    public ColorPair Palette;
    public float Alpha;

    /// <summary>
    /// With IsSingleColor set, the text is drawn once in the first palette color. Otherwise both
    /// palette colors go to DrawOutlinedText with width 1. Alpha is applied to every color used.
    /// </summary>
    internal void DrawTextPanel(TextDrawingOptions options)
    {
      if (IsSingleColor)
      {
        options.WithColor(Palette.FirstColor.WithAlpha(Alpha)).Draw();
        return;
      }
      StyleFactory.DrawOutlinedText(options, Palette.FirstColor.WithAlpha(Alpha),
        Palette.SecondColor.WithAlpha(Alpha), 1);
    }
  }

  private sealed class AttackPreviewFilter
  {
    public Unit Unit;
    public Func<AttackPreview, bool> IsAttackerMatch;
    public Func<AttackPreview, bool> IsTargetMatch;

    /// <summary>
    /// Compares hexes, not unit identity: a preview matches when its Attacker or Target hex equals
    /// the unit's current Location.
    /// </summary>
    internal bool IsAttackerUnit(AttackPreview preview)
    {
      return preview.Attacker == Unit.Location;
    }

    internal bool IsTargetUnit(AttackPreview preview)
    {
      return preview.Target == Unit.Location;
    }
  }

  private sealed class HexSlot
  {
    public Vector2 Center;

    internal bool IsWithinRange(Vector2 position)
    {
      // The comparison is strict, so a position exactly 800 units from Center counts as out of
      // range.
      return Vector2.Distance(position, Center) < 800f;
    }
  }

  private sealed class DeckItemUnitTypeFilter
  {
    public MissionObjective.DeliverUnitsData Objective;

    /// <summary>
    /// Both predicates compare against the single unit type held in the deliver-units objective.
    /// </summary>
    internal bool IsDeckItemOfObjectiveType(DeckItem item)
    {
      return item.Unit == Objective.Type;
    }

    internal bool IsObjectiveUnitTypeMatch(Unit unit)
    {
      return unit.Type == Objective.Type;
    }
  }

  private sealed class AnimationVariantPicker
  {
    public Unit Unit;

    internal bool IsSameUnitId(UnitAnimationEntry entry)
    {
      // Entries are matched by the target's Id rather than by object reference.
      return entry.Target.Id == Unit.Id;
    }
  }

  /// <summary>
  /// Bundles the screen, the session and lookup state needed by selection and drawing callbacks. It
  /// also holds the panel-drawing routines, whose height measurements must stay in step with their
  /// drawing steps.
  /// </summary>
  private sealed class MissionCommandHandlers
  {
    public MissionScreen Screen;
    public Dictionary<Hex, HexOverlayKind> HexValues;
    public ChainedSet<Hex> HexSet;
    public Session Session;
    public Func<Unit, bool> IsUnitSelectable;
    public Func<Unit, bool> IsUnitNotLocked;
    public Func<Unit, bool> IsUnitActiveTeam;
    public Func<Hex, bool> IsHexInSet;

    internal Maybe<UnitAbility> GetUnitAbility(Unit unit)
    {
      return Screen.GetUnitAbility(unit);
    }

    /// <summary>
    /// Keeps the largest kind seen per hex. A hex that is missing reads as default(HexOverlayKind),
    /// so a kind equal to that default is never stored. For example, recording B after A (with B
    /// &gt; A) leaves B, and recording A after B also leaves B, so call order does not change the
    /// result.
    /// </summary>
    internal void RecordHexValue(Hex hex, HexOverlayKind kind)
    {
      HexOverlayKind current = MaybeExtensions.GetMaybe(HexValues, hex)
        .GetValueOrDefault(default(HexOverlayKind));
      if (kind > current)
      {
        HexValues[hex] = kind;
      }
    }

    internal bool IsUnitUnlocked(Unit unit)
    {
      return !Screen.session.IsAttached(unit.Id);
    }

    internal bool IsActiveUnit(Unit unit)
    {
      // True only for the unit whose Id the current view reports as selected.
      return Screen.GetView().GetUnitId() == unit.Id;
    }

    internal bool IsUnitOfCurrentTeam(Unit unit)
    {
      return unit.Owner == Screen.PlayerTeam;
    }

    internal bool IsHexInHexSet(Hex hex)
    {
      return HexSet.Matches(hex);
    }

    /// <summary>
    /// PAGEUP and PAGEDOWN move ActionCount by one and it is then clamped to the entry indices. The
    /// entries are drawn top-down, 48 apart. The selected entry is drawn red and its callback runs
    /// each time this method draws.
    /// </summary>
    internal void DrawDebugInfo(DebugVisualInfo info)
    {
      FontBounds font = GameAccessors.GetFontSet().DebugInfoFont;
      if (InputHelper.IsKeyTyped(Key.PAGEUP))
      {
        Screen.ActionCount = Screen.ActionCount - 1;
      }
      if (InputHelper.IsKeyTyped(Key.PAGEDOWN))
      {
        Screen.ActionCount = Screen.ActionCount + 1;
      }
      Screen.ActionCount = Utility.Clamp(Screen.ActionCount, 0, info.Entries.Count - 1);

      float lineHeight = 48f;
      float top = InputHelper.GetBottomBounds().Top - 60f;
      // Moving down the list makes scroll more negative, so the next line raises the start by 48
      // per step once ActionCount passes 25 (25 × 48 = 1200). For example, ActionCount 30 lifts
      // the list by 240, keeping the red line within the visible span.
      float scroll = Screen.ActionCount * -lineHeight;
      top = Math.Max(top, top - scroll - 1200f);
      int panelWidth = 800;
      // The panel turns nearly transparent (0.1) while the cursor is over its 800-wide strip;
      // otherwise it uses 0.8.
      float alpha = InputHelper.GetCursorPosition().X < panelWidth ? 0.1f : 0.8f;
      SpriteBatch.DrawRectangle(Color.Black.WithAlpha(alpha), 0f, 0f, panelWidth,
        InputHelper.FullScreenHeight);

      Vector2 position = new Vector2(40f, top);
      for (int index = 0; index < info.Entries.Count; index++)
      {
        DebugVisualInfo.VisualEntry entry = info.Entries[index];
        Color color = (index == Screen.ActionCount ? Color.Red : Color.White)
          .WithAlpha(alpha);
        SpriteBatch.CreateTextOptionsAt(entry.Text, position, font, color).Draw();
        position.Y -= lineHeight;
        // Invoking inside the loop means the callback fires on every redraw for as long as that
        // entry stays selected.
        if (index == Screen.ActionCount)
        {
          info.Entries[index].Callback.Invoke();
        }
      }
    }

    /// <summary>
    /// Builds a title and text lines for the hex, measures them, draws a background sized to fit at
    /// the screen bottom, then the title, rules, bulleted lines and a clipped overlay. It returns
    /// the panel height. If the hex is neither a bunker nor a control point, the title and lines
    /// stay empty and only the fixed-height frame is drawn.
    /// </summary>
    internal float DrawTerrainInfoPanel(Hex hex, bool rightSide)
    {
      ControlPointHexFilter filter = new ControlPointHexFilter();
      filter.Hex = hex;
      string title = string.Empty;
      List<string> lines = new List<string>();

      Terrain terrain = Session.CurrentMission().GetMap()
        .GetTerrain(filter.Hex);
      // The bunker title can be overwritten by the control-point title below, while lines from
      // both cases accumulate in order.
      if (terrain == Terrain.FinalMissionBunker)
      {
        title = ResourceStrings.DecodeString(604530039);
        lines.Add(ResourceStrings.DecodeString(604530018));
      }

      // The title and lines here depend on the mission objective's kind; for any other kind, a
      // control point adds nothing.
      if (Screen.session.controlPoints.Any(filter.IsControlPointAt))
      {
        var objective = Screen.session.CurrentMission().Objective;
        if (objective.IsControlPoints())
        {
          title = ResourceStrings.DecodeString(604530336);
          if (objective.AsControlPoints().Contested)
          {
            lines.Add(ResourceStrings.DecodeString(604530316));
            lines.Add(ResourceStrings.DecodeString(604530205));
          }
          else
          {
            lines.Add(ResourceStrings.DecodeString(604530276));
            lines.Add(ResourceStrings.DecodeString(604530681));
          }
          lines.Add(ResourceStrings.DecodeString(604530630));
        }
        else if (objective.IsDeliverUnits())
        {
          title = ResourceStrings.DecodeString(604530449);
          lines.Add(ResourceStrings.DecodeString(604530552));
        }
        else if (objective.IsCompleteTutorial())
        {
          title = ResourceStrings.DecodeString(604530845);
          lines.Add(ResourceStrings.DecodeString(604530826));
        }
      }

      var fonts = GameAccessors.GetFontSet();
      var textures = GameAccessors.GetSpriteSheets().Interface.cdc;

      List<TextDrawingOptions> options = new List<TextDrawingOptions>();
      foreach (string line in lines)
      {
        // Each line is prepared at the origin with a 570 wrap width; the final position is applied
        // later, when the line is drawn.
        options.Add(SpriteBatch.CreateTextOptionsAt(line, Vector2.Zero, fonts.Font14,
            GameConstants.HighlightColor)
          .WithWrapWidth(570f)
          .WithLineSpacing(1.15f));
      }

      float spacing = 22f;
      float height = options.Select(DelegateCache.TextWidthSelector ??
          (DelegateCache.TextWidthSelector = DelegateCache.Instance.MeasureHeight))
        .Sum() + (spacing * options.Count - 1f) + 272f;

      // rightSide selects the smaller x (816), otherwise 3038. The panel's bottom sits 4 above the
      // screen bottom, and its width comes from the cmd texture.
      Bounds2 panel = Bounds2.WithSize(rightSide ? 816 : 3038,
        InputHelper.GetBottomBounds().Bottom - 4f, textures.cmd.GetWidth(), height);
      SpriteBatch.DrawTextureInBounds(textures.cmd, Color.White, panel);

      SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(title.ToUpper()),
        panel.TopLeft + new Vector2(86f, -120f), fonts.Font9,
        GameConstants.HighlightColor).Draw();
      SpriteBatch.DrawTextureAt(textures.clw, panel.TopLeft + new Vector2(86f, -56f));
      SpriteBatch.DrawTextureAt(textures.clw, panel.TopLeft + new Vector2(86f, -162f));

      // Lines start 220 below the panel top. Each gets a clt bullet, and the cursor then drops by
      // the line's drawn height plus the same 22 spacing used in the height estimate.
      Vector2 cursor = panel.TopLeft + new Vector2(113f, -220f);
      foreach (TextDrawingOptions option in options)
      {
        SpriteBatch.DrawTextureAt(textures.clt, cursor + new Vector2(-25f, 3f));
        cursor.Y -= option.WithPosition(cursor).DrawAndMeasure().Height + spacing;
      }

      // The clx overlay is clipped to the panel inset by fixed margins on each side.
      Bounds2 clip = panel.Expanded(-60f, -33f, -80f, -29f);
      SpriteBatch.DrawTextureClipped(textures.clx, Color.White,
        panel.Min + new Vector2(35f, 53f), clip);
      return panel.Height;
    }

    /// <summary>
    /// Works in two passes over the same inputs. First the panel height is summed piece by piece,
    /// then the pieces are drawn, moving a cursor down by matching amounts. Any height change in
    /// one pass must be mirrored in the other, or content will overflow or leave gaps.
    /// </summary>
    internal void DrawUnitInfoPanel(Unit unit, Vector2 position, bool anchoredAtTop,
      Maybe<float> offset, bool showCargo)
    {
      var fonts = GameAccessors.GetFontSet();
      var textures = GameAccessors.GetSpriteSheets().Interface.cdc;

      UnitTypeDefinition definition = UnitTypes.GetDefinition(unit.Type);
      // Height starts at 272 and then adds: 34 when a short name exists; 14 plus (50 + wrapped
      // text height) per command; 390 or 210 of cargo area; each ability card height plus 6; or 14
      // when no ability cards are listed.
      float height = 272f;
      if (definition.ShortName.HasValue())
      {
        height += 34f;
      }

      List<TexturePair> commands = Screen.BuildUnitCommands(unit);
      if (commands.Count > 0)
      {
        height += 14f;
        foreach (TexturePair command in commands)
        {
          Bounds2 size = SpriteBatch.CreateTextOptionsAt(command.SecondaryName,
              Vector2.Zero, fonts.Font14, GameConstants.HighlightColor)
            .WithLineSpacing(1.2f)
            .WithWrapWidth(560f)
            .Measure();
          height += 50f + size.Height;
        }
      }

      if (definition.Price > 0 && showCargo)
      {
        // Price is used as the cargo slot count: more than 3 slots need the taller 390 area.
        height += definition.Price > 3 ? 390 : 210;
      }

      bool hasAbilities = false;
      UnitAbility[] abilities = Screen.GetUnitAbilities(unit).ToArray();
      foreach (UnitAbility ability in abilities)
      {
        float cardHeight = Screen.IsAbilityAvailable(unit, ability) ?
          textures.clq.GetHeight() : textures.clp.GetHeight();
        height += cardHeight + 6f;
        hasAbilities = true;
      }
      if (!hasAbilities)
      {
        height += 14f;
      }

      // When not anchored at the top, the given position is the panel bottom, so height is added
      // to reach the top. An offset shifts the top up by its value plus 82.
      if (!anchoredAtTop)
      {
        position.Y += height;
      }
      if (offset.HasValue())
      {
        position.Y += offset.GetValue() + 82f;
      }

      Bounds2 panel = Bounds2.WithSize(position + new Vector2(0f, -height),
        new Vector2(textures.cme.GetWidth(), height));
      // If the panel would end more than 5 below the screen bottom, both the panel and position
      // move up by the difference. For example, with a bottom bound of 0 and a panel bottom of
      // −100, the shift is 105.
      if (panel.Bottom < InputHelper.GetBottomBounds().Bottom - 5f)
      {
        float shift = InputHelper.GetBottomBounds().Bottom - 5f - panel.Bottom;
        position.Y += shift;
        panel = panel.Translated(new Vector2(0f, shift));
      }

      // Four backgrounds are chosen by two questions: is the panel shorter than the cmg texture,
      // and is an offset present.
      Texture background = height < textures.cmg.GetHeight() ?
        (offset.HasValue() ? textures.cmh : textures.cmg) :
        (offset.HasValue() ? textures.cmf : textures.cme);
      SpriteBatch.DrawTextureInBounds(background, Color.White, panel);

      Vector2 cursor = panel.TopLeft + new Vector2(88f, -56f);
      // The health bar is skipped for untargetable types. Its position depends on whether a short
      // name line is present, and GetTotalCost is passed for both cost arguments.
      if (definition.GetTargetClass() != TargetClass.Untargetable)
      {
        bool isMobile = definition.Movement != 0;
        StyleFactory.DrawHealthBar(SortableSprite.Display,
          cursor + (definition.ShortName.HasValue() ?
            new Vector2(604f, -92f) : new Vector2(610f, -76f)),
          RenderLayer.Foreground, TeamSide.Neutral, isMobile, unit.MaxHealth,
          definition.GetDefenseValue(), unit.GetTotalCost(), unit.GetTotalCost(),
          1f, TextAlignment.Right);
      }

      SpriteBatch.DrawTextureAt(textures.clw, cursor + new Vector2(-2f, 0f));
      cursor.Y -= 66f;
      // The header shows the short name if present, else the fallback name. When a short name
      // exists, the fallback name follows as a subtitle 34 lower, matching the +34 in the height
      // pass.
      SpriteBatch.CreateTextOptionsAt(
        Utility.Uppercase(definition.ShortName.GetValueOrDefault(definition.FallbackName)
          .ToUpper()),
        cursor, fonts.Font9, GameConstants.HighlightColor).Draw();
      if (definition.ShortName.HasValue())
      {
        cursor.Y -= 34f;
        SpriteBatch.CreateTextOptionsAt(definition.FallbackName, cursor, fonts.Font14,
          GameConstants.HighlightColor).Draw();
      }
      cursor.Y -= 42f;

      if (commands.Count > 0)
      {
        // Subtracting 28 here and adding 14 after the loop nets the 14 counted in the height pass.
        // Each command then takes 50 plus its measured text height, as in the first pass.
        cursor.Y -= 28f;
        foreach (TexturePair command in commands)
        {
          SpriteBatch.DrawTextureAt(command.Secondary, cursor);
          SpriteBatch.CreateTextOptionsAt(Utility.Uppercase(command.PrimaryName.ToUpper()),
            cursor + new Vector2(43f, 9f), fonts.gdp,
            GameConstants.HighlightColor).Draw();
          Bounds2 size = SpriteBatch.CreateTextOptionsAt(command.SecondaryName,
              cursor + new Vector2(43f, -21f), fonts.Font14,
              GameConstants.HighlightColor)
            .WithLineSpacing(1.2f)
            .WithWrapWidth(560f)
            .DrawAndMeasure();
          cursor.Y -= 50f + size.Height;
        }
        cursor.Y += 14f;
      }

      if (definition.Price > 0 && showCargo)
      {
        SpriteBatch.DrawTextureAt(textures.clw, cursor + new Vector2(-2f, 0f));
        SpriteBatch.DrawTextureAt(textures.clu, cursor + new Vector2(6f, -50f));
        // The bar narrows by 140 per slot after the first, capped at two steps: Price 1 gives 468,
        // Price 2 gives 328, Price 3 or more gives 188.
        float barWidth = 468 - 140 * Math.Min(2, definition.Price - 1);
        Bounds2 bar = Bounds2.WithSize(cursor + new Vector2(-2f, -62f),
          new Vector2(barWidth, textures.clw.GetHeight()));
        SpriteBatch.DrawTextureInBounds(textures.clw, Color.White, bar);
        SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604530743),
          cursor + new Vector2(45f, -47f), fonts.gdp,
          GameConstants.HighlightColor).Draw();

        Vector2 slotOrigin = cursor + new Vector2(622f, -184f);
        int slot = 0;
        // Each child takes as many consecutive slots as its transport capacity, so a capacity-2
        // child fills slots 0 and 1 and the next child starts at slot 2. Every slot rectangle is
        // also merged into Screen.ViewBounds.
        foreach (Unit child in unit.ChildUnits)
        {
          UnitTypeDefinition childDefinition = UnitTypes.GetDefinition(child.Type);
          int capacity = childDefinition.GetTransportCapacity();
          Bounds2 slotBounds = MissionScreen.GetSlotBounds(slotOrigin, slot, capacity,
            definition.Price);
          Screen.ViewBounds = Screen.ViewBounds.UnionedWith(slotBounds);
          SpriteBatch.DrawTextureInBounds(textures.clv, Color.White,
            slotBounds.Expanded(2f, 2f));

          Vector2 center = slotBounds.Center;
          Mirror mirror = Screen.GetMirrorForTeam(child.Owner);
          // Falls back to the first idle frame of the child's first animation set when no portrait
          // is defined.
          Texture portrait = childDefinition.Portrait.GetValueOrDefault(
            childDefinition.Animations[0].Idle.First());
          Vector2 drawPosition = center + MissionScreen.GetFrameOffset(portrait, mirror) +
            new Vector2(0f, childDefinition.Radius) + new Vector2(2f, -9f);
          Vector2 anchor = childDefinition.Anchor;
          // A mirrored portrait needs its anchor's X flipped so the sprite lines up with the slot
          // centre.
          if (mirror == Mirror.X)
          {
            anchor.X *= -1f;
          }

          // The shader change is made inside the saved state, so it is undone when the using block
          // ends.
          using (SpriteBatch.SaveState())
          {
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().bra);
            // A child of the active team that is not available is drawn at half alpha, and its
            // overlays at HighlightAlpha; every other child is drawn at full strength.
            Color color = !child.IsAvailable() &&
              child.Owner == Screen.session.GetActiveTeam() ?
              GameConstants.HighlightColor.WithAlpha(0.5f) :
              GameConstants.HighlightColor;
            SpriteBatch.DrawRotatedTexture(portrait, color, drawPosition + anchor,
              default(QuarterRotations), mirror);
          }

          float alpha = child.IsAvailable() ||
            child.Owner != Screen.session.GetActiveTeam() ?
            1f : MissionScreen.HighlightAlpha;
          MissionScreen.QueueUnitOverlays(SortableSprite.Display,
            center + new Vector2(0f, 68f), child, Screen.PlayerTeam,
            default(RenderLayer), TextAlignment.Center, alpha, 0, 0,
            ColorMode.Muted, 0f);
          slot += capacity;
        }

        // Fills any remaining slots up to Price with empty frames. If child capacities already
        // reach or exceed Price, nothing is added.
        for (; slot < definition.Price; slot++)
        {
          Bounds2 emptySlot = MissionScreen.GetSlotBounds(slotOrigin, slot, 1,
            definition.Price);
          SpriteBatch.DrawTextureInBounds(textures.clv, Color.White,
            emptySlot.Expanded(2f, 2f));
        }

        if (!definition.IsArmored)
        {
          SpriteBatch.DrawTextureAt(textures.cmi, cursor + new Vector2(8f, -118f));
          SpriteBatch.CreateTextOptionsAt(MissionScreen.SaveHeaderKey,
              cursor + new Vector2(62f, -110f), fonts.Font14,
              GameConstants.HighlightColor)
            .WithLineSpacing(1.2f)
            .Draw();
        }
        // Advances by the same 390 or 210 that the height pass reserved for cargo.
        cursor.Y -= definition.Price > 3 ? 390 : 210;
      }

      // Iterates the same filtered abilities array used for measuring, so each card's drop equals
      // the height counted for it.
      foreach (UnitAbility ability in abilities)
      {
        cursor.Y -= Screen.IsAbilityAvailable(unit, ability) ?
          textures.clq.GetHeight() : textures.clp.GetHeight();
        Screen.DrawUnitCard(unit, ability.SessionIndex, AbilityState.Preview,
          cursor + new Vector2(-6f, 6f), true, MaybeHelper.None);
        cursor.Y -= 6f;
      }

      // Tests the definition's full ability list rather than the filtered array.
      if (definition.Abilities.Length == 0)
      {
        cursor.Y += 2f;
        SpriteBatch.DrawTextureAt(textures.clw, cursor + new Vector2(-2f, 0f));
        cursor.Y -= 16f;
      }

      // The footer text is centred 301 to the right of the cursor, at the panel's bottom edge.
      SpriteBatch.CreateTextOptionsAt(ResourceStrings.DecodeString(604530725),
          cursor + new Vector2(301f, -10f), fonts.gea,
          GameConstants.HighlightColor)
        .AlignedCenter()
        .Draw();

      Bounds2 clip = panel.Expanded(-33f, -10f, -56f, -9f);
      SpriteBatch.DrawTextureClipped(textures.clx, Color.White,
        panel.Min + new Vector2(35f, 53f), clip);
    }

    internal void OnTimeReset(PlayerSelection.EmptySelection selection)
    {
      Screen.LastRender = Time.Now();
    }

    /// <summary>
    /// Builds a fresh unit of the chosen type for the player, with one child per listed variant. It
    /// queues the unit as a pending order at x 816 when auto-deploying (else 2256), with y equal to
    /// DeployDelay plus 16. IsDragging copies AutoDeploy.
    /// </summary>
    internal void OnUnitSpawned(PlayerSelection.DeploySelection selection)
    {
      Unit unit = new Unit(selection.Type, Screen.PlayerTeam);
      foreach (UnitType variant in UnitTypes.GetDefinition(selection.Type).Variants)
      {
        unit.ChildUnits.Add(new Unit(variant, Screen.PlayerTeam));
      }
      Screen.LastUpdate = Time.Now();
      Screen.PendingObjective = new PendingOrder
      {
        Target = unit,
        Position = new Vector2(selection.AutoDeploy ? 816 : 2256,
          selection.DeployDelay + 16f),
        IsDragging = selection.AutoDeploy
      };
    }

    internal void OnUnitDelivered(PlayerSelection.CarriedSelection selection)
    {
      Screen.LastUpdate = Time.Now();
      // Queues a placement for the carried unit at a fixed 816 x offset and stamps LastUpdate.
      Screen.PendingPathPlan = new Placement
      {
        UnitId = selection.Carried.Id,
        Offset = new Vector2(816f, 0f)
      };
    }

    internal bool IsDeployableUnit(Unit unit)
    {
      // Same as IsNotDefeatedUnit, but also rejects Myriad_Swarm units; both require the unit's
      // animation state to report not idle.
      return unit.Type != UnitType.Myriad_Swarm &&
        !Screen.GetOrCreateAnimationState(unit).IsIdle();
    }

    internal bool IsNotDefeatedUnit(Unit unit)
    {
      return !Screen.GetOrCreateAnimationState(unit).IsIdle();
    }

    internal void SelectUnitType(UnitType type)
    {
      // Focuses the camera on a unit type through a UnitType-mode CameraFocus.
      Screen.ApplyCameraFocus(CameraFocus.CreateForUnitType(type));
    }
  }

  private sealed class UnitAbilityCommandFilter
  {
    public Unit Unit;

    internal bool IsUseAbilityCommand(SessionCommand command)
    {
      // Matches only UseAbility commands issued by this unit's Id.
      return command.Kind == CommandKind.UseAbility && command.SourceUnit == Unit.Id;
    }
  }

  /// <summary>
  /// Per-antagonist bookkeeping: PendingCommands starts as None and LastUpdate starts at
  /// Time.MinValue.
  /// </summary>
  private sealed class AntagonistState
  {
    public IAntagonist Antagonist;
    [NonSerialized]
    public Maybe<Task<SessionCommand[]>> PendingCommands = MaybeHelper.None;
    public Time LastUpdate = Time.MinValue;
  }

  private sealed class HexFromSequence
  {
    public Hex Hex;

    /// <summary>
    /// Hex holds the hex under the most recent frame passed in; earlier frames are overwritten.
    /// </summary>
    internal void SetHexFromFrame(UnitSequenceFrame frame)
    {
      Hex = MissionScreen.ScreenToHex(frame.Position);
    }
  }

  private sealed class DrawCallbacks
  {
    public Maybe<HexSelection> PendingCapture;
    public Maybe<UnitSpawn> PendingMove;
    public MissionCommandHandlers Handlers;

    /// <summary>
    /// Handles a hex click. A tile right of x 2300 places panels on the left (816), otherwise on
    /// the right (3038). Bunker or capturable tiles inside the map bounds become the pending
    /// formation. A unit on the tile with no running sequence, and not already viewed, becomes the
    /// pending selection. Otherwise only LastRender is stamped.
    /// </summary>
    internal void OnPointCaptured(PlayerSelection.HexSelection selection)
    {
      bool isRightSide = MissionScreen.HexToScreen(selection.Tile).X > 2300f;
      PendingCapture = new HexSelection { Cell = selection.Tile, IsSelected = isRightSide };

      var mission = Handlers.Session.CurrentMission().GetMap();
      bool isInside = mission.GetBoundsFilter()
        .Matches(selection.Tile);
      bool isBunker = mission.GetTerrain(selection.Tile) ==
        Terrain.FinalMissionBunker;
      bool isSpecial = mission.GetCapturablePoints().Contains(selection.Tile);

      MissionScreen screen = Handlers.Screen;
      if (isInside && (isBunker || isSpecial))
      {
        // LastRender is stamped here only when a different hex was already pending and the screen
        // is not loaded.
        if (screen.PendingFormation.HasValue() &&
          screen.PendingFormation.GetValue().Cell != selection.Tile &&
          !screen.IsLoaded)
        {
          screen.LastRender = Time.Now();
        }
        screen.LastUpdate = Time.Now();
        screen.PendingFormation = new HexSelection
        {
          Cell = selection.Tile,
          IsSelected = isRightSide
        };
      }

      bool selectedUnit = false;
      Maybe<Unit> unit = Handlers.Session.FindUnitAt(selection.Tile);
      if (unit.HasValue() &&
        !screen.GetOrCreateAnimationState(unit.GetValue()).Sequence.HasValue() &&
        screen.GetView().GetUnitId() != unit.GetValue().Id)
      {
        // LastRender is stamped here only when a different unit was already pending and the screen
        // is not paused. PendingMove then keeps a copy of the new selection.
        if (screen.PendingSelection.HasValue() &&
          screen.PendingSelection.GetValue().UnitId != unit.GetValue().Id &&
          !screen.IsPaused)
        {
          screen.LastRender = Time.Now();
        }
        selectedUnit = true;
        screen.LastUpdate = Time.Now();
        screen.PendingSelection = new UnitSpawn
        {
          UnitId = unit.GetValue().Id,
          Position = new Vector2(isRightSide ? 816 : 3038, 0f)
        };
        PendingMove = screen.PendingSelection;
      }

      // The && binds tighter than ||, so this fires when the tile is outside the bounds, or when
      // it is inside but no bunker, no unit selection and no capturable point applied.
      if (!isInside || !isBunker && !selectedUnit && !isSpecial)
      {
        screen.LastRender = Time.Now();
      }
    }
  }

  private sealed class DistanceFromHex
  {
    public Hex Hex;

    /// <summary>
    /// Both methods return the same value: the distance from the hex's screen position to the given
    /// position.
    /// </summary>
    internal float GetDistanceToHex(Vector2 position)
    {
      return Vector2.Distance(MissionScreen.HexToScreen(Hex), position);
    }

    internal float GetDistanceToHexAlt(Vector2 position)
    {
      return Vector2.Distance(MissionScreen.HexToScreen(Hex), position);
    }
  }

  private sealed class HexSetFilter
  {
    public ChainedSet<Hex> HexSet;

    internal bool IsHexInSet(Hex hex)
    {
      return HexSet.Matches(hex);
    }
  }

  private sealed class DebugContext
  {
    public bool IsActive;
    public MissionCommandHandlers Handlers;
  }

  private sealed class AdjacentHexFilter
  {
    public Unit Unit;

    internal bool IsAdjacentToUnit(Hex hex)
    {
      // Distance ≤ 1 also includes the unit's own hex (distance 0).
      return Hex.Distance(hex, Unit.Location) <= 1;
    }
  }

  private sealed class TeamFilter
  {
    public Team Team;

    internal bool IsOnTeam(Unit unit)
    {
      return unit.Owner == Team;
    }
  }

  private sealed class ControlPointContext
  {
    public ControlPoint ControlPoint;

    internal bool IsOnControlPoint(Unit unit)
    {
      return unit.Location == ControlPoint.Hex;
    }
  }

  private sealed class SequenceContext
  {
    public Hex Hex;

    internal void SetHexFromSequence(UnitSequenceFrame frame)
    {
      Hex = MissionScreen.ScreenToHex(frame.Position);
    }
  }

  private sealed class UnitCommandContext
  {
    public Unit Unit;

    internal bool IsFreeAbility(UnitAbility ability)
    {
      // Only an exact cost of 0 counts as free.
      return Unit.GetAbilityCost(ability) == 0;
    }
  }

  private sealed class DeckUnitTypeFilter
  {
    public UnitType UnitType;

    internal bool IsDeckItemOfUnitType(DeckItem item)
    {
      return item.Unit == UnitType;
    }
  }

  /// <summary>
  /// A hand-written iterator over a unit's abilities. State 0 means not started, 1 means an ability
  /// was just yielded, −1 means running or finished, and −2 means a fresh enumerable. GetEnumerator
  /// reuses this object only on the first call from the creating thread when state is −2; otherwise
  /// it builds a new one. In both cases it copies the public Unit into the private unit, so
  /// changing Unit afterwards does not affect a running enumeration.
  /// </summary>
  private sealed class AbilityEnumerator : IEnumerator<UnitAbility>,
    IEnumerable<UnitAbility>
  {
    private int state;
    private UnitAbility current;
    private int initialThreadId;
    private Unit unit;
    public Unit Unit;
    private UnitTypeDefinition definition;
    private int index;

    public AbilityEnumerator(int state)
    {
      this.state = state;
      initialThreadId = Environment.CurrentManagedThreadId;
    }

    void IDisposable.Dispose()
    {
    }

    bool IEnumerator.MoveNext()
    {
      switch (state)
      {
        // Initial step: load the definition and scan from index 0. The resumed step (state 1)
        // skips past the ability yielded last.
        case 0:
          state = -1;
          definition = UnitTypes.GetDefinition(unit.Type);
          index = 0;
          break;
        case 1:
          state = -1;
          index++;
          break;
        default:
          return false;
      }

      for (; index < definition.Abilities.Length; index++)
      {
        UnitAbility ability = definition.Abilities[index];
        // Skips free abilities for commanders and stackable abilities for non-commanders. For
        // example, a commander never sees a free ability, while a non-commander still does.
        if (ability.IsFree && unit.IsCommander || ability.IsStackable && !unit.IsCommander)
        {
          continue;
        }
        current = ability;
        state = 1;
        return true;
      }
      return false;
    }

    UnitAbility IEnumerator<UnitAbility>.Current
    {
      get { return current; }
    }

    void IEnumerator.Reset()
    {
      // Restarting is not supported; call GetEnumerator again for a new pass.
      throw new NotSupportedException();
    }

    object IEnumerator.Current
    {
      get { return current; }
    }

    IEnumerator<UnitAbility> IEnumerable<UnitAbility>.GetEnumerator()
    {
      AbilityEnumerator enumerator;
      if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
      {
        state = 0;
        enumerator = this;
      }
      else
      {
        enumerator = new AbilityEnumerator(0);
      }
      enumerator.unit = Unit;
      return enumerator;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return ((IEnumerable<UnitAbility>)this).GetEnumerator();
    }
  }

  private sealed class FirstUnitFilter
  {
    public Unit Unit;

    internal bool IsFirstSubUnit(UnitAnimationEntry entry)
    {
      // Requires the unit to have at least one child unit, since it reads ChildUnits[0].
      return entry.Target.Id == Unit.ChildUnits[0].Id;
    }
  }

  /// <summary>
  /// Fixed after construction, because the setters are private and only the three factories call
  /// them. Each factory sets the mode and just the fields that mode uses; the rest keep their
  /// defaults (unitId Invalid, count None, unitType default).
  /// </summary>
  private sealed class CameraFocus
  {
    private InputMode mode;
    private Maybe<UnitType> unitType;
    private UnitID unitId = UnitID.Invalid;
    private Maybe<int> count = MaybeHelper.None;

    public InputMode GetScreen()
    {
      return mode;
    }

    private void SetMode(InputMode value)
    {
      mode = value;
    }

    public Maybe<UnitType> GetUnitType()
    {
      return unitType;
    }

    private void SetUnitType(Maybe<UnitType> value)
    {
      unitType = value;
    }

    public UnitID GetUnitId()
    {
      return unitId;
    }

    private void SetUnitId(UnitID value)
    {
      unitId = value;
    }

    public Maybe<int> GetCount()
    {
      return count;
    }

    private void SetCount(Maybe<int> value)
    {
      count = value;
    }

    public static CameraFocus CreateNone()
    {
      CameraFocus focus = new CameraFocus();
      focus.SetMode(InputMode.None);
      return focus;
    }

    public static CameraFocus CreateForUnitType(Maybe<UnitType> type)
    {
      CameraFocus focus = new CameraFocus();
      focus.SetMode(InputMode.UnitType);
      focus.SetUnitType(type);
      return focus;
    }

    public static CameraFocus CreateForUnitId(UnitID id, Maybe<int> count)
    {
      CameraFocus focus = new CameraFocus();
      focus.SetMode(InputMode.Unit);
      focus.SetUnitId(id);
      focus.SetCount(count);
      return focus;
    }
  }

  private sealed class DebugContext2
  {
    public Vector2 Position;
    public FontBounds Font;

    internal void PrintLine(string text)
    {
      // Markup is escaped so the text is shown literally. Each line then moves down 48, the same
      // step DrawDebugInfo uses.
      SpriteBatch.CreateTextOptionsAt(Utility.EscapeMarkup(text), Position, Font, Color.White).Draw();
      Position.Y -= 48f;
    }
  }

  private sealed class EnemyMarkerCollector
  {
    public MissionScreen Screen;
    public Unit Unit;
    public List<SortableSprite> Sprites;
    public float Numerator;
    public float Denominator;

    internal void AddEnemyMarker(Vector2 position, float alpha)
    {
      // A marker is added only when the session reports the position's hex as forest. M664 units
      // use the dfn texture, every other type dfm.
      if (Screen.session.IsInForest(MissionScreen.ScreenToHex(position)))
      {
        Texture texture = Unit.Type == UnitType.Enemy_Other_M664 ?
          GameAccessors.GetSpriteSheets().Terrain.dfn :
          GameAccessors.GetSpriteSheets().Terrain.dfm;
        // The alpha is scaled by Numerator/Denominator in float arithmetic, so a zero Denominator
        // gives infinity or NaN rather than an exception.
        Sprites.Add(SortableSprite.CreateOverlay(texture, position,
          Color.Black.WithAlpha(alpha * Numerator / Denominator),
          SortingLayer.HealthbarsAndStatusIcons, Mirror.None, null));
      }
    }
  }

  [Serializable]
  private sealed partial class DelegateCache
  {
    /// <summary>
    /// Static delegate slots, each filled on first use with the pattern shown in
    /// DrawTerrainInfoPanel (slot ?? (slot = Instance.Method)). Later calls reuse the same delegate
    /// instead of creating one per call.
    /// </summary>
    public static Func<MissionContext.SkirmishInfo, bool> SkirmishDefensiveFilter;
    public static Predicate<SessionFeedback> UnitDeployedFilter;
    public static Func<SessionFeedback, SessionFeedback.UnitDeployedFields> UnitDeployedSelector;
    public static Predicate<SessionFeedback> UnitDiedFilter;
    public static Func<SessionFeedback, SessionFeedback.UnitDiedFields> UnitDiedSelector;
    public static Predicate<SessionFeedback> UnitDeliveredFilter;
    public static Func<SessionFeedback, SessionFeedback.UnitDeliveredFields> UnitDeliveredSelector;
    public static Action<AttackPreview> AttackPreviewHandler;
    public static Func<PointCaptureAnimationState, Session> CaptureSessionSelector;
    public static Func<SortableSprite, bool> SpriteFilter;
    public static Func<SortableSprite, bool> SpriteFilter2;
    public static Func<SortableSprite, bool> SpriteFilter3;
    public static Func<PointCaptureAnimationState, Session> CaptureSessionSelector2;
    public static Func<SortableSprite, bool> SpriteFilter4;
    public static Func<TextDrawingOptions, float> TextWidthSelector;
    public static Func<UnitAnimationState, bool> AnimationStateFilter;
    public static Action DeferredAction;
    public static Action DeferredAction2;
    public static Func<Hex, string> HexLabelSelector;
    public static Func<UnitSequenceFrame, Hex> FrameHexSelector;
    public static Func<UnitSequenceFrame, Hex> FrameHexSelector2;
    public static Action<SkirmishScreen> SkirmishScreenHandler;
    public static Func<Unit, bool> UnitFilter;
    public static Action<MissionObjective.CompleteTutorialFields> TutorialObjectiveHandler;
    public static Func<DeckItem, int> DeckItemCostSelector;
    public static Action<Texture, Vector2> TextureDrawer;
    public static Action<Texture, Color, Vector2, QuarterRotations, Mirror> RotatedTextureDrawer;
    public static Func<UnitAbility, bool> AbilityFilter;
    public static Func<UnitAbility, string> AbilityNameSelector;
    public static Predicate<SessionFeedback> ErrorFeedbackFilter;
    public static Func<SessionFeedback, SessionFeedback.ErrorFields> ErrorFieldsSelector;
    public static Func<Unit, bool> UnitFilter2;
    public static Func<DeckItem, int> DeckItemCostSelector2;
    public static Action<Sound> SoundHandler;
    public static Action<Sound> SoundHandler2;
    public static Func<UnitAbility, bool> AbilityFilter2;
    public static Func<Unit, UnitType> UnitTypeSelector;
    public static Func<UnitAbility, bool> AbilityFilter3;
    public static Func<Index2, Vector2> IndexPositionSelector;
    public static Func<Index2, Vector2> IndexPositionSelector2;
    public static Func<Tree, float> TreeValueSelector;
    public static Func<KeyValuePair<Hex, UnitType>, bool> HexUnitTypeFilter;
    public static Func<KeyValuePair<Hex, UnitType>, Hex> HexUnitTypeKeySelector;
    public static Func<UnitAnimationSet, Texture> IdleTextureSelector;
    public static Func<Hex, Hex> HexIdentity;
    public static Func<SortableSprite, SortingSubLayer> SubLayerSelector;
    public static Func<SortableSprite, float> SpriteDepthSelector;
    public static Func<SortableSprite, SortingLayer> LayerSelector;
    public static Func<MapGraphRegion, MapGraphRegion> RegionIdentity;
    public static Func<MapGraphRegion, Color> RegionColorSelector;
    public static Func<int, string> IndexLabelSelector;
    public static Func<int, string> IndexLabelSelector2;
    public static Func<MapGraphRegion, Hex> RegionHexSelector;
    /// <summary>
    /// The single shared object whose methods the slots above point to.
    /// </summary>
    public static readonly DelegateCache Instance = new DelegateCache();

    internal bool IsDefensiveSkirmish(MissionContext.SkirmishInfo info)
    {
      // True only for skirmishes whose behavior is Defensive.
      return info.Behavior == SkirmishBehavior.Defensive;
    }

    internal bool IsUnitDeployedFeedback(SessionFeedback feedback)
    {
      return feedback.IsUnitDeployed();
    }

    internal SessionFeedback.UnitDeployedFields GetUnitDeployedFields(SessionFeedback feedback)
    {
      // Paired with IsUnitDeployedFeedback: filter with that first, then use this to read the
      // deployed-unit fields.
      return feedback.AsUnitDeployed();
    }

    internal bool IsUnitDiedFeedback(SessionFeedback feedback)
    {
      return feedback.IsUnitDied();
    }

    internal SessionFeedback.UnitDiedFields GetUnitDiedFields(SessionFeedback feedback)
    {
      // Paired with IsUnitDiedFeedback in the same filter-then-select way.
      return feedback.AsUnitDied();
    }

    internal bool IsUnitDeliveredFeedback(SessionFeedback feedback)
    {
      return feedback.IsUnitDelivered();
    }
  }
}
