/*
 * Runs the title screen: each Update call advances a timer that fades in the background, fades out
 * a full loading bar and, from three seconds on, fades in four clickable labels spaced between two
 * fixed anchors. A click pushes the next screen onto ScreenStack and starts its music and confirm
 * sound, and the first label tries to resume a saved mission before it falls back to the story or
 * the campaign map. When DebugFlags.Enabled is set, the constructor builds every campaign
 * mission's Orange plan, and key chords write planner reports to text files or run each mission
 * once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


public sealed class TitleScreen : IScreen
{
    /// <summary>
    /// Seconds summed from the delta of every Update call; the background, loading bar and menu
    /// fades all derive from it, and nothing here resets it, so coming back to the same instance
    /// shows the menu at once.
    /// </summary>
    float timer;

    public TitleScreen()
    {
        // The offline flag starts from DebugFlags.gsm whenever a title screen is constructed;
        // Ctrl+Shift+F12 in Update can flip it later.
        GameEnvironment.IsOffline = DebugFlags.gsm;

        // Each plan built here is discarded, so the only effect is that any exception from
        // SmartAntagonist.CreatePlan surfaces as soon as the screen is constructed.
        if (DebugFlags.Enabled)
        {
            foreach (Chapter chapter in CampaignData.Campaign.Chapters)
            {
                foreach (Mission mission in (
                    from id in chapter.Missions
                    select Missions.GetMission(id))
                    )
                {
                    SmartAntagonist.CreatePlan(mission, Team.Orange, false);
                }
            }
        }
    }

    public void OnActivate(bool wentBack)
    {
        // ToArray forces the whole mission sequence to be walked on every activation, first show
        // or return alike (wentBack is ignored), and the array is dropped.
        CampaignData.EnumerateMissions().ToArray();
    }

    public void OnReload()
    {
    }

    bool IScreen.IsFullscreen { get { return true; } }

    public void Update(float delta)
    {
        // Ctrl+Shift+K throws a GameException straight out of Update, before anything is drawn
        // this frame.
        if (InputHelper.IsKeyPressedWith(InputSource.ShiftControl, Key.k))
        {
            throw new GameException(ResourceStrings.DecodeString(605415052));
        }
        
        // Flips the offline flag once per press of Ctrl+Shift+F12.
        if (InputHelper.IsKeyPressedWith(InputSource.ShiftControl, Key.F12))
        {
            GameEnvironment.IsOffline = !GameEnvironment.IsOffline;
        }

        // At 60 frames per second timer passes 3 after about 180 frames, which is when the menu
        // starts to show.
        timer += delta;

        // Remap sends 1 s to 0 and 4 s to 255, so at 2.5 s the gray level is 127 after the int
        // cast.
        Color color = Color.Gray((int)Utility.Remap(timer, 1f, 4f, 0f, 255f));
        
        SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().Ui.Background, color, Vector2.Zero);
        
        TitleScreen.DrawLogo(1f);
        
        // The bar is always drawn full (progress 1); only its alpha changes, from 1 at 0 s to 0 at
        // 1 s, e.g. 0.5 at half a second.
        TitleScreen.DrawProgressBar(1f, Utility.Remap(timer, 0f, 1f, 1f, 0f));
        
        // Menu alpha runs from 0 at 3 s to 1 at 4 s, e.g. 0.25 at 3.25 s.
        float menuAlpha = Utility.Remap(timer, 3f, 4f, 0f, 1f);
        
        // Until menuAlpha is positive no label is laid out, drawn or hit-tested, so clicks in the
        // first three seconds do nothing.
        if (menuAlpha > 0f)
        {
            float top = 1065f;

            // Slots 0 and 3 have fixed anchors; slots 1 and 2 start at Vector2.Zero and are
            // positioned only after all four are measured, because their places depend on every
            // width.
            TextDrawingOptions[] buttons = new TextDrawingOptions[4];

            // Slot 0 is left-aligned at x 1052, the left end of the row; clicking it resumes or
            // starts the campaign.
            buttons[0] = SpriteBatch.CreateTextOptionsAt(
                ResourceStrings.DecodeString(605415143),
                new Vector2(1052f, top),
                GameAccessors.GetFontSet().TitleScreenFont,
                Color.White).WithAdditionalCharacterSpacing(3f, true);
            
            // Slot 3 is right-aligned, so x 2780 is its right edge and the right end of the row;
            // clicking it quits.
            buttons[3] = SpriteBatch.CreateTextOptionsAt(
                ResourceStrings.DecodeString(605415124),
                new Vector2(2780f, top),
                GameAccessors.GetFontSet().TitleScreenFont,
                Color.White).WithAdditionalCharacterSpacing(3f, true).AlignedRight();
            
            // Slot 1 opens the skirmish connect screen; its Vector2.Zero position is replaced once
            // the gap is known.
            buttons[1] = SpriteBatch.CreateTextOptionsAt(
                ResourceStrings.DecodeString(605415108),
                Vector2.Zero,
                GameAccessors.GetFontSet().TitleScreenFont,
                Color.White).WithAdditionalCharacterSpacing(3f, true);
            
            // Slot 2 opens the options screen; being right-aligned, the position given to it later
            // is its right edge.
            buttons[2] = SpriteBatch.CreateTextOptionsAt(
                ResourceStrings.DecodeString(604511200),
                Vector2.Zero,
                GameAccessors.GetFontSet().TitleScreenFont,
                Color.White).WithAdditionalCharacterSpacing(3f, true).AlignedRight();

            float leftWidth = buttons[0].Measure().Width;

            float rightWidth = buttons[3].Measure().Width;

            // The row is 1728 wide (2780 minus 1052); taking away all four label widths leaves the
            // free space, and dividing by three splits it over the three gaps. Widths 300, 250,
            // 250 and 200 leave 728, so each gap is about 242.7.
            float gap = ((1728f - leftWidth) - rightWidth) 
                - buttons[1].Measure().Width - buttons[2].Measure().Width;

            gap = gap / 3f;
            
            // Slot 1's left edge sits one gap after slot 0 ends: with the numbers above, 1052 +
            // 300 + 242.7 = 1594.7.
            buttons[1] = buttons[1].WithPosition(
                new Vector2(1052f + leftWidth + gap, top));

            // Slot 2's right edge sits one gap before slot 3 begins: 2780 - 200 - 242.7 = 2337.3.
            // If the four widths add up to more than 1728, gap is negative and the middle labels
            // overlap their neighbours.
            buttons[2] = buttons[2].WithPosition(
                new Vector2(2780f - rightWidth - gap, top));
            
            // Each label is drawn, hit-tested and acted on in turn, so after a click on one slot
            // the remaining slots still draw in the same frame.
            for (int index = 0; index < buttons.Length; index++)
            {
                // A black copy goes down first at the unshifted position; the coloured label is
                // then drawn 4 right and 4 down, leaving the black copy as a shadow up and to the
                // left.
                buttons[index].WithColor(Color.Black).Draw();

                // The shifted options are written back so the hit box and the coloured draw both
                // use the offset position.
                buttons[index] = buttons[index].WithPosition(
                    buttons[index].Position + new Vector2(4f, 4f));
                
                // The hit box is the measured text widened with Expanded(4f, 4f), giving the
                // cursor a small margin around the glyphs.
                Bounds2 bounds = buttons[index].Measure().Expanded(4f, 4f);

                bool hovered = bounds.Contains(
                    InputHelper.GetCursorPosition());
                
                // PlayHoverSound receives every label's bounds on every frame, whether or not the
                // cursor is inside them.
                StyleFactory.PlayHoverSound(bounds);

                // Hover picks one of two fixed hex colours; both carry menuAlpha, so the text
                // fades in with the menu.
                Color textColor = hovered ?
                    Color.FromHex(13613922).WithAlpha(menuAlpha) :
                    Color.FromHex(11246418).WithAlpha(menuAlpha);
                
                buttons[index].WithColor(textColor).Draw();
                
                // A left press counts only while the cursor is inside the widened box; the slot
                // index then picks the action.
                if (hovered && InputHelper.IsMouseButtonPressed(MouseButton.Left))
                {
                    if (index == 0)
                    {
                        // resumed stays false unless a saved mission exists and loads, which sends
                        // control to the story or campaign branch below.
                        bool resumed = false;
                        
                        Maybe<string> saved = GameLogic.Instance.IniSettings.GetSavedMission();
                        
                        if (saved.HasValue())
                        {
                            // The saved mission is a Base64 string of zlib-compressed bytes;
                            // invalid Base64 throws FormatException and corrupt zlib data throws
                            // from UncompressBuffer, so only a None from LoadFromBytes falls
                            // through to the other branch.
                            byte[] data = Ionic.Zlib.ZlibStream.UncompressBuffer(
                                Convert.FromBase64String(
                                saved
                                    .GetValue()));

                            Maybe<MissionScreen> loaded = MissionScreen.LoadFromBytes(
                                data);
                            
                            if (loaded.HasValue())
                            {
                                // The CampaignScreen for the saved mission is built only inside
                                // this callback, which PushScreen receives together with the loaded
                                // mission.
                                Action openCampaign = delegate ()
                                {
                                    ScreenStack.PushScreen(new CampaignScreen(
                                        loaded.GetValue().Context.MissionId));
                                };

                                // The loaded mission enters with SlideUpTransition and
                                // FadeInTransition, and its music comes from the mission context
                                // instead of the map track.
                                ScreenStack.PushScreen(
                                    loaded.GetValue(),
                                    Transitions.SlideUpTransition,
                                    Transitions.FadeInTransition,
                                    openCampaign);

                                GameLogic.Instance.Music.PlayMusic(
                                    loaded.GetValue().Context.ResolveMusic());
                                
                                Audio.PlayOnce(
                                    GameAccessors.GetSoundBank().Groups.InterfaceSounds.ConfirmSound);
                                
                                // Analytics.LogShutdown runs only on a successful resume, after
                                // the music and sound have started.
                                GameLogic.Instance.Analytics.LogShutdown();
                                
                                resumed = true;
                            }
                        }
                        
                        if (!resumed)
                        {
                            // A player who has not seen the C101 story is sent into it, with a
                            // ready-built first mission inside the story screen and the C101
                            // campaign screen built only when the callback runs.
                            if (!GameLogic.Instance.IniSettings.IsMissionStorySeen(MissionID.C101, true))
                            {
                                Action openCampaign = delegate
                                {
                                    ScreenStack.PushScreen(new CampaignScreen(
                                        MissionID.C101));
                                };

                                // The first mission comes from MissionContext.ForVariant for C101,
                                // played as Team.Blue; it goes to the story screen instead of
                                // being pushed itself.
                                MissionScreen firstMission = new MissionScreen(
                                    MissionContext.ForVariant(MissionID.C101, true,
                                    false),
                                    Team.Blue, 0ul);

                                // The story text is C101's Footnote value, and FadeOutTransition
                                // lasts 1 s where FadeInTransition lasts 0.5 s.
                                ScreenStack.PushScreen(
                                    new StoryScreen(
                                        Missions.GetMission(MissionID.C101).Footnote.GetValue(),
                                        firstMission,
                                        false, false),
                                    Transitions.SlideUpTransition,
                                    Transitions.FadeOutTransition,
                                    openCampaign);

                                // Music fades out here rather than switching track, unlike the
                                // other two branches.
                                GameLogic.Instance.Music.FadeOut();

                                Audio.PlayOnce(
                                    GameAccessors.GetSoundBank().Groups.InterfaceSounds.ConfirmSound);
                            }
                            else
                            {
                                // A player who has already seen the C101 story goes straight to
                                // the campaign map with no mission preselected (None) and the map
                                // track.
                                ScreenStack.PushScreen(
                                    new CampaignScreen(
                                        MaybeHelper.None),
                                    Transitions.SlideUpTransition,
                                    Transitions.FadeInTransition);

                                GameLogic.Instance.Music.PlayMusic(
                                    GameAccessors.GetSoundBank().MusicTracks.MapTrack);

                                Audio.PlayOnce(
                                    GameAccessors.GetSoundBank().Groups.InterfaceSounds.ConfirmSound);
                            }
                        }
                    }
                    else if (index == 1)
                    {
                        // Skirmish gets SlideUpTransition with None as the second transition, and
                        // plays the map track like the campaign branch.
                        ScreenStack.PushScreen(
                            new SkirmishConnectScreen(
                                MaybeHelper.None),
                            Transitions.SlideUpTransition,
                            MaybeHelper.None);

                        GameLogic.Instance.Music.PlayMusic(
                            GameAccessors.GetSoundBank().MusicTracks.MapTrack);
                        
                        Audio.PlayOnce(
                            GameAccessors.GetSoundBank().Groups.InterfaceSounds.ConfirmSound);
                    }
                    else if (index == 2)
                    {
                        // Options is pushed with PushScreen, with no transitions and no music call.
                        ScreenStack.PushScreen(
                            new OptionsScreen());
                       
                        Audio.PlayOnce(
                            GameAccessors.GetSoundBank().Groups.InterfaceSounds.ConfirmSound);
                    }
                    else if (index == 3)
                    {
                        // Quit gets ExceptionCode.None, and no confirm sound is played.
                        GameLogic.Instance.Quit(
                            ExceptionCode.None);
                    }
                }
            }
        }
        
        // Debug chords are checked every frame while DebugFlags.Enabled is set, even before the
        // menu appears.
        if (DebugFlags.Enabled)
        {
            if (InputHelper.IsKeyPressedWith(InputSource.Control, Key.p))
            {
                TitleScreen.ExportPlannerReports();
            }
            
            if (InputHelper.IsKeyPressedWith(InputSource.Control, Key.m))
            {
                TitleScreen.ExportReportsAndCheckMissions();
            }
            
            if (InputHelper.IsKeyPressedWith(InputSource.Control, Key.d))
            {
                ScreenStack.PushScreen(new UnitTypeBrowserScreen());
            }
        }
    }

    /// <summary>
    /// The logo sits at a fixed position; alpha changes only its opacity.
    /// </summary>
    public static void DrawLogo(float alpha)
    {
        SpriteBatch.DrawTexture(
            GameAccessors.GetSpriteSheets().TitleArt.dfk,
            Color.White.WithAlpha(alpha),
            new Vector2(796f, 922f));
    }

    /// <summary>
    /// Draws a centred label, the frame texture and then 75 segment sprites, of which the first
    /// ceil(progress × 75) use the filled texture; alpha applies to all of them, so the whole bar
    /// fades together.
    /// </summary>
    public static void DrawProgressBar(
        float progress,
        float alpha)
    {
        // The label is centred on x 1930, and its base colour is a fixed hex value scaled by
        // alpha.
        SpriteBatch.CreateTextOptionsAt(
            ResourceStrings.DecodeString(605414966),
            new Vector2(1930f, 608f),
            GameAccessors.GetFontSet().TitleScreenFont,
            Color.FromHex(7108475).WithAlpha(alpha)).WithAdditionalCharacterSpacing(
            3f,
            true).AlignedCenter().Draw();
        
        SpriteBatch.DrawTexture(
            GameAccessors.GetSpriteSheets().TitleArt.dfj,
            Color.White.WithAlpha(alpha),
            new Vector2(1234f, 506f));

        int segments;
        
        {
            segments = 75;
            
            int i = 0;

            while (i < segments)
            {
                Texture tex;

                // Segment i is filled while i < progress × 75: progress 0.5 gives 37.5, so
                // segments 0 to 37 (38 of them) are filled, and progress 1 fills all 75.
                if (i < progress * segments)
                {
                    tex = (
                        GameAccessors.GetSpriteSheets().TitleArt.dfi);
                }
                else
                {
                    tex = (
                        GameAccessors.GetSpriteSheets().TitleArt.dfh);
                }

                Vector2 position;

                // Segments step 18 to the right from x 1246, so the last one (i = 74) sits at x
                // 2578.
                position = (
                    new Vector2(
                        1246 + 18 * i,
                        518f));

                SpriteBatch.DrawTexture(
                    tex,
                    Color.White.WithAlpha(alpha),
                    position);

                i++;
            }
        }
    }

    /// <summary>
    /// Writes SmartPlanner's threat and category reports, then one text file per table built here.
    /// Each File.WriteAllLines creates or overwrites its file at a path taken from a decoded
    /// resource string, and the steps run in order, so an exception partway leaves the earlier
    /// files written and the later ones untouched.
    /// </summary>
    public static void ExportPlannerReports()
    {
        SmartPlanner.WriteThreatReport();

        SmartPlanner.WriteCategoryReport();
        
        List<string> categoryLines;
        
        categoryLines = new List<string>();
        
        // One line per unit type with its production category; the role table below uses the same
        // format string.
        foreach (UnitType unitType in UnitTypes.AllUnitTypes())
        {
            categoryLines.Add(string.Format(ResourceStrings.DecodeString(605414945), SmartPlanner.GetUnitCategory(unitType), unitType));
        }
        
        File.WriteAllLines(
            ResourceStrings.DecodeString(605414930),
            categoryLines);

        {
            List<string> roleLines;

            roleLines = new List<string>();
            
            foreach (UnitType unitType in UnitTypes.AllUnitTypes())
            {
                roleLines.Add(string.Format(
                    ResourceStrings.DecodeString(605414945),
                    SmartPlanner.GetUnitRole(unitType),
                    unitType));
            }
            
            File.WriteAllLines(
                ResourceStrings.DecodeString(605415030),
                roleLines);

            {
                List<string> singleVehicleLines;
                singleVehicleLines = new List<string>();
                
                // One line per ability passing IsVehicleSingle, so a unit type appears once for
                // each such ability and not at all if it has none.
                foreach (UnitTypeDefinition definition in
                    UnitTypes.AllUnitTypes().Select(t => UnitTypes.GetDefinition(t))
                    )
                {
                    foreach (UnitAbility ability in definition.Abilities)
                    {
                        if (ability.IsVehicleSingle())
                        {
                            singleVehicleLines.Add(string.Format(
                                ResourceStrings.DecodeString(605414991),
                                ability.DisplayName,
                                definition.Type));
                        }
                    }
                }
                
                File.WriteAllLines(
                    ResourceStrings.DecodeString(605415356), 
                    singleVehicleLines);
                
                {
                    List<string> groupVehicleLines;
                    
                    groupVehicleLines = new List<string>();

                    // Built the same way as the single-vehicle table, with IsVehicleGroup as the
                    // test.
                    foreach (UnitTypeDefinition definition in
                        UnitTypes.AllUnitTypes().Select(t => UnitTypes.GetDefinition(t))
                        )
                    {
                        foreach (UnitAbility ability in definition.Abilities)
                        {
                            if (ability.IsVehicleGroup())
                            {
                                groupVehicleLines.Add(string.Format(
                                    ResourceStrings.DecodeString(605414991),
                                    ability.DisplayName,
                                    definition.Type));
                            }
                        }
                    }
                    
                    File.WriteAllLines(
                        ResourceStrings.DecodeString(605415312), 
                        groupVehicleLines);
                    
                    {
                        // Splits all unit types into those SmartPlanner.CanTargetFromHere accepts
                        // with None as its second argument and those it rejects.
                        var targetLookup = 
                            UnitTypes.AllUnitTypes().ToLookup(
                            t => SmartPlanner.CanTargetFromHere(t, MaybeHelper.None));
                        
                        {
                            List<string> targetLines;
                            
                            targetLines = new List<string>();
                            
                            // The true group is written first, then the false one; each gets a
                            // header, one prefixed line per unit type and a blank line. A lookup
                            // returns an empty sequence for a missing key, so an empty group still
                            // gets its header and blank line.
                            foreach (bool canTarget in new bool[]{true, false})
                            {
                                targetLines.Add(canTarget ?
                                    ResourceStrings.DecodeString(605415386) : 
                                    ResourceStrings.DecodeString(605415408));
                                
                                targetLines.AddRange(
                                    from unitType in targetLookup[canTarget]
                                    select string.Concat(ResourceStrings.DecodeString(605415067),
                                    unitType));
                                
                                targetLines.Add(string.Empty);
                            }
                            
                            File.WriteAllLines(
                                ResourceStrings.DecodeString(605415360),
                                targetLines);
                            
                            {
                                // Splits unit types by whether any of their abilities passes
                                // IsVehicleSingle, the same test as the single-vehicle table
                                // applied per unit type.
                                var vehicleLookup = 
                                    UnitTypes.AllUnitTypes().ToLookup(
                                        t => UnitTypes.GetDefinition(t).Abilities.Any(ability => ability.IsVehicleSingle()));
                                
                                {
                                    List<string> vehicleLines;
                                    
                                    vehicleLines = new List<string>();
                                    
                                    foreach (bool hasVehicleAbility in new bool[]{true, false})
                                    {
                                        vehicleLines.Add(
                                            hasVehicleAbility ?
                                            ResourceStrings.DecodeString(605415191) :
                                            ResourceStrings.DecodeString(605415200));
                                        
                                        vehicleLines.AddRange(
                                        from unitType in vehicleLookup[hasVehicleAbility]
                                        select string.Concat(
                                            ResourceStrings.DecodeString(605415067),
                                            unitType));
                                        
                                        vehicleLines.Add(string.Empty);
                                    }
                                    
                                    File.WriteAllLines(
                                        ResourceStrings.DecodeString(605415292),
                                        vehicleLines);
                                    
                                    {
                                        // Same two-group layout for HasFlaggedAbility; the false
                                        // header is the same decoded string as in the vehicle
                                        // table.
                                        var flaggedLookup = 
                                            UnitTypes.AllUnitTypes().ToLookup(
                                                t => UnitTypeExtensions.HasFlaggedAbility(t));
                                        
                                        {
                                            List<string> flaggedLines;
                                            flaggedLines = new List<string>();
                                            
                                            foreach (bool isFlagged in new bool[]{true, false})
                                            {
                                                flaggedLines.Add(
                                                    isFlagged ?
                                                    ResourceStrings.DecodeString(605415263) :
                                                    ResourceStrings.DecodeString(605415200));
                                                
                                                flaggedLines.AddRange(
                                                from unitType in flaggedLookup[isFlagged]
                                                select string.Concat(
                                                    ResourceStrings.DecodeString(605415067),
                                                    unitType));
                                                
                                                flaggedLines.Add(string.Empty);
                                            }
                                            
                                            File.WriteAllLines(
                                                ResourceStrings.DecodeString(605415235),
                                                flaggedLines);
                                            
                                            {
                                                List<string> missionLines;
                                                
                                                missionLines = new List<string>();

                                                // Chapters count from 1 across the campaign and
                                                // missions restart at 1 in each chapter, so the
                                                // second mission of the third chapter is written
                                                // with 3 and 2.
                                                int chapterNumber = 1;

                                                foreach (
                                                    Chapter chapter in
                                                    CampaignData.Campaign.Chapters
                                                    )
                                                {
                                                    int missionNumber = 1;

                                                    foreach (
                                                        Mission mission in 
                                                        chapter.Missions.Select(id => Missions.GetMission(id))
                                                        )
                                                    {
                                                        // Built for Team.Orange with the same arguments as
                                                        // the constructor's debug pass.
                                                        PlanningState plan = 
                                                            SmartAntagonist.CreatePlan(mission, 
                                                            Team.Orange, false);

                                                        missionLines.Add(
                                                            string.Format(
                                                            ResourceStrings.DecodeString(605415577),
                                                            chapterNumber,
                                                            missionNumber));

                                                        missionLines.Add(mission.Subtitle);
                                                        missionLines.Add(string.Empty);
                                                        missionLines.Add(ResourceStrings.DecodeString(604510895));

                                                        // Counts planned units by production category across
                                                        // all groups; a new key starts from 0 via GetMaybe,
                                                        // so a category with 3 units in one group and 2 in
                                                        // another ends at 5.
                                                        Dictionary<ProductionKey,
                                                            int> counts = 
                                                            new Dictionary<ProductionKey, int>();

                                                        foreach (
                                                            PlannedUnitGroup plannedGroup in
                                                            plan.PlannedGroups
                                                            )
                                                        {
                                                            foreach (
                                                                UnitType unitType in
                                                                plannedGroup.UnitTypes
                                                                )
                                                            {
                                                                ProductionKey key =
                                                                    SmartPlanner.GetUnitCategory(unitType);

                                                                counts[key] = 
                                                                    MaybeExtensions.GetMaybe(
                                                                    counts, key).GetValueOrDefault(0)
                                                                    + 
                                                                    1;
                                                            }
                                                        }
                                                        
                                                        foreach (
                                                            var entry 
                                                            in 
                                                            counts
                                                            )
                                                        {
                                                            missionLines.Add(
                                                                string.Format(
                                                                ResourceStrings.DecodeString(604510874),
                                                                entry.Value, 
                                                                entry.Key));
                                                        }
                                                        
                                                        missionLines.Add(string.Empty);

                                                        // regionIndex advances only for groups with units,
                                                        // so letters skip empty groups: for group sizes 3, 0
                                                        // and 2 the filled groups get GetRegionLetter(0) and
                                                        // GetRegionLetter(1).
                                                        int regionIndex = 0;
                                                        
                                                        foreach (
                                                            PlannedUnitGroup plannedGroup in
                                                            plan.PlannedGroups
                                                            )
                                                        {
                                                            if (
                                                                plannedGroup.UnitTypes.
                                                                    Length > 0
                                                                )
                                                            {
                                                                string region;

                                                                region = 
                                                                    MissionScreen.
                                                                        GetRegionLetter(regionIndex);

                                                                // The group header carries the region letter, role
                                                                // and name, and each unit line under it shows the
                                                                // type's Strength.
                                                                missionLines.Add(
                                                                    string.Format(
                                                                    ResourceStrings.DecodeString(604510855),
                                                                    region,
                                                                    plannedGroup.Role, 
                                                                    plannedGroup.Name));

                                                                foreach (
                                                                    UnitType unitType
                                                                    in
                                                                    plannedGroup.UnitTypes
                                                                    )
                                                                {
                                                                    UnitTypeDefinition definition = 
                                                                        UnitTypes.GetDefinition(unitType);

                                                                    missionLines.Add(
                                                                        string.Format(
                                                                        ResourceStrings.DecodeString(604510962),
                                                                        definition.Strength,
                                                                        unitType));
                                                                }
                                                                
                                                                regionIndex++;
                                                            }
                                                            
                                                            // The blank line follows every group, empty ones
                                                            // too, so an empty group adds a blank line with no
                                                            // header.
                                                            missionLines.Add(string.Empty);
                                                        }

                                                        missionLines.Add(string.Empty);
                                                        // Each mission block ends with a blank line, a rule
                                                        // of 72 dashes and another blank line.
                                                        missionLines.Add(new string('-', 72));
                                                        missionLines.Add(string.Empty);

                                                        missionNumber++;
                                                    }

                                                    chapterNumber++;
                                                }
                                                File.WriteAllLines(
                                                    ResourceStrings.DecodeString(605415559),
                                                    missionLines);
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
    }

    /// <summary>
    /// Writes the reports again, then builds a MissionScreen for every campaign mission as
    /// Team.Blue and runs one 0.001 s Update on each while the debug overlay flag is set. The
    /// screens are never pushed, and the flag is cleared only if no mission throws.
    /// </summary>
    static void ExportReportsAndCheckMissions()
    {
        TitleScreen.ExportPlannerReports();

        MissionScreen.IsDebugOverlay = true;
        
        foreach (Chapter chapter in
            CampaignData.Campaign.Chapters)
        {
            foreach (MissionID missionId in
                chapter.Missions)
            {
                MissionScreen missionScreen = new MissionScreen(
                    MissionContext.ForMission(missionId, false),
                    Team.Blue, 0ul);

                missionScreen.Update(0.001f);
            }
        }

        MissionScreen.IsDebugOverlay = false;
    }
}
