/*
 * Sets up a two-seat skirmish (map, fog flag, difficulty, opponent and each seat's faction,
 * loadout slot and timeline), draws a live map preview and starts the match. Settings live in one
 * MissionContext; every edit goes through SaveSkirmishState, which on the hosting side broadcasts
 * the whole context over the lobby chat and stores it compressed in the ini settings, while the
 * other side only sends its Orange seat. ProcessLobbyEvents turns lobby membership changes and
 * chat messages into context updates, mission starts, exits, or queued commands that are replayed
 * into the running MissionScreen. RegisterMission must run before a MissionScreen is pushed; it
 * builds the Mission from the static tables GetMapInfo, GetTimelineCounts, BuildDeck and
 * BuildAntagonistUnits. Option rows open a SkirmishListScreen, whose item callbacks perform the
 * actual edits.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Steamworks;
#endregion

public sealed class SkirmishScreen : IScreen
{
  /// <summary>
  /// The single source of truth for every setting on this screen; CurrentSkirmishInfo reads through
  /// it, so edits made via that property change this context in place. It is replaced wholesale
  /// when a Context message arrives.
  /// </summary>
  private MissionContext missionContext;
  /// <summary>
  /// Preview map and tree placements, rebuilt only by RecreateBoard; the callbacks for map
  /// category, variant, fog and difficulty call it so the preview matches the settings.
  /// </summary>
  private MapData missionMapData;
  private List<Tree> missionTrees;
  /// <summary>
  /// Off-screen canvas for the map preview; it is cleared and redrawn every frame in Update, then
  /// drawn scaled into the preview rectangle.
  /// </summary>
  private CachedCanvas missionSprite = new CachedCanvas(new Index2(1522, 1080), false, false);
  /// <summary>
  /// Blue means this instance hosts (IsHostingThisMatch); any other team makes it the joining side,
  /// which only edits the Orange seat.
  /// </summary>
  private readonly Team hostTeam;
  public readonly NetID LobbyId;
  /// <summary>
  /// Commands received from the peer; they are held here until a MissionScreen is on the stack,
  /// drained each ProcessLobbyEvents call, and cleared by StartMission so nothing received before
  /// the start is replayed.
  /// </summary>
  private Queue<SessionCommand> actionQueue = new Queue<SessionCommand>();
  /// <summary>
  /// While set on the hosting side, the Begin button is hidden; it is set by StartMission for human
  /// matches and cleared by an Acknowledge message or a member leaving. On the joining side it
  /// triggers the Acknowledge that Update sends.
  /// </summary>
  private bool attemptingToStartMission;
  /// <summary>
  /// Display labels per enum value; Update indexes these dictionaries directly, so every enum value
  /// that can be selected needs an entry. IsKnownLoadout also uses the key sets to reject unknown
  /// values from the peer.
  /// </summary>
  private static readonly Dictionary<SkirmishBehavior, string> BehaviorLabels = new Dictionary<SkirmishBehavior, string>()
  {
    { SkirmishBehavior.Aggressive, ResourceStrings.DecodeString(604514581) },
    { SkirmishBehavior.Defensive, ResourceStrings.DecodeString(604514564) }
  };
  private static readonly Dictionary<SkirmishFaction, string> FactionLabels = new Dictionary<SkirmishFaction, string>()
  {
    { SkirmishFaction.UnitedStates, ResourceStrings.DecodeString(604514676) },
    { SkirmishFaction.SovietUnion, ResourceStrings.DecodeString(604514656) },
    { SkirmishFaction.ParallelEarth, ResourceStrings.DecodeString(604514637) }
  };
  public static readonly Dictionary<SkirmishFaction, string> FactionHeaders = new Dictionary<SkirmishFaction, string>()
  {
    { SkirmishFaction.UnitedStates, ResourceStrings.DecodeString(604515000) },
    { SkirmishFaction.SovietUnion, ResourceStrings.DecodeString(604514989) },
    { SkirmishFaction.ParallelEarth, ResourceStrings.DecodeString(604515000) }
  };
  private static readonly Dictionary<SkirmishTimelineSize, string> SizeLabels = new Dictionary<SkirmishTimelineSize, string>()
  {
    { SkirmishTimelineSize.Small, ResourceStrings.DecodeString(604514976) },
    { SkirmishTimelineSize.Medium, ResourceStrings.DecodeString(604514959) },
    { SkirmishTimelineSize.Large, ResourceStrings.DecodeString(604515061) }
  };
  private static readonly Dictionary<SkirmishTimelineType, string> TypeLabels = new Dictionary<SkirmishTimelineType, string>()
  {
    { SkirmishTimelineType.Balanced, ResourceStrings.DecodeString(604515040) },
    { SkirmishTimelineType.Escalating, ResourceStrings.DecodeString(604515025) },
    { SkirmishTimelineType.Concentrated, ResourceStrings.DecodeString(604515008) },
    { SkirmishTimelineType.Delayed, ResourceStrings.DecodeString(604514861) }
  };
  private static readonly Dictionary<SkirmishMapCategory, string> MapCategoryLabels = new Dictionary<SkirmishMapCategory, string>()
  {
    { SkirmishMapCategory.DenseForest, ResourceStrings.DecodeString(604514851) },
    { SkirmishMapCategory.OpenFields, ResourceStrings.DecodeString(604514831) },
    { SkirmishMapCategory.GreatLakes, ResourceStrings.DecodeString(604514937) },
    { SkirmishMapCategory.Interstate, ResourceStrings.DecodeString(604514923) }
  };
  /// <summary>
  /// Number of loadout slots per faction; it matches the six entries in each FactionUnitLabels
  /// array and drives the loadout option list in Update.
  /// </summary>
  private static readonly int MapVariantCount = 6;
  /// <summary>
  /// Per faction, the label for each loadout slot; the array index is the StartingResources value
  /// of a seat, and IsKnownLoadout uses the array length as the valid slot range.
  /// </summary>
  public static readonly Dictionary<SkirmishFaction, string[]> FactionUnitLabels = new Dictionary<SkirmishFaction, string[]>()
  {
    {
      SkirmishFaction.UnitedStates, new string[6]
      {
        ResourceStrings.DecodeString(604514902),
        ResourceStrings.DecodeString(604514884),
        ResourceStrings.DecodeString(604515255),
        ResourceStrings.DecodeString(604515239),
        ResourceStrings.DecodeString(604515220),
        ResourceStrings.DecodeString(604535708)
      }
    },
    {
      SkirmishFaction.SovietUnion, new string[6]
      {
        ResourceStrings.DecodeString(604514902),
        ResourceStrings.DecodeString(604514884),
        ResourceStrings.DecodeString(604515255),
        ResourceStrings.DecodeString(604515239),
        ResourceStrings.DecodeString(604515204),
        ResourceStrings.DecodeString(604535708)
      }
    },
    {
      SkirmishFaction.ParallelEarth,
      new string[6]
      {
        ResourceStrings.DecodeString(604514902),
        ResourceStrings.DecodeString(604514884),
        ResourceStrings.DecodeString(604515255),
        ResourceStrings.DecodeString(604515239),
        ResourceStrings.DecodeString(604515220),
        ResourceStrings.DecodeString(604535708)
      }
    }
  };

  /// <summary>
  /// Only the hosting side restores the last saved setup from the ini settings; the Opponent is
  /// then forced to Computer, so a restored setup never starts with a human opponent. Otherwise a
  /// fresh skirmish context is created. RecreateBoard runs last so the preview map exists before
  /// the first Update.
  /// </summary>
  public SkirmishScreen(Team hostTeam, NetID lobbyId)
  {
    this.hostTeam = hostTeam;
    this.LobbyId = lobbyId;
    if (this.IsHostingThisMatch && GameLogic.Instance.IniSettings.GetSkirmishSetup().HasValue())
    {
      // Inverse of the encoding in SaveSkirmishState: Base64 text, then zlib decompression, then
      // an Int32 version followed by the serialized context.
      ByteReader reader = new ByteReader(Ionic.Zlib.ZlibStream.UncompressBuffer(Convert.FromBase64String(GameLogic.Instance.IniSettings.GetSkirmishSetup().GetValue())));
      int version = reader.ReadInt32();
      // A setup written by a newer save format than this build supports is refused with an
      // exception carrying that version number.
      if (version > MissionScreen.MaxSaveVersion)
        throw new GameException(ResourceStrings.DecodeString(604531255) + version);
      this.missionContext = MissionContext.Read(reader, version);
      this.missionContext.Skirmish.GetValue().Opponent = SkirmishOpponent.Computer;
    }
    else
      this.missionContext = MissionContext.CreateSkirmish();
    this.RecreateBoard();
  }

  /// <summary>
  /// Assumes the context always carries skirmish info; all reads and writes of settings on this
  /// screen go through this reference.
  /// </summary>
  private MissionContext.SkirmishInfo CurrentSkirmishInfo
  {
    get
    {
      return missionContext.Skirmish.GetValue();
    }
  }

  private bool IsHostingThisMatch
  {
    get
    {
      return this.hostTeam == Team.Blue;
    }
  }

  /// <summary>
  /// True when the lobby ID is zero; combined with IsHostingThisMatch, the opponent choice is
  /// editable only when hosting with a nonzero lobby ID.
  /// </summary>
  private bool IsHostPlayer
  {
    get
    {
      return this.LobbyId.ID == 0UL;
    }
  }

  public void OnActivate(bool controlActivation)
  {
  }

  /// <summary>
  /// Re-registers the mission so the registry reflects the current settings after a reload.
  /// </summary>
  public void OnReload()
  {
    SkirmishScreen.RegisterMission(this.missionContext);
  }

  bool IScreen.IsFullscreen
  {
    get
    {
      return true;
    }
  }

  /// <summary>
  /// Draws the whole screen and handles its input each frame. Rows are laid out with y decreasing
  /// from one row to the next: num1 = 1338 - 50 = 1288, num2 = 1841, then each map row steps down
  /// 171 (1670, 1499, 1328). Option changes do not act here; they happen later in the callbacks run
  /// by SkirmishListScreen.
  /// </summary>
  public void Update(float deltaTime)
  {
    // True while a dropdown list is open on top of this screen; the gun overlay at the end is
    // skipped then, since the list draws its own.
    bool flag = ScreenStack.GetTopmost<SkirmishScreen.SkirmishListScreen>().HasValue();
    int columnRight = 1280;
    int columnMiddle = 2160;
    int columnMargin = 50;
    int num1 = 1338 - columnMargin;
    SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Textures.Menu.Background, Vector2.Zero);
    SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Textures.Menu.BoardEntry, Color.White, Bounds2.WithSize(1044f, 620f, 1750f, 1462f));
    SpriteBatch.DrawRotatedMirroredRegion(GameAccessors.GetSpriteSheets().Textures.Menu.Divider, Color.White, new Vector2(1916f, 624f), new Vector2(6f, 446f), Bounds2.WithCorners(0.0f, 0.0f, 1f, 1f), QuarterRotations.Rotate90, Mirror.None);
    SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().Textures.Menu.Divider, Color.White, new Vector2(1048f, num1 - 4 - columnMargin), new Vector2(1742f, 6f));
    int num2 = num1 + 553;
    this.DrawHeading(ResourceStrings.DecodeString(604515316), new Vector2(columnMiddle, num2), this.IsHostingThisMatch);
    // Changing the map category resets Seed to 0 because Seed is the variant index within a
    // category, and the previous index may not make sense for the new category.
    this.DrawOptions(new Vector2(columnMiddle, num2), this.IsHostingThisMatch, ((IEnumerable<SkirmishMapCategory>) Enum.GetValues(typeof (SkirmishMapCategory))).OfType<SkirmishMapCategory>().Select<SkirmishMapCategory, OptionsListItem>(_for => new OptionsListItem(SkirmishScreen.MapCategoryLabels[_for], this.CurrentSkirmishInfo.MapCategory == _for, () =>
    {
      this.CurrentSkirmishInfo.MapCategory = _for;
      this.CurrentSkirmishInfo.Seed = 0;
      this.RecreateBoard();
      this.SaveSkirmishState();
    })).ToArray<OptionsListItem>());
    int num3 = num2 - 171;
    this.DrawHeading(ResourceStrings.DecodeString(604515301), new Vector2(columnMiddle, num3), this.IsHostingThisMatch);
    // Eight variants per category, matching the cases 0 to 7 in GetMapInfo; any other Seed would
    // make GetMapInfo throw.
    this.DrawOptions(new Vector2(columnMiddle, num3), this.IsHostingThisMatch, Enumerable.Range(0, 8).Select<int, OptionsListItem>(_int => new OptionsListItem(SkirmishScreen.GetMapInfo(this.CurrentSkirmishInfo.MapCategory, _int).Label, this.CurrentSkirmishInfo.Seed == _int, () =>
    {
      this.CurrentSkirmishInfo.Seed = _int;
      this.RecreateBoard();
      this.SaveSkirmishState();
    })).ToArray<OptionsListItem>());
    int num4 = num3 - 171;
    this.DrawHeading(ResourceStrings.DecodeString(604515290), new Vector2(columnMiddle, num4), this.IsHostingThisMatch);
    this.DrawOptions(new Vector2(columnMiddle, num4), this.IsHostingThisMatch, new OptionsListItem[2]
    {
      new OptionsListItem(ResourceStrings.DecodeString(604515272), !this.CurrentSkirmishInfo.HasFog, () =>
      {
        this.CurrentSkirmishInfo.HasFog = false;
        this.RecreateBoard();
        this.SaveSkirmishState();
      }),
      new OptionsListItem(ResourceStrings.DecodeString(604515267), this.CurrentSkirmishInfo.HasFog, () =>
      {
        this.CurrentSkirmishInfo.HasFog = true;
        this.RecreateBoard();
        this.SaveSkirmishState();
      })
    });
    int num5 = num4 - 171;
    this.DrawHeading(ResourceStrings.DecodeString(604515125), new Vector2(columnMiddle, num5), this.IsHostingThisMatch);
    // All three difficulty choices perform the same steps: set the value, rebuild the preview,
    // then save and broadcast.
    this.DrawOptions(new Vector2(columnMiddle, num5), this.IsHostingThisMatch, new OptionsListItem[3]
    {
      new OptionsListItem(ResourceStrings.DecodeString(604515115), this.CurrentSkirmishInfo.Difficulty == Difficulty.Easy, new Action(this.OnEasyDifficultyClick)),
      new OptionsListItem(ResourceStrings.DecodeString(604515103), this.CurrentSkirmishInfo.Difficulty == Difficulty.Hard, () =>
      {
        this.CurrentSkirmishInfo.Difficulty = Difficulty.Hard;
        this.RecreateBoard();
        this.SaveSkirmishState();
      }),
      new OptionsListItem(ResourceStrings.DecodeString(604515086), this.CurrentSkirmishInfo.Difficulty == Difficulty.Veteran, () =>
      {
        this.CurrentSkirmishInfo.Difficulty = Difficulty.Veteran;
        this.RecreateBoard();
        this.SaveSkirmishState();
      })
    });
    // The saved sprite batch state is restored at the end of the using block, so the render target
    // and transform set here affect only the preview drawing.
    using (SpriteBatch.SaveState())
    {
      // Draws the mission at half scale, shifted by (-796, -120), into the preview canvas.
      Matrix4 transform = Matrix4.UniformScale(0.5f) * Matrix4.Translation(new Vector2(-796f, -120f));
      SpriteBatch.SetTargetScaled(this.missionSprite.RenderWithClear(Color.Black), transform);
      MissionScreen.SetTierBackground(DetailLevel.Default, this.CurrentSkirmishInfo.Difficulty);
      MissionScreen.DrawMissionLayers(new SpriteSource(SortableSprite.Display), this.missionMapData, this.missionTrees, (Maybe<CachedCanvas>) MaybeHelper.None, SkirmishScreen.GetStartPosition(this.CurrentSkirmishInfo), (Maybe<Tuple<Texture, Vector2>>) MaybeHelper.None);
      MissionScreen.DrawSelectionEffects();
      SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Overlays.MapPin, Vector2.Zero);
      // A marker is drawn on every cell of the preview map at a fixed offset from its screen
      // position.
      foreach (Hex cell in this.missionMapData.Cells)
        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Textures.Mission.Markers.Castle, MissionScreen.HexToScreen(cell) + new Vector2(-84f, -92f));
    }
    Vector2 center = new Vector2(1098f, num1);
    // TakeTarget ends the off-screen pass; the result is stretched to 967x689 at the preview
    // position (1098, 1288).
    SpriteBatch.DrawTextureRect(this.missionSprite.TakeTarget(true).Texture, Color.White, center, new Vector2(967f, 689f));
    SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().Textures.Menu.DividerSimple, Color.White, Bounds2.WithSize(center.X - 3f, center.Y - 4f, 976f, 750f));
    bool flag1 = GameLogic.Instance.Settings.ShowSubtitles.Value();
    // Two colour schemes, chosen by the ShowSubtitles setting; color2 is the translucent outline
    // colour.
    Color color1 = Color.FromHex(flag1 ? 4694498 : 4711060);
    Color color2 = Color.FromHex(flag1 ? 34019 : 58225).WithAlpha(0.2f);
    // Deterministic seed from the map: category index * 100 + variant + 1; for example category 2
    // with variant 3 gives 203. Because of the +1, category 0 with variant 0 still gives 1.
    // RegisterMission derives its antagonist seed with the same formula.
    Xorshift128Plus key = new Xorshift128Plus((ulong) ((int) this.CurrentSkirmishInfo.MapCategory * 100 + this.CurrentSkirmishInfo.Seed + 1));
    // Both values come from the same generator in this order, so the text stays identical on every
    // frame for a given map; reordering the calls would change both values.
    string data = string.Format(ResourceStrings.DecodeString(604529688), key.NextInt(10000, 20000), CampaignScreen.FormatElapsed(key));
    Vector2 position = center + new Vector2(953f, 705f);
    // The caption gets an outline: four copies offset by one pixel left, right, down and up in the
    // translucent colour, then the main copy drawn on top of them in color1.
    TextDrawingOptions textDrawingOptions1 = SpriteBatch.CreateTextOptionsAt(data, position, GameAccessors.GetFontSet().TacticalHudFont, Color.White).AlignedRight();
    TextDrawingOptions textDrawingOptions2 = textDrawingOptions1.WithPosition(position + new Vector2(-1f, 0.0f)).WithColor(color2);
    textDrawingOptions2.Draw();
    textDrawingOptions2 = textDrawingOptions1.WithPosition(position + new Vector2(1f, 0.0f)).WithColor(color2);
    textDrawingOptions2.Draw();
    textDrawingOptions2 = textDrawingOptions1.WithPosition(position + new Vector2(0.0f, -1f)).WithColor(color2);
    textDrawingOptions2.Draw();
    textDrawingOptions2 = textDrawingOptions1.WithPosition(position + new Vector2(0.0f, 1f)).WithColor(color2);
    textDrawingOptions2.Draw();
    textDrawingOptions2 = textDrawingOptions1.WithPosition(position).WithColor(color1);
    textDrawingOptions2.Draw();
    // 1288 - (72 + 100) = 1116 is the y of the opponent row.
    int y1 = num1 - (72 + columnMargin * 2);
    this.DrawSubheading(ResourceStrings.DecodeString(604515193), new Vector2(columnRight, y1), this.IsHostingThisMatch && !this.IsHostPlayer);
    this.DrawOptions(new Vector2(columnRight, y1), this.IsHostingThisMatch && !this.IsHostPlayer, new OptionsListItem[2]
    {
      new OptionsListItem(ResourceStrings.DecodeString(604515182), this.CurrentSkirmishInfo.Opponent == SkirmishOpponent.Computer, () =>
      {
        // Choosing the computer closes the lobby to new joiners and sends Ready; the Ready case in
        // ProcessLobbyEvents makes the receiving side Cancel, so a connected opponent leaves.
        SteamMatchmaking.SetLobbyJoinable((CSteamID) this.LobbyId, false);
        SteamLobbyHelper.SendChatMessage(this.LobbyId, SkirmishMessage.CreateReady());
        this.CurrentSkirmishInfo.Opponent = SkirmishOpponent.Computer;
        this.SaveSkirmishState();
      }),
      new OptionsListItem(ResourceStrings.DecodeString(604515167), this.CurrentSkirmishInfo.Opponent == SkirmishOpponent.Human, new Action(this.HostChoosesOpponentHuman))
    });
    if (this.CurrentSkirmishInfo.Opponent == SkirmishOpponent.Human)
    {
      this.DrawSubheading(ResourceStrings.DecodeString(604515155), new Vector2(columnMiddle, y1), this.IsHostingThisMatch);
      // The opponent is the first lobby member other than the local user, if there is one.
      Maybe<NetID> maybe = Utility.FirstOrNothing<NetID>(SteamLobbyHelper.GetLobbyMembers(this.LobbyId).Where<NetID>(member => member != NetID.GetCurrentUser()));
      if (maybe.HasValue() && maybe.GetValue().ID != 0UL)
      {
        // Only the hosting side can press this button. Pressing it sends Ready, and the receiving
        // side reacts to that by calling Cancel and leaving the lobby.
        string label = string.Format(this.IsHostingThisMatch ? ResourceStrings.DecodeString(604515138) : ResourceStrings.DecodeString(604509483), SteamFriends.GetFriendPersonaName((CSteamID) maybe.GetValue()).ToUpper());
        if (this.DrawButton(new Vector2(columnMiddle, y1), label, this.IsHostingThisMatch))
          SteamLobbyHelper.SendChatMessage(this.LobbyId, SkirmishMessage.CreateReady());
      }
      else if (this.DrawButton(new Vector2(columnMiddle, y1), ResourceStrings.DecodeString(604515501), this.IsHostingThisMatch))
        SteamFriends.ActivateGameOverlayInviteDialog((CSteamID) this.LobbyId);
    }
    else
    {
      this.DrawSubheading(ResourceStrings.DecodeString(604515481), new Vector2(columnMiddle, y1), this.IsHostingThisMatch);
      // Behaviour does not affect the map, so its callback saves without rebuilding the board.
      this.DrawOptions(new Vector2(columnMiddle, y1), this.IsHostingThisMatch, ((IEnumerable<SkirmishBehavior>) Enum.GetValues(typeof (SkirmishBehavior))).OfType<SkirmishBehavior>().Select<SkirmishBehavior, OptionsListItem>(let =>
      {
        SkirmishBehavior behavior = let;
        return new OptionsListItem(SkirmishScreen.BehaviorLabels[behavior], this.CurrentSkirmishInfo.Behavior == behavior, () =>
        {
          this.CurrentSkirmishInfo.Behavior = behavior;
          this.SaveSkirmishState();
        });
      }).ToArray<OptionsListItem>());
    }
    // Divider drawn between the opponent row and the seat columns.
    SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().Textures.Menu.Divider, Color.White, new Vector2(1048f, y1 + 2 - columnMargin), new Vector2(1742f, 6f));
    // 1116 - (67 + 100) = 949 is the top y of the two seat columns.
    int num6 = y1 - (67 + columnMargin * 2);
    // Index 0 is the Blue seat in the left column (x 1280), index 1 is the Orange seat in the
    // right column (x 2160).
    for (int index = 0; index < 2; ++index)
    {
      Team seat = index == 0 ? Team.Blue : Team.Orange;
      // A seat is editable by its owner, or by the hosting side when the Orange seat belongs to
      // the computer.
      bool enabled = this.hostTeam == seat || this.IsHostingThisMatch && this.CurrentSkirmishInfo.Opponent == SkirmishOpponent.Computer;
      int columnX = index == 0 ? columnRight : columnMiddle;
      int y2 = num6;
      StyleFactory.DrawFittedText(string.Format(ResourceStrings.DecodeString(604529688), SkirmishScreen.FactionHeaders[this.CurrentSkirmishInfo.Factions.Get(seat)], SkirmishScreen.FactionUnitLabels[this.CurrentSkirmishInfo.Factions.Get(seat)][this.CurrentSkirmishInfo.StartingResources.Get(seat)]).ToUpper(), new Vector2(seat == Team.Blue ? 420f : 3426f, 2154f), TextAlignment.TopCenter, false, int.MaxValue);
      Texture texture = seat == Team.Blue ? GameAccessors.GetSpriteSheets().Textures.Menu.DeckQuestionMark : GameAccessors.GetSpriteSheets().Textures.Menu.DeckExclamationMark;
      SpriteBatch.DrawTexture(texture, Color.White.WithAlpha(0.5f), texture.DrawingOrigin);
      // The unlock check applies only to the local player's own seat; the other seat always lists
      // Parallel Earth so a value the peer chose still shows.
      bool parallelEarthUnlocked = seat == this.hostTeam ? this.IsParallelEarthUnlocked() : true;
      this.DrawSubheading(ResourceStrings.DecodeString(604515470), new Vector2(columnX, y2), enabled);
      this.DrawOptions(new Vector2(columnX, y2), enabled, ((IEnumerable<SkirmishFaction>) Enum.GetValues(typeof (SkirmishFaction))).OfType<SkirmishFaction>().Where<SkirmishFaction>(_faction => _faction != SkirmishFaction.ParallelEarth || parallelEarthUnlocked).Select<SkirmishFaction, OptionsListItem>(let => new OptionsListItem(SkirmishScreen.FactionLabels[let], this.CurrentSkirmishInfo.Factions.Get(seat) == let, () =>
      {
        this.CurrentSkirmishInfo.Factions.Set(seat, let);
        this.SaveSkirmishState();
      })).ToArray<OptionsListItem>());
      y2 -= 82;
      List<OptionsListItem> list1 = new List<OptionsListItem>();
      for (int index1 = 0; index1 < SkirmishScreen.MapVariantCount; ++index1)
      {
        // The loop variable is copied because a C# for-loop variable is shared across iterations;
        // capturing index1 directly would make every callback see the final value.
        int variant = index1;
        string upper = SkirmishScreen.FactionUnitLabels[this.CurrentSkirmishInfo.Factions.Get(seat)][variant].ToUpper();
        list1.Add(new OptionsListItem(upper, this.CurrentSkirmishInfo.StartingResources.Get(seat) == variant, () =>
        {
          this.CurrentSkirmishInfo.StartingResources.Set(seat, variant);
          this.SaveSkirmishState();
        }));
      }
      this.DrawOptions(new Vector2(columnX, y2), enabled, list1.ToArray());
      y2 -= 67 + columnMargin;
      this.DrawSubheading(ResourceStrings.DecodeString(604515580), new Vector2(columnX, y2), enabled);
      this.DrawOptions(new Vector2(columnX, y2), enabled, ((IEnumerable<SkirmishTimelineSize>) Enum.GetValues(typeof (SkirmishTimelineSize))).OfType<SkirmishTimelineSize>().Select<SkirmishTimelineSize, OptionsListItem>(let => new OptionsListItem(SkirmishScreen.SizeLabels[let], this.CurrentSkirmishInfo.TimelineSizes.Get(seat) == let, () =>
      {
        this.CurrentSkirmishInfo.TimelineSizes.Set(seat, let);
        this.SaveSkirmishState();
      })).ToArray<OptionsListItem>());
      y2 -= 80;
      List<OptionsListItem> list2 = new List<OptionsListItem>();
      foreach (SkirmishTimelineType skirmishTimelineType in Enum.GetValues(typeof (SkirmishTimelineType)))
      {
        SkirmishTimelineType type = skirmishTimelineType;
        // Shows the three intensity point counts for the seat's current size with this type, plus
        // an extra marker for types that use reinforcements.
        int[] timeline = SkirmishScreen.GetTimelineCounts(this.CurrentSkirmishInfo.TimelineSizes.Get(seat), type);
        string label = string.Format(ResourceStrings.DecodeString(604515565), SkirmishScreen.TypeLabels[type], timeline[0], timeline[1], timeline[2], SkirmishScreen.UsesReinforcements(type) ? ResourceStrings.DecodeString(604515542) : string.Empty);
        list2.Add(new OptionsListItem(label, this.CurrentSkirmishInfo.TimelineTypes.Get(seat) == type, () =>
        {
          this.CurrentSkirmishInfo.TimelineTypes.Set(seat, type);
          this.SaveSkirmishState();
        }));
      }
      this.DrawOptions(new Vector2(columnX, y2), enabled, list2.ToArray());
      // The deck preview uses the same BuildDeck call that RegisterMission uses for the real
      // mission.
      DeckItem[] deck = SkirmishScreen.BuildDeck(this.CurrentSkirmishInfo.Factions.Get(seat), this.CurrentSkirmishInfo.StartingResources.Get(seat), this.CurrentSkirmishInfo.TimelineSizes.Get(seat), this.CurrentSkirmishInfo.TimelineTypes.Get(seat));
      float num7 = MissionScreen.ComputeDeckBalance(deck);
      // The stack starts at a fixed x per seat and at y 1890 minus twice the deck balance.
      Vector2 vector2 = new Vector2(index == 0 ? 110f : 3116f, 1890f - 2f * num7);
      foreach (DeckItem deckItem in deck)
      {
        // Pinned lead units are tinted only when the seat's timeline type uses reinforcements.
        bool tint = deckItem.IsPinned && SkirmishScreen.UsesReinforcements(this.CurrentSkirmishInfo.TimelineTypes.Get(seat));
        Bounds2 bounds;
        Maybe<UnitAmount> amount;
        StyleFactory.DrawUnitPanel(deckItem.Unit, seat, this.hostTeam, index == 0 ? Mirror.None : Mirror.Horizontal, vector2, AbilityState.Active, 0, deckItem.Quantity, tint, num7, false, out bounds, out amount);
        // Each panel moves the next one down by its own height plus 14 plus the balance value, so
        // a larger balance spreads the stack further apart.
        vector2.Y -= bounds.Height + 14f + num7;
      }
    }
    Texture tx;
    Button ainpBounds1;
    // Begin is offered only to the hosting side, only when not waiting for an acknowledgement, and
    // only when the opponent is the computer or the lobby has exactly two members.
    if (this.IsHostingThisMatch && !this.attemptingToStartMission && (this.CurrentSkirmishInfo.Opponent == SkirmishOpponent.Computer || SteamLobbyHelper.GetLobbyMembers(this.LobbyId).Count == 2))
    {
      ainpBounds1 = StyleFactory.MakeButtonInBounds(GameAccessors.GetSpriteSheets().Textures.Menu.Begin, GameAccessors.GetSpriteSheets().Textures.Menu.BeginHover, null, new Vector2(2354f, 152f), Bounds2.WithSize(28f, 46f, 352f, 126f));
      if (ainpBounds1.UpdateAndCheckClick(true, true, new Key?(), true))
      {
        // Draws from the session generator until it gets a nonzero seed.
        ulong num8 = 0UL;
        while (num8 == 0UL)
          num8 = GameEnvironment.CurrentSession.NextRaw();
        // The hosting side starts first and then sends the seed; the Seed case in
        // ProcessLobbyEvents starts the peer's mission with the same value.
        this.StartMission(num8);
        SteamLobbyHelper.SendChatMessage(this.LobbyId, SkirmishMessage.CreateSeed(num8));
        Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.LongMenuChange);
      }
    }
    else
      SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Textures.Menu.Done, new Vector2(2354f, 152f));
    // Close button hit area; Escape also cancels, even when the cursor is elsewhere.
    Bounds2 ainpBounds2 = Bounds2.WithSize(2735f, 2023f, 57f, 58f);
    bool isHovered = ainpBounds2.Contains(InputHelper.GetCursorPosition());
    if (isHovered)
      SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Textures.Menu.Plus, new Vector2(2726f, 2012f));
    if (isHovered && InputHelper.IsMouseButtonPressed(MouseButton.Left) || InputHelper.IsKeyPressed(Key.ESCAPE))
    {
      this.Cancel();
      Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.Back);
    }
    // Debug-only button: registers the current mission and opens the map editor on this map's
    // scenario.
    if (DebugFlags.Enabled)
    {
      ainpBounds1 = Drawing.CreateLabeled(ResourceStrings.DecodeString(604565612), center + new Vector2(25f, 24f), new Vector2(45f, 80f));
      if (ainpBounds1.UpdateAndCheckClick(true, true, new Key?(), true))
      {
        SkirmishScreen.RegisterMission(this.missionContext);
        Mission metadata = Missions.GetMission(MissionID.Z101_SkirmishPlaceholder);
        metadata.Scenario = new MapHolder(SkirmishScreen.GetMapInfo(this.CurrentSkirmishInfo.MapCategory, this.CurrentSkirmishInfo.Seed).Description);
        ScreenStack.PushScreen(MapEditorScreen.OpenFromMission(metadata));
      }
    }
    if (!flag)
    {
      tx = GameAccessors.GetSpriteSheets().Textures.Menu.GunOverlay;
      color1 = Color.White;
      SpriteBatch.DrawTexture(tx, color1.WithAlpha(0.5f), Vector2.Zero);
    }
    // Joining side: the first frame this screen is topmost with no transition running while the
    // flag is set, it clears the flag and sends Acknowledge, which clears the host's flag and lets
    // the host see Begin again.
    if (!this.IsHostingThisMatch && this.attemptingToStartMission && (ScreenStack.GetTopScreen().GetValue() == this && ScreenStack.GetTransition().IsNone()))
    {
      this.attemptingToStartMission = false;
      SteamLobbyHelper.SendChatMessage(this.LobbyId, SkirmishMessage.CreateAcknowledge());
    }
  }

  /// <summary>
  /// Must be polled regularly. It handles membership changes for this lobby first, then chat
  /// messages, and then replays queued commands into a MissionScreen if one is on the stack.
  /// </summary>
  public void ProcessLobbyEvents()
  {
    foreach (Steamworks.LobbyChatUpdate_t chatUpdate in Steam.Enumerate<Steamworks.LobbyChatUpdate_t>(a => a.m_ulSteamIDLobby == this.LobbyId.ID))
    {
      // Changes concerning the local user are ignored.
      if (chatUpdate.m_ulSteamIDUserChanged != NetID.GetCurrentUser().ID)
      {
        // The state is compared for equality with Entered, so any other value, including combined
        // flags, counts as the member leaving.
        ChatMemberState state = (ChatMemberState) (int) chatUpdate.m_rgfChatMemberStateChange;
        // A newcomer immediately receives the full current context from the hosting side.
        if (this.IsHostingThisMatch && state == ChatMemberState.Entered)
          SteamLobbyHelper.SendChatMessage(this.LobbyId, SkirmishMessage.CreateContext(this.missionContext));
        // When the other member leaves, the hosting side stops waiting for an acknowledgement and
        // lets an open mission continue with its own team choice.
        if (this.IsHostingThisMatch && state != ChatMemberState.Entered)
        {
          this.attemptingToStartMission = false;
          ScreenStack.GetTopmost<MissionScreen>().IfPresent(missionScreen => missionScreen.EnsureTeamSelected());
        }
        // On the joining side, the other member leaving ends the session and the screen.
        if (!this.IsHostingThisMatch && state != ChatMemberState.Entered)
          this.Cancel();
      }
    }
    foreach (Steamworks.LobbyChatMsg_t chatMessage in Steam.Enumerate<Steamworks.LobbyChatMsg_t>(a => a.m_ulSteamIDLobby == this.LobbyId.ID))
    {
      NetID src;
      SkirmishMessage msg;
      // Unreadable messages and messages from the local user are skipped.
      if (SteamLobbyHelper.TryReadChatMessage(chatMessage, out src, out msg) && src != NetID.GetCurrentUser())
      {
        switch (msg.Kind)
        {
          // Only the Orange seat is updated, from values validated against the local tables;
          // SaveSkirmishState then stores and rebroadcasts the context when this side hosts.
          case LobbyMessageKind.Timeline:
            if (!SkirmishScreen.IsKnownLoadout(msg.Faction, msg.Slot, msg.TimelineSize, msg.TimelineType))
              continue;
            this.CurrentSkirmishInfo.Factions.Set(Team.Orange, msg.Faction);
            this.CurrentSkirmishInfo.StartingResources.Set(Team.Orange, msg.Slot);
            this.CurrentSkirmishInfo.TimelineSizes.Set(Team.Orange, msg.TimelineSize);
            this.CurrentSkirmishInfo.TimelineTypes.Set(Team.Orange, msg.TimelineType);
            this.SaveSkirmishState();
            continue;
          case LobbyMessageKind.Command:
            this.actionQueue.Enqueue(msg.Command);
            continue;
          // A context with any unknown seat value is ignored. The board is rebuilt only if map
          // category, variant, fog or difficulty changed, since loadout changes alone do not alter
          // the map.
          case LobbyMessageKind.Context:
            if (!SkirmishScreen.HasKnownLoadouts(msg.Context.Skirmish.GetValue()))
              continue;
            bool flag = false;
            if (this.CurrentSkirmishInfo.MapCategory != msg.Context.Skirmish.GetValue().MapCategory || this.CurrentSkirmishInfo.Seed != msg.Context.Skirmish.GetValue().Seed || (this.CurrentSkirmishInfo.HasFog != msg.Context.Skirmish.GetValue().HasFog || this.CurrentSkirmishInfo.Difficulty != msg.Context.Skirmish.GetValue().Difficulty))
              flag = true;
            this.missionContext = msg.Context;
            if (flag)
              this.RecreateBoard();
            // If the received context gives the local seat a faction that is locked here, it falls
            // back to Soviet Union and saves; on the joining side that save sends the corrected
            // seat back as a Timeline message.
            if (this.CurrentSkirmishInfo.Factions.Get(this.hostTeam) == SkirmishFaction.ParallelEarth && !this.IsParallelEarthUnlocked())
            {
              this.CurrentSkirmishInfo.Factions.Set(this.hostTeam, SkirmishFaction.SovietUnion);
              this.SaveSkirmishState();
            }
            continue;
          case LobbyMessageKind.Seed:
            this.StartMission(msg.Seed);
            continue;
          // Clears the wait, so the hosting side's Begin button can appear again.
          case LobbyMessageKind.Acknowledge:
            this.attemptingToStartMission = false;
            continue;
          // Ready makes the receiving side leave; both opponent-row actions in Update send it.
          case LobbyMessageKind.Ready:
            this.Cancel();
            continue;
          case LobbyMessageKind.Cancel:
            ScreenStack.GetTopmost<MissionScreen>().IfPresent(missionScreen => missionScreen.EnsureTeamSelected());
            continue;
          // Any other message kind throws.
          default:
            throw new UnsupportedShapeException();
        }
      }
    }
    ScreenStack.GetTopmost<MissionScreen>().IfPresent(new Action<MissionScreen>(this.HandleMissionPlayerActions));
  }

  /// <summary>
  /// Wraps a command in a Command message; the peer queues it and applies it to its MissionScreen
  /// on its next ProcessLobbyEvents.
  /// </summary>
  public void SendCommand(SessionCommand startTurnSig)
  {
    SteamLobbyHelper.SendChatMessage(this.LobbyId, SkirmishMessage.CreateCommand(startTurnSig));
  }

  /// <summary>
  /// Sends a Cancel-kind message; the receiver reacts by calling EnsureTeamSelected on its open
  /// MissionScreen.
  /// </summary>
  public void BroadcastReady()
  {
    SteamLobbyHelper.SendChatMessage(this.LobbyId, SkirmishMessage.CreateCancel());
  }

  /// <summary>
  /// Used by both sides with the same seed. The launch count is incremented before RegisterMission
  /// because RegisterMission picks the music from that count.
  /// </summary>
  private void StartMission(ulong seed)
  {
    IniSettings state = GameLogic.Instance.IniSettings;
    state.SetSkirmishLaunchCount(state.GetSkirmishLaunchCount() + 1);
    SkirmishScreen.RegisterMission(this.missionContext);
    ScreenStack.PushScreen(new MissionScreen(this.missionContext, this.hostTeam, seed), (Maybe<AnimatedEffect>) Transitions.SlideUpTransition, (Maybe<AnimatedEffect>) Transitions.FadeInTransition);
    GameLogic.Instance.Analytics.LogMissionStart(this.missionContext.ResolveMission(), 0, false);
    GameLogic.Instance.Analytics.LogMissionState(this.missionContext);
    GameLogic.Instance.Music.PlayMusic(this.missionContext.ResolveMusic());
    // Only human matches wait for an acknowledgement.
    if (this.CurrentSkirmishInfo.Opponent == SkirmishOpponent.Human)
      this.attemptingToStartMission = true;
    this.actionQueue.Clear();
  }

  /// <summary>
  /// Leaves the lobby. If a mission is already running, this screen is removed without a transition
  /// and the mission keeps a team; otherwise the screen pops with a transition and menu music
  /// resumes.
  /// </summary>
  private void Cancel()
  {
    SteamMatchmaking.LeaveLobby((CSteamID) this.LobbyId);
    Maybe<MissionScreen> screen = ScreenStack.GetTopmost<MissionScreen>();
    if (screen.HasValue())
    {
      ScreenStack.TryPop<SkirmishScreen>();
      screen.GetValue().EnsureTeamSelected();
    }
    else
    {
      ScreenStack.PopScreen((Maybe<AnimatedEffect>) Transitions.SlideUpTransition, (Maybe<AnimatedEffect>) Transitions.FadeInTransition);
      GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().Music.UrbanTension);
    }
  }

  /// <summary>
  /// The hosting side broadcasts the full context and stores it as an Int32 version followed by the
  /// context, zlib-compressed and Base64-encoded, the format the constructor reads back. The
  /// joining side only sends its Orange seat as a Timeline message.
  /// </summary>
  private void SaveSkirmishState()
  {
    if (this.IsHostingThisMatch)
    {
      SteamLobbyHelper.SendChatMessage(this.LobbyId, SkirmishMessage.CreateContext(this.missionContext));
      ByteWriter skirmishSettings = new ByteWriter();
      skirmishSettings.WriteInt(MissionScreen.MaxSaveVersion);
      this.missionContext.Write(skirmishSettings);
      GameLogic.Instance.IniSettings.SetSkirmishSetup((Maybe<string>) Convert.ToBase64String(Ionic.Zlib.ZlibStream.CompressBuffer(skirmishSettings.ToArray())));
    }
    else
      SteamLobbyHelper.SendChatMessage(this.LobbyId, SkirmishMessage.CreateTimeline(this.CurrentSkirmishInfo.Factions.Get(Team.Orange), this.CurrentSkirmishInfo.StartingResources.Get(Team.Orange), this.CurrentSkirmishInfo.TimelineSizes.Get(Team.Orange), this.CurrentSkirmishInfo.TimelineTypes.Get(Team.Orange)));
  }

  /// <summary>
  /// Validates values from the peer against the local tables. The slot must lie in 0 to
  /// labels.Length - 1, which is 0 to 5 with six labels, so slot 6 or -1 is rejected.
  /// </summary>
  private static bool IsKnownLoadout(SkirmishFaction faction, int slot, SkirmishTimelineSize size, SkirmishTimelineType type)
  {
    string[] labels;
    return SkirmishScreen.FactionUnitLabels.TryGetValue(faction, out labels) && SkirmishScreen.FactionHeaders.ContainsKey(faction) && SkirmishScreen.FactionLabels.ContainsKey(faction) && slot >= 0 && slot < labels.Length && SkirmishScreen.SizeLabels.ContainsKey(size) && SkirmishScreen.TypeLabels.ContainsKey(type);
  }

  /// <summary>
  /// Both seats must pass; the first invalid seat rejects the whole context.
  /// </summary>
  private static bool HasKnownLoadouts(MissionContext.SkirmishInfo info)
  {
    foreach (Team team in new Team[2] { Team.Blue, Team.Orange })
    {
      if (!SkirmishScreen.IsKnownLoadout(info.Factions.Get(team), info.StartingResources.Get(team), info.TimelineSizes.Get(team), info.TimelineTypes.Get(team)))
        return false;
    }
    return true;
  }

  /// <summary>
  /// Parallel Earth is available once mission C351 has any nonzero status, or whenever the game
  /// runs offline.
  /// </summary>
  private bool IsParallelEarthUnlocked()
  {
    return GameLogic.Instance.IniSettings.GetMissionStatus(MissionID.C351) != 0 || GameEnvironment.IsOffline;
  }

  private void RecreateBoard()
  {
    this.missionMapData = SkirmishScreen.LoadMap(this.CurrentSkirmishInfo);
    this.missionTrees = MissionScreen.CreateTreePlacements(this.missionMapData);
  }

  /// <summary>
  /// Builds and registers the mission for the current settings. Music rotates with the launch count
  /// modulo 7: 0 gives the base track and 1 to 6 the others; for example, a count of 8 gives 1.
  /// PositiveModulo keeps the index in 0 to 6.
  /// </summary>
  public static void RegisterMission(MissionContext missionContext)
  {
    MissionContext.SkirmishInfo skirmishInfo = missionContext.Skirmish.GetValue();
    Sound sound;
    switch (Utility.PositiveModulo(GameLogic.Instance.IniSettings.GetSkirmishLaunchCount(), 7))
    {
      case 1:
        sound = GameAccessors.GetSoundBank().Music.SetupAirbaseBana;
        break;
      case 2:
        sound = GameAccessors.GetSoundBank().Music.SetupAirbaseClear;
        break;
      case 3:
        sound = GameAccessors.GetSoundBank().Music.SetupAirbaseEq;
        break;
      case 4:
        sound = GameAccessors.GetSoundBank().Music.SetupAirbaseFin;
        break;
      case 5:
        sound = GameAccessors.GetSoundBank().Music.SetupAirbaseOc;
        break;
      case 6:
        sound = GameAccessors.GetSoundBank().Music.SetupAirbaseTunt;
        break;
      default:
        sound = GameAccessors.GetSoundBank().Music.SetupAirbaseBase;
        break;
    }
    // Each team's layout pairs its per-intensity point counts with its deck.
    Func<Team, Layout> func1 = team => new Layout()
    {
      Quantities = SkirmishScreen.GetTimelineCounts(skirmishInfo.TimelineSizes.Get(team), skirmishInfo.TimelineTypes.Get(team)),
      Items = SkirmishScreen.BuildDeck(skirmishInfo.Factions.Get(team), skirmishInfo.StartingResources.Get(team), skirmishInfo.TimelineSizes.Get(team), skirmishInfo.TimelineTypes.Get(team))
    };
    Mission mission = new Mission()
    {
      MissionId = MissionID.Z101_SkirmishPlaceholder,
      Description = ResourceStrings.DecodeString(604529829),
      Scenario = new MapHolder(SkirmishScreen.LoadMap(skirmishInfo)),
      Music = sound,
      StartPosition = SkirmishScreen.GetStartPosition(skirmishInfo),
      ArtSet = DetailLevel.Default,
      BackgroundTier = skirmishInfo.Difficulty,
      UnitsByTeam = new TeamValues<Layout>(func1(Team.Blue), func1(Team.Orange)),
      EarliestSaveVersion = 0
    };
    // Antagonist units are generated only for a computer opponent: the Orange deck and points
    // supply the units, and the Blue deck decides whether air-defence units may appear.
    if (skirmishInfo.Opponent == SkirmishOpponent.Computer)
    {
      // Same seed formula as the preview caption in Update, so a given map always produces the
      // same antagonist lists.
      ulong seed = (ulong) ((int) skirmishInfo.MapCategory * 100 + skirmishInfo.Seed + 1);
      mission.Antagonists = SkirmishScreen.BuildAntagonistUnits(mission.UnitsByTeam.Get(Team.Orange).Items, mission.UnitsByTeam.Get(Team.Orange).Quantities, mission.UnitsByTeam.Get(Team.Blue).Items, seed);
    }
    Missions.Register(mission);
  }

  /// <summary>
  /// When HasFog is set, the loaded map is mirrored; GetStartPosition mirrors its X to match.
  /// </summary>
  public static MapData LoadMap(MissionContext.SkirmishInfo skirmishInfo)
  {
    MapData mapData = MapData.Load(MapHolder.ResolvePath(SkirmishScreen.GetMapInfo(skirmishInfo.MapCategory, skirmishInfo.Seed).Description));
    if (skirmishInfo.HasFog)
      mapData = mapData.Mirror(MapVariant.Mirrored);
    return mapData;
  }

  /// <summary>
  /// Returns None when the borrowed start position is absent. With HasFog set, X is reflected as
  /// 225 - X, so X = 100 becomes 125.
  /// </summary>
  public static Maybe<Vector2> GetStartPosition(MissionContext.SkirmishInfo skirmishInfo)
  {
    NamedPosition skirmishMap = SkirmishScreen.GetMapInfo(skirmishInfo.MapCategory, skirmishInfo.Seed);
    if (!skirmishMap.Position.HasValue())
      return (Maybe<Vector2>) MaybeHelper.None;
    return (Maybe<Vector2>) new Vector2(skirmishInfo.HasFog ? 225f - skirmishMap.Position.GetValue().X : skirmishMap.Position.GetValue().X, skirmishMap.Position.GetValue().Y);
  }

  /// <summary>
  /// Four categories with eight variants each; each entry pairs two strings with the start position
  /// of an existing mission. The label is shown in the variant list and the description is the map
  /// path LoadMap resolves. Any other category or variant throws.
  /// </summary>
  public static NamedPosition GetMapInfo(SkirmishMapCategory category, int variant)
  {
    switch (category)
    {
      case SkirmishMapCategory.DenseForest:
        switch (variant)
        {
          case 0:
            return new NamedPosition(ResourceStrings.DecodeString(604515529), ResourceStrings.DecodeString(604515387), Missions.GetMission(MissionID.C123).StartPosition);
          case 1:
            return new NamedPosition(ResourceStrings.DecodeString(604515368), ResourceStrings.DecodeString(604515355), Missions.GetMission(MissionID.C132).StartPosition);
          case 2:
            return new NamedPosition(ResourceStrings.DecodeString(604515336), ResourceStrings.DecodeString(604515445), Missions.GetMission(MissionID.C133).StartPosition);
          case 3:
            return new NamedPosition(ResourceStrings.DecodeString(604515434), ResourceStrings.DecodeString(604515413), Missions.GetMission(MissionID.C211A).StartPosition);
          case 4:
            return new NamedPosition(ResourceStrings.DecodeString(604515402), ResourceStrings.DecodeString(604515764), Missions.GetMission(MissionID.C213A).StartPosition);
          case 5:
            return new NamedPosition(ResourceStrings.DecodeString(604515749), ResourceStrings.DecodeString(604515735), Missions.GetMission(MissionID.C251).StartPosition);
          case 6:
            return new NamedPosition(ResourceStrings.DecodeString(604515716), ResourceStrings.DecodeString(604515828), Missions.GetMission(MissionID.C253).StartPosition);
          case 7:
            return new NamedPosition(ResourceStrings.DecodeString(604515813), ResourceStrings.DecodeString(604515799), Missions.GetMission(MissionID.C313A).StartPosition);
        }
        break;
      case SkirmishMapCategory.OpenFields:
        switch (variant)
        {
          case 0:
            return new NamedPosition(ResourceStrings.DecodeString(604515780), ResourceStrings.DecodeString(604515639), Missions.GetMission(MissionID.C111).StartPosition);
          case 1:
            return new NamedPosition(ResourceStrings.DecodeString(604515620), ResourceStrings.DecodeString(604515607), Missions.GetMission(MissionID.C221).StartPosition);
          case 2:
            return new NamedPosition(ResourceStrings.DecodeString(604515588), ResourceStrings.DecodeString(604515703), Missions.GetMission(MissionID.C252).StartPosition);
          case 3:
            return new NamedPosition(ResourceStrings.DecodeString(604515684), ResourceStrings.DecodeString(604515668), Missions.GetMission(MissionID.C223).StartPosition);
          case 4:
            return new NamedPosition(ResourceStrings.DecodeString(604515653), ResourceStrings.DecodeString(604516023), Missions.GetMission(MissionID.C322).StartPosition);
          case 5:
            return new NamedPosition(ResourceStrings.DecodeString(604516004), ResourceStrings.DecodeString(604515991), Missions.GetMission(MissionID.C332).StartPosition);
          case 6:
            return new NamedPosition(ResourceStrings.DecodeString(604515972), ResourceStrings.DecodeString(604516084), Missions.GetMission(MissionID.C333).StartPosition);
          case 7:
            return new NamedPosition(ResourceStrings.DecodeString(604516069), ResourceStrings.DecodeString(604516052), Missions.GetMission(MissionID.C342).StartPosition);
        }
        break;
      case SkirmishMapCategory.GreatLakes:
        switch (variant)
        {
          case 0:
            return new NamedPosition(ResourceStrings.DecodeString(604516037), ResourceStrings.DecodeString(604515889), Missions.GetMission(MissionID.C241).StartPosition);
          case 1:
            return new NamedPosition(ResourceStrings.DecodeString(604515878), ResourceStrings.DecodeString(604515856), Missions.GetMission(MissionID.C112).StartPosition);
          case 2:
            return new NamedPosition(ResourceStrings.DecodeString(604515841), ResourceStrings.DecodeString(604515951), Missions.GetMission(MissionID.C122).StartPosition);
          case 3:
            return new NamedPosition(ResourceStrings.DecodeString(604515932), ResourceStrings.DecodeString(604515912), Missions.GetMission(MissionID.C242).StartPosition);
          case 4:
            return new NamedPosition(ResourceStrings.DecodeString(604516281), ResourceStrings.DecodeString(604516267), Missions.GetMission(MissionID.C243).StartPosition);
          case 5:
            return new NamedPosition(ResourceStrings.DecodeString(604516248), ResourceStrings.DecodeString(604516231), Missions.GetMission(MissionID.C311A).StartPosition);
          case 6:
            return new NamedPosition(ResourceStrings.DecodeString(604516340), ResourceStrings.DecodeString(604516322), Missions.GetMission(MissionID.C312A).StartPosition);
          case 7:
            return new NamedPosition(ResourceStrings.DecodeString(604516307), ResourceStrings.DecodeString(604516159), Missions.GetMission(MissionID.C343).StartPosition);
        }
        break;
      case SkirmishMapCategory.Interstate:
        switch (variant)
        {
          case 0:
            return new NamedPosition(ResourceStrings.DecodeString(604516140), ResourceStrings.DecodeString(604516117), Missions.GetMission(MissionID.C102).StartPosition);
          case 1:
            return new NamedPosition(ResourceStrings.DecodeString(604516106), ResourceStrings.DecodeString(604516211), Missions.GetMission(MissionID.C121).StartPosition);
          case 2:
            return new NamedPosition(ResourceStrings.DecodeString(604516192), ResourceStrings.DecodeString(604516169), Missions.GetMission(MissionID.C212A).StartPosition);
          case 3:
            return new NamedPosition(ResourceStrings.DecodeString(604623038), ResourceStrings.DecodeString(604623015), Missions.GetMission(MissionID.C233).StartPosition);
          case 4:
            return new NamedPosition(ResourceStrings.DecodeString(604622996), ResourceStrings.DecodeString(604623101), Missions.GetMission(MissionID.C222).StartPosition);
          case 5:
            return new NamedPosition(ResourceStrings.DecodeString(604623090), ResourceStrings.DecodeString(604623067), Missions.GetMission(MissionID.C341).StartPosition);
          case 6:
            return new NamedPosition(ResourceStrings.DecodeString(604623048), ResourceStrings.DecodeString(604622897), Missions.GetMission(MissionID.C321).StartPosition);
          case 7:
            return new NamedPosition(ResourceStrings.DecodeString(604622886), ResourceStrings.DecodeString(604622863), Missions.GetMission(MissionID.C331).StartPosition);
        }
        break;
    }
    throw new UnsupportedShapeException();
  }

  /// <summary>
  /// Point budgets for intensities 0, 1 and 2. The totals depend only on size (Small 15, Medium 20,
  /// Large 30), while the type moves points between intensities; for example, Large Delayed gives
  /// 10, 0, 20. BuildAntagonistUnits spends these budgets.
  /// </summary>
  public static int[] GetTimelineCounts(SkirmishTimelineSize size, SkirmishTimelineType type)
  {
    switch (size)
    {
      case SkirmishTimelineSize.Small:
        switch (type)
        {
          case SkirmishTimelineType.Balanced:
            return new int[3]{ 10, 5, 0 };
          case SkirmishTimelineType.Escalating:
            return new int[3]{ 5, 10, 0 };
          case SkirmishTimelineType.Concentrated:
            return new int[3]{ 15, 0, 0 };
          case SkirmishTimelineType.Delayed:
            return new int[3]{ 10, 0, 5 };
        }
        break;
      case SkirmishTimelineSize.Medium:
        switch (type)
        {
          case SkirmishTimelineType.Balanced:
            return new int[3]{ 10, 10, 0 };
          case SkirmishTimelineType.Escalating:
            return new int[3]{ 5, 10, 5 };
          case SkirmishTimelineType.Concentrated:
            return new int[3]{ 20, 0, 0 };
          case SkirmishTimelineType.Delayed:
            return new int[3]{ 10, 0, 10 };
        }
        break;
      case SkirmishTimelineSize.Large:
        switch (type)
        {
          case SkirmishTimelineType.Balanced:
            return new int[3]{ 10, 10, 10 };
          case SkirmishTimelineType.Escalating:
            return new int[3]{ 5, 15, 10 };
          case SkirmishTimelineType.Concentrated:
            return new int[3]{ 20, 5, 5 };
          case SkirmishTimelineType.Delayed:
            return new int[3]{ 10, 0, 20 };
        }
        break;
    }
    throw new UnsupportedShapeException();
  }

  /// <summary>
  /// Large timelines raise the fixed quantities of the lead units: num1 is 3 rather than 2, num2 2
  /// rather than 1, num3 4 rather than 3; every other unit is given 0. The reinforcement flag is
  /// passed only to lead units. Variant 5 and any other value use the default deck, and an unlisted
  /// faction gives an empty deck.
  /// </summary>
  public static DeckItem[] BuildDeck(SkirmishFaction faction, int variant, SkirmishTimelineSize size, SkirmishTimelineType type)
  {
    bool flag = SkirmishScreen.UsesReinforcements(type);
    int num1 = size == SkirmishTimelineSize.Large ? 3 : 2;
    int num2 = size == SkirmishTimelineSize.Large ? 2 : 1;
    int num3 = size == SkirmishTimelineSize.Large ? 4 : 3;
    DeckItem[] deckItemArray = new DeckItem[0];
    switch (faction)
    {
      case SkirmishFaction.UnitedStates:
        switch (variant)
        {
          case 0:
            deckItemArray = new DeckItem[7]
            {
              new DeckItem(UnitType.USA_Tank_M1_Abrams, num1, flag),
              new DeckItem(UnitType.USA_Tank_M60_Patton, 0, flag),
              new DeckItem(UnitType.USA_APC_M2_Bradley, 0, false),
              new DeckItem(UnitType.USA_APC_M113_HMG_Standard, 0, false),
              new DeckItem(UnitType.USA_APC_M901_ITV, 0, false),
              new DeckItem(UnitType.USA_Artillery_M109, 0, false),
              new DeckItem(UnitType.USA_AirDefense_M48_Chaparral, 0, false)
            };
            break;
          case 1:
            deckItemArray = new DeckItem[7]
            {
              new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, num2, flag),
              new DeckItem(UnitType.USA_Tank_M60_Patton, 0, flag),
              new DeckItem(UnitType.USA_APC_M113_Dragon, 0, false),
              new DeckItem(UnitType.USA_APC_M113_TOW, 0, false),
              new DeckItem(UnitType.USA_Artillery_M109, 0, false),
              new DeckItem(UnitType.USA_Truck_M813_Standard, 0, false),
              new DeckItem(UnitType.USA_AirDefense_M163, 0, false)
            };
            break;
          case 2:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.USA_Truck_M813_Standard, 0, false),
              new DeckItem(UnitType.USA_Truck_M813_Mortar, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_M60_AntiArmor, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_M60_AirDefense, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_TOW, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_HMG, 0, false)
            };
            break;
          case 3:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.USA_Tank_M551_Sheridan, 0, flag),
              new DeckItem(UnitType.USA_APC_M113_HMG_Standard, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_M60_AirDefense, 0, false),
              new DeckItem(UnitType.USA_APC_M106, 0, false),
              new DeckItem(UnitType.USA_AirDefense_M163, 0, false),
              new DeckItem(UnitType.USA_Helicopter_OH6_Cayuse, 0, false)
            };
            break;
          case 4:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.USA_Helicopter_AH1G_Cobra, num3, flag),
              new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_Standard, 0, false),
              new DeckItem(UnitType.USA_Helicopter_UH1_Iroquois_AirDefense, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_TOW, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_HMG, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_M60_Empty, 0, false)
            };
            break;
          default:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.USA_Tank_M48_Patton, num1, flag),
              new DeckItem(UnitType.USA_APC_M113_ACAV, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_M60_Mortar, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_TOW, 0, false),
              new DeckItem(UnitType.USA_Truck_M151_HMG, 0, false),
              new DeckItem(UnitType.USA_Helicopter_OH6_Cayuse, 0, false)
            };
            break;
        }
        break;
      case SkirmishFaction.SovietUnion:
        switch (variant)
        {
          case 0:
            deckItemArray = new DeckItem[7]
            {
              new DeckItem(UnitType.USSR_Helicopter_Mi24_Attack, num2, flag),
              new DeckItem(UnitType.USSR_Tank_T80, num1, flag),
              new DeckItem(UnitType.USSR_Tank_T72A, 0, flag),
              new DeckItem(UnitType.USSR_APC_BMP2, 0, false),
              new DeckItem(UnitType.USSR_Truck_GAZ66_RifleTeam, 0, false),
              new DeckItem(UnitType.USSR_Truck_BRDM2_SAM, 0, false),
              new DeckItem(UnitType.USSR_Artillery_2S3_Akatsiya, 0, false)
            };
            break;
          case 1:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.USSR_Helicopter_Mi24_Attack, num2, flag),
              new DeckItem(UnitType.USSR_Tank_T72A, 0, flag),
              new DeckItem(UnitType.USSR_APC_BMP1, 0, false),
              new DeckItem(UnitType.USSR_APC_BTR70, 0, false),
              new DeckItem(UnitType.USSR_Artillery_2S3_Akatsiya, 0, false),
              new DeckItem(UnitType.USSR_Truck_BRDM2_ATGM, 0, false)
            };
            break;
          case 2:
            deckItemArray = new DeckItem[4]
            {
              new DeckItem(UnitType.USSR_APC_BTR70, 0, false),
              new DeckItem(UnitType.USSR_Truck_GAZ66_AntiArmor, 0, false),
              new DeckItem(UnitType.USSR_Truck_GAZ66_AntiAir, 0, false),
              new DeckItem(UnitType.USSR_Artillery_BM21, 0, false)
            };
            break;
          case 3:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.USSR_Helicopter_Mi24_Attack, num1, flag),
              new DeckItem(UnitType.USSR_Helicopter_Mi24_Transport, 0, false),
              new DeckItem(UnitType.USSR_APC_BMD1, 0, false),
              new DeckItem(UnitType.USSR_Truck_BRDM2_HMG, 0, false),
              new DeckItem(UnitType.USSR_Infantry_ParatrooperTeam, 0, false),
              new DeckItem(UnitType.USSR_Artillery_2S9_Nona, 0, false)
            };
            break;
          case 4:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.USSR_Tank_T72Ural, 0, flag),
              new DeckItem(UnitType.USSR_APC_BTR60, 0, false),
              new DeckItem(UnitType.USSR_Truck_GAZ66_AntiArmor, 0, false),
              new DeckItem(UnitType.USSR_Truck_BRDM2_HMG, 0, false),
              new DeckItem(UnitType.USSR_Artillery_BM21, 0, false),
              new DeckItem(UnitType.USSR_Artillery_2S3_Akatsiya, 0, false)
            };
            break;
          default:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.USSR_Tank_T72A_Recon, num1, flag),
              new DeckItem(UnitType.USSR_APC_BTR70_Recon, 0, false),
              new DeckItem(UnitType.USSR_Truck_BRDM2_HMG, 0, false),
              new DeckItem(UnitType.USSR_Truck_BRDM2_ATGM, 0, false),
              new DeckItem(UnitType.USSR_Truck_BRDM2_SAM, 0, false),
              new DeckItem(UnitType.USSR_Artillery_2S9_Nona, 0, false)
            };
            break;
        }
        break;
      case SkirmishFaction.ParallelEarth:
        switch (variant)
        {
          case 0:
            deckItemArray = new DeckItem[7]
            {
              new DeckItem(UnitType.Enemy_Helicopter_OH31_Kichai_Gun, num2, flag),
              new DeckItem(UnitType.Enemy_Tank_M60_Patton, 0, flag),
              new DeckItem(UnitType.Enemy_APC_M54_MICV, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M822_Standard, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M294, 0, false),
              new DeckItem(UnitType.Enemy_Artillery_M109, 0, false),
              new DeckItem(UnitType.Enemy_AirDefense_M42_Duster, 0, false)
            };
            break;
          case 1:
            deckItemArray = new DeckItem[7]
            {
              new DeckItem(UnitType.Enemy_Helicopter_OH31_Kichai_ATGM, num2, flag),
              new DeckItem(UnitType.Enemy_Tank_M60_Patton, 0, flag),
              new DeckItem(UnitType.Enemy_APC_M113_HMG, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_HMG_Missile, 0, false),
              new DeckItem(UnitType.Enemy_APC_M113_M40, 0, false),
              new DeckItem(UnitType.Enemy_Artillery_M109, 0, false),
              new DeckItem(UnitType.Enemy_AirDefense_M42_Duster, 0, false)
            };
            break;
          case 2:
            deckItemArray = new DeckItem[5]
            {
              new DeckItem(UnitType.Enemy_Truck_M822_Modified_Standard, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M822_Missile, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M822_Mortar, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_Laser, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_M40, 0, false)
            };
            break;
          case 3:
            deckItemArray = new DeckItem[8]
            {
              new DeckItem(UnitType.Enemy_Helicopter_OH31_Kichai_Gun, num2, flag),
              new DeckItem(UnitType.Enemy_Truck_M291, 0, flag),
              new DeckItem(UnitType.Enemy_Truck_M294_GroupWithTanks, 0, false),
              new DeckItem(UnitType.Enemy_APC_M113_HMG, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_Mortar, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_HMG_Empty, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_Laser, 0, false),
              new DeckItem(UnitType.Enemy_APC_M113_M40, 0, false)
            };
            break;
          case 4:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack, num1, flag),
              new DeckItem(UnitType.Enemy_Helicopter_OH31_Kichai_ATGM, num1, flag),
              new DeckItem(UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Standard, 0, false),
              new DeckItem(UnitType.Enemy_Helicopter_UH4_Cheyenne_Transport_Skirmish, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_Laser, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_HMG_Empty, 0, false)
            };
            break;
          default:
            deckItemArray = new DeckItem[6]
            {
              new DeckItem(UnitType.Enemy_Helicopter_OH31_Kichai_Gun, num2, flag),
              new DeckItem(UnitType.Enemy_Tank_M60_Patton_Assault, num1, flag),
              new DeckItem(UnitType.Enemy_APC_M113_Laser, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_HMG_Missile, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_M40, 0, false),
              new DeckItem(UnitType.Enemy_Truck_M220_Mortar, 0, false)
            };
            break;
        }
        break;
    }
    // The deck is passed through Utility.Refine, keyed by unit type, against
    // GameConstants.PlayableUnits before it is returned.
    return Utility.Refine<DeckItem, UnitType>(deckItemArray, u => u.Unit, GameConstants.PlayableUnits).ToArray<DeckItem>();
  }

  /// <summary>
  /// Builds three lists of antagonist units, one per intensity, each spending that intensity's
  /// Orange points on units from the Orange deck. Results are deterministic for a given seed and
  /// decks.
  /// </summary>
  public static AntagonistUnit[][] BuildAntagonistUnits(DeckItem[] orangeDeckFrontLine, int[] orangeActionPoints, DeckItem[] blueDeckFrontLine, ulong seed)
  {
    List<UnitType> additionalSurfaceAttacks = new List<UnitType>()
    {
      UnitType.USA_Truck_M151_M60_Empty,
      UnitType.USA_Helicopter_OH6_Cayuse,
      UnitType.USSR_Infantry_ParatrooperTeam,
      UnitType.USA_Helicopter_AH1G_Cobra,
      UnitType.USSR_Helicopter_Mi24_Attack
    };
    UnitType[] additionalRoamers = new UnitType[0];
    UnitType[] additionalAirstrikes = new UnitType[5]
    {
      UnitType.USA_Truck_M151_M60_AirDefense,
      UnitType.USA_Helicopter_UH1_Iroquois_AirDefense,
      UnitType.USA_AirDefense_M48_Chaparral,
      UnitType.USSR_Truck_GAZ66_AntiAir,
      UnitType.USSR_Truck_BRDM2_SAM
    };
    // True for the listed air-defence types and for any unit whose own abilities, or a variant's
    // abilities, include a non-default range; such units start with a usage count of 1 and gain 2
    // per pick, so they are chosen less often.
    Func<UnitType, bool> func1 = type =>
    {
      if (additionalAirstrikes.Contains<UnitType>(type))
        return true;
      if (additionalRoamers.Contains<UnitType>(type))
        return true;
      UnitTypeDefinition definition = UnitTypes.GetDefinition(type);
      if (!definition.Abilities.Any<UnitAbility>(ability => !ability.IsDefaultRange))
        return definition.Variants.Any<UnitType>(variant => UnitTypes.GetDefinition(variant).Abilities.Any<UnitAbility>(ability => !ability.IsDefaultRange));
      return true;
    };
    bool flag;
    // Air-defence units in the list are allowed only if the Blue deck contains one of these five
    // attack helicopter types.
    if (!blueDeckFrontLine.Any<DeckItem>(u => u.Unit == UnitType.USA_Helicopter_AH1G_Cobra) && !blueDeckFrontLine.Any<DeckItem>(u => u.Unit == UnitType.USSR_Helicopter_Mi24_Attack) && (!blueDeckFrontLine.Any<DeckItem>(u => u.Unit == UnitType.Enemy_Helicopter_UH4_Cheyenne_Attack) && !blueDeckFrontLine.Any<DeckItem>(u => u.Unit == UnitType.Enemy_Helicopter_OH31_Kichai_Gun)))
      flag = blueDeckFrontLine.Any<DeckItem>(u => u.Unit == UnitType.Enemy_Helicopter_OH31_Kichai_ATGM);
    else
      flag = true;
    bool blueHasAttackHelicopters = flag;
    Xorshift128Plus random = new Xorshift128Plus(seed);
    Dictionary<UnitType, int> availableQuantityByType = new Dictionary<UnitType, int>();
    // Usage counter per unit type; a later duplicate of the same unit in the deck overwrites the
    // earlier entry.
    foreach (DeckItem deckItem in orangeDeckFrontLine)
      availableQuantityByType[deckItem.Unit] = func1(deckItem.Unit) ? 1 : 0;
    AntagonistUnit[][] predetermined = new AntagonistUnit[3][];
    for (int index = 0; index < 3; ++index)
    {
      int intensity = index;
      List<UnitType> list = additionalSurfaceAttacks.ToList<UnitType>();
      if (orangeActionPoints[intensity] < (intensity == 0 ? 15 : 10))
        list.AddRange(additionalRoamers);
      List<AntagonistUnit> antagonistUnitList = new List<AntagonistUnit>();
      int num = orangeActionPoints[intensity];
      while (num > 0)
      {
        // Candidates are units outside the excluded list, with strength no greater than the
        // remaining points, pinned only after intensity 0, air-defence only against Blue
        // helicopters, and below their quantity cap (no cap when Quantity is absent). They are
        // shuffled, then the least-used is taken, with higher strength winning ties. First throws
        // if nothing qualifies while points remain.
        UnitType key = Utility.Shuffle<UnitType>(orangeDeckFrontLine.Where<DeckItem>(x => !list.Contains(x.Unit)).Where<DeckItem>(y => UnitTypes.GetDefinition(y.Unit).Strength <= num).Where<DeckItem>(item => !item.IsPinned || intensity > 0).Where<DeckItem>(item => !additionalAirstrikes.Contains<UnitType>(item.Unit) | blueHasAttackHelicopters).Where<DeckItem>(item => availableQuantityByType[item.Unit] < item.Quantity.GetValueOrDefault(int.MaxValue)).Select<DeckItem, UnitType>(z => z.Unit).ToArray<UnitType>(), random).OrderBy<UnitType, int>(unit => availableQuantityByType[unit]).ThenByDescending<UnitType, int>(unit => UnitTypes.GetDefinition(unit).Strength).First<UnitType>();
        antagonistUnitList.Add((AntagonistUnit) key);
        // Strength is subtracted from the budget; for example, 10 points and a strength-4 pick
        // leave 6, so the loop ends only when the budget reaches zero or below.
        num -= UnitTypes.GetDefinition(key).Strength;
        availableQuantityByType[key] = availableQuantityByType[key] + (func1(key) ? 2 : 1);
      }
      predetermined[intensity] = antagonistUnitList.ToArray();
    }
    return predetermined;
  }

  private void HandleMissionPlayerActions(MissionScreen missionScreen)
  {
    // Commands are applied in arrival order.
    while (this.actionQueue.Count > 0)
      missionScreen.ApplyCommand(this.actionQueue.Dequeue(), false);
  }

  /// <summary>
  /// Escalating and Delayed use reinforcements; Balanced and Concentrated do not.
  /// </summary>
  public static bool UsesReinforcements(SkirmishTimelineType type)
  {
    if (type != SkirmishTimelineType.Escalating)
      return type == SkirmishTimelineType.Delayed;
    return true;
  }

  private void DrawSubheading(string label, Vector2 position, bool enabled)
  {
    // Subheadings sit bottom-left of the option box; disabled text is drawn at 0.3 alpha.
    CampaignScreen.DrawWrappedText(string.Format(ResourceStrings.DecodeString(604511628), label), position + new Vector2(-11f, 27f), GameAccessors.GetFontSet().TacticalFont, TextAlignment.BottomLeft, int.MaxValue, false, 10000, enabled ? 1f : 0.3f);
  }

  private void DrawHeading(string label, Vector2 position, bool enabled)
  {
    // Headings use the same format but are offset upward and aligned top-left.
    CampaignScreen.DrawWrappedText(string.Format(ResourceStrings.DecodeString(604511628), label), position + new Vector2(19f, 89f), GameAccessors.GetFontSet().TacticalFont, TextAlignment.TopLeft, int.MaxValue, false, 10000, enabled ? 1f : 0.3f);
  }

  /// <summary>
  /// Returns true only on the frame the left button is pressed while hovered and enabled, and plays
  /// the select sound then.
  /// </summary>
  private bool DrawButton(Vector2 position, string label, bool enabled)
  {
    Bounds2 ainpBounds2 = Bounds2.WithSize(position, GameAccessors.GetSpriteSheets().Textures.Menu.TypeButton.Size);
    bool isHovered = enabled && ainpBounds2.Contains(InputHelper.GetCursorPosition());
    if (enabled)
      StyleFactory.PlayHoverSound(ainpBounds2);
    Texture texture = isHovered ? GameAccessors.GetSpriteSheets().Buttons.Highlighted : GameAccessors.GetSpriteSheets().Buttons.Normal;
    Color color = Color.White;
    SpriteBatch.DrawTextureInBounds(texture, color.WithAlpha(enabled ? 1f : 0.5f), ainpBounds2);
    StyleFactory.DrawText(label, ainpBounds2.Center + new Vector2(0.0f, -11f), TextAlignment.TopCenter, enabled ? StyleFactory.HighlightStyle : StyleFactory.GhostStyle, TextAlign.Middle, false, true, false);
    if (!isHovered || !InputHelper.IsMouseButtonPressed(MouseButton.Left))
      return false;
    Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.LongMenuSelect);
    return true;
  }

  /// <summary>
  /// Draws a closed dropdown showing the checked option's label, or an empty label if none is
  /// checked. Clicking it pushes a SkirmishListScreen at the same position with the same items; the
  /// items' callbacks run from that screen, not here.
  /// </summary>
  private void DrawOptions(Vector2 position, bool enabled, OptionsListItem[] options)
  {
    Bounds2 bounds2 = Bounds2.WithSize(position, GameAccessors.GetSpriteSheets().Textures.Menu.TypeButton.Size);
    bool flag1 = enabled && bounds2.Contains(InputHelper.GetCursorPosition());
    string str = Utility.FirstOrNothing<string>(options.Where<OptionsListItem>(j => j.IsChecked).Select<OptionsListItem, string>(k => k.Label)).GetValueOrDefault(string.Empty);
    if (enabled)
      StyleFactory.PlayHoverSound(bounds2);
    Texture tx;
    float alpha;
    if (enabled)
    {
      alpha = 1f;
      tx = flag1 ? GameAccessors.GetSpriteSheets().Textures.Menu.TypeButtonSelected : GameAccessors.GetSpriteSheets().Textures.Menu.TypeButton;
    }
    else
    {
      alpha = 0.5f;
      tx = GameAccessors.GetSpriteSheets().Textures.Menu.TypeButton;
    }
    SpriteBatch.DrawTexture(tx, Color.White.WithAlpha(alpha), position);
    StyleFactory.DrawText(str.ToUpper(), bounds2.Center + new Vector2(0.0f, -11f), TextAlignment.TopCenter, enabled ? StyleFactory.HighlightStyle : StyleFactory.GhostStyle, TextAlign.Middle, false, true, false);
    bool flag2 = flag1 && InputHelper.IsMouseButtonPressed(MouseButton.Left);
    if (!flag2)
      return;
    ScreenStack.PushScreen(new SkirmishScreen.SkirmishListScreen(position, options));
    Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.LongMenuSelect);
  }

  private void OnEasyDifficultyClick()
  {
    this.CurrentSkirmishInfo.Difficulty = Difficulty.Easy;
    this.RecreateBoard();
    this.SaveSkirmishState();
  }

  private void HostChoosesOpponentHuman()
  {
    SteamMatchmaking.SetLobbyJoinable((CSteamID) this.LobbyId, true);
    this.CurrentSkirmishInfo.Opponent = SkirmishOpponent.Human;
    this.SaveSkirmishState();
  }

  /// <summary>
  /// Dropdown overlay for one option set. It is not fullscreen, so the screen beneath keeps
  /// drawing, and it closes on any click or Escape.
  /// </summary>
  public sealed class SkirmishListScreen : IScreen
  {
    private Vector2 position;
    private OptionsListItem[] options;

    public SkirmishListScreen(Vector2 position, OptionsListItem[] options)
    {
      this.position = position;
      this.options = options;
    }

    public bool IsFullscreen
    {
      get
      {
        return false;
      }
    }

    public void OnActivate(bool controlActivation)
    {
    }

    public void OnReload()
    {
    }

    public void Update(float deltaTime)
    {
      // Height is 100 plus 60 per option; for example, 4 options give 340.
      Vector2 c1 = new Vector2(GameAccessors.GetSpriteSheets().Textures.Menu.TypeButton.GetWidth(), 100 + this.options.Length * 60);
      // The list opens upward, with its bottom at position.Y + 74 - height. If that bottom falls
      // below 670 it opens downward from position instead and uses the downward texture; for
      // example, y 1328 with 4 options gives a bottom of 1062, so it stays upward.
      Bounds2 bounds2_1 = Bounds2.WithSize(this.position + new Vector2(0.0f, 74f - c1.Y), c1);
      bool hasBackdrop = false;
      if (bounds2_1.Bottom < 670f)
      {
        bounds2_1 = Bounds2.WithSize(this.position, c1);
        hasBackdrop = true;
      }
      SpriteBatch.DrawTextureInBounds(hasBackdrop ? GameAccessors.GetSpriteSheets().Textures.Menu.ListEntryDown : GameAccessors.GetSpriteSheets().Textures.Menu.ListEntry, Color.White, bounds2_1);
      StyleFactory.DrawText(Utility.FirstOrNothing<string>(this.options.Where<OptionsListItem>(j => j.IsChecked).Select<OptionsListItem, string>(k => k.Label)).GetValueOrDefault(string.Empty), this.position + new Vector2(266f, 26f), TextAlignment.TopCenter, StyleFactory.GhostStyle, TextAlign.Middle, false, true, false);
      for (int index = 0; index < this.options.Length; ++index)
      {
        // Rows are 523x59 and 60 apart, starting near the top of the list in whichever direction
        // it opened.
        Bounds2 ainpBounds2 = Bounds2.WithSize(this.position + new Vector2(7f, (index * -60) + (hasBackdrop ? c1.Y + -76f : -66f)), new Vector2(523f, 59f));
        if (ainpBounds2.Contains(InputHelper.GetCursorPosition()))
        {
          SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Textures.Menu.ListItemHighlight, ainpBounds2.Min + new Vector2(8f, 8f));
          // Clicking the option that is already checked does nothing, so saves and rebuilds happen
          // only on real changes.
          if (InputHelper.IsMouseButtonPressed(MouseButton.Left) && !this.options[index].IsChecked)
            this.options[index].Callback();
        }
        StyleFactory.PlayHoverSound(ainpBounds2);
        Bounds2 ainpBounds1 = StyleFactory.DrawText(this.options[index].Label, ainpBounds2.Center + new Vector2(0.0f, -11f), TextAlignment.TopCenter, StyleFactory.HighlightStyle, TextAlign.Middle, false, true, false);
        if (this.options[index].IsChecked)
          SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().Textures.Menu.CheckMark, ainpBounds1.BottomRight + new Vector2(-1f, -6f));
      }
      // Any click or Escape closes the list, including the click that picked an option; that
      // option's callback has already run earlier in the same frame.
      if (InputHelper.IsMouseButtonPressed(MouseButton.Left) || InputHelper.IsMouseButtonPressed(MouseButton.Right) || InputHelper.IsKeyPressed(Key.ESCAPE))
      {
        ScreenStack.PopScreen();
        Audio.PlayOnce(GameAccessors.GetSoundBank().Effects.Interface.LongMenuSelect);
      }
      // The gun overlay is drawn last, above the list; Update on the parent skips its own copy
      // while a list is open.
      SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Textures.Menu.GunOverlay, Color.White.WithAlpha(0.5f), Vector2.Zero);
    }
  }
}
