/*
 * Drives a full-screen radio circuit puzzle with two modes: a selector listing puzzles and a board
 * editor for one puzzle. Update draws the frame chrome each tick, renders the puzzle area into a
 * 400x270 canvas, and then draws that canvas scaled up through a CRT shader. In the editor, parts
 * are stored in a grid layout dictionary; each frame signals are pushed left to right through the
 * parts and checked against each output's expected signal. Layouts and best scores are saved in
 * the ini settings. Unlock, visible and solved events are worked out from saved scores, and any
 * new ones are queued so they appear one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class RadioPuzzleScreen : IScreen
{
    /// <summary>
    /// The canvas is seeded with every event already earned, so opening the screen shows no reveal
    /// steps; only events that appear after leaving the editor are queued.
    /// </summary>
    public RadioPuzzleScreen()
    {
        _canvas = new CachedCanvas(new Index2(400, 270), false, false);
        _canvas.AlwaysFullSize = true;
        _seenEvents.UnionWith(Events());
    }

    public void OnActivate(bool firstTime)
    {
    }

    public void OnReload()
    {
    }

    bool IScreen.IsFullscreen => true;

    /// <summary>
    /// Does all input, drawing and state changes for one frame. The puzzle area is drawn into
    /// _canvas first and then drawn to the screen, so anything drawn inside the canvas block uses
    /// canvas coordinates.
    /// </summary>
    public void Update(float dt)
    {
        // show unlock event
        if (_eventQueue.Count > 0)
        {
            _unlockTransitionTimer -= dt;
            if (_unlockTransitionTimer <= 0f)
            {
                PuzzleUnlockKey unlockEvent = _eventQueue.Dequeue();
                _seenEvents.Add(unlockEvent);
                if (unlockEvent.EventType == RadioPuzzleUnlockEventType.Unlocked)
                    _unlockTransitionTimer = UnlockTransitionTime;
                else if (unlockEvent.EventType == RadioPuzzleUnlockEventType.Solved)
                    _unlockTransitionTimer = SolvedTransitionTime;
            }
        }

        // Offline mode makes every puzzle selectable and editable in the selector.
        if (InputHelper.IsKeyPressedWith(InputSource.Shift | InputSource.Control, Key.F12)) GameEnvironment.IsOffline = !GameEnvironment.IsOffline;

        SpriteBatch.ClearTarget(Color.White);
        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.BACKGROUND, Vector2.Zero);
        if (_showMap)
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.TAB_ON, GameAccessors.GetSpriteSheets().SEMap.TAB_ON.DrawingOrigin);
        Texture mapTexture = _showMap ? GameAccessors.GetSpriteSheets().SEMap.MAP_TRANSITION_LEFT : GameAccessors.GetSpriteSheets().SEMap.MAP_TRANSITION;
        SpriteBatch.DrawTextureAt(mapTexture, mapTexture.DrawingOrigin);

        Bounds2 mapTabBounds = Bounds2.WithSize(3025, 2166, 225, 68);
        if (mapTabBounds.Contains(InputHelper.GetCursorPosition()) && InputHelper.IsMouseButtonPressed(MouseButton.Left))
        {
            _showMap = !_showMap;
            Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_OPENECIRCUIT);
        }

        // _tutorialTimer works as a short cooldown after back or Escape, so one press cannot both
        // leave the editor and pop the screen.
        if (_tutorialTimer.HasValue())
        {
            _tutorialTimer = _tutorialTimer.GetValue() - dt;
            if (_tutorialTimer.GetValue() < 0f)
                _tutorialTimer = MaybeHelper.None;
        }

        Bounds2 backButtonBounds = Bounds2.WithSize(3303, 1888, 200, 175);
        bool backButtonHovered = backButtonBounds.Contains(InputHelper.GetCursorPosition());
        // While the cooldown runs, the button shows its filled or plain look; otherwise it shows
        // its hovered or opaque look.
        Texture backButtonTexture = _tutorialTimer.HasValue() ? (backButtonHovered ? GameAccessors.GetSpriteSheets().SEMap.BACKTOMAP_FILLED : GameAccessors.GetSpriteSheets().SEMap.BACKTOMAP) : (backButtonHovered ? GameAccessors.GetSpriteSheets().SEMap.BACKTOMAP_HOVERED : GameAccessors.GetSpriteSheets().SEMap.BACKTOMAP_OPAQUE);
        SpriteBatch.DrawTextureAt(backButtonTexture, backButtonTexture.DrawingOrigin);

        StyleFactory.PlayHoverSound(backButtonBounds);
        bool leaveScreen = backButtonHovered && InputHelper.IsMouseButtonPressed(MouseButton.Left);
        if (!_tutorialTimer.HasValue() && (leaveScreen || InputHelper.IsKeyPressed(Key.ESCAPE)))
        {
            _tutorialTimer = TutorialTime;

            // Back from the editor returns to the selector. It also queues any events that the
            // session has newly produced, such as Solved for the puzzle just finished or Unlocked
            // for the next one.
            if (_radioEditing.HasValue())
            {
                _draggingPart = MaybeHelper.None;
                _radioEditing = MaybeHelper.None;
                Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_OPENECIRCUIT);

                foreach (PuzzleUnlockKey unlockEvent in Events())
                {
                    if (!_seenEvents.Contains(unlockEvent) && !_eventQueue.Contains(unlockEvent))
                    {
                        _eventQueue.Enqueue(unlockEvent);
                        // Each new event resets the delay to 0.5 s, so the first reveal waits half
                        // a second after the last event is queued.
                        _unlockTransitionTimer = FirstUnlockTransitionTime;
                    }
                }
            }
            else
            {
                ScreenStack.PopScreen(Transitions.SlideUpTransition, Transitions.FadeInTransition);
                GameLogic.Instance.Music.PlayMusic(GameAccessors.GetSoundBank().Music.MAP);
                Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_PRESSBUTTON);
            }
        }

        // The canvas is drawn 6x larger at this offset, so 400x270 canvas pixels cover 2400x1620
        // screen pixels starting at (720, 413).
        Vector2 layoutOffset = new Vector2(720f, 413f);
        float gameZoomFactor = 6f;
        using (SpriteBatch.SaveState())
        {
            using (RenderState renderState = InputHelper.PushContext())
            {
                // Maps cursor input into canvas coordinates as the reverse of the 6x draw at
                // layoutOffset further down, so hit tests in the render methods match what is
                // drawn.
                renderState.Transform *= Matrix4.UniformScale(1f / gameZoomFactor) * Matrix4.Translation(-layoutOffset);
                SpriteBatch.SetTarget(_canvas.RenderWithClear(Color.White));
                SpriteBatch.DisableEvenCoordinateRounding();

                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.LOGO, new Vector2(0, 246));
                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.MAP_BASE, new Vector2(380, 254));
                TextDrawingOptions countOptions = SpriteBatch.CreateTextOptionsAt(Dialog.OL_011, new Vector2(2, 256), GameAccessors.GetFontSet().FIXED_10, Color.Black).WithAdditionalCharacterSpacing(1f, true);
                countOptions.Draw();
                // Draws the same text a second time, one pixel to the right, to thicken it.
                countOptions.WithPosition(countOptions.Position + new Vector2(1f, 0f)).Draw();
                SpriteBatch.CreateTextOptionsAt(string.Format(Dialog.OL_021, _guildCount), new Vector2(193, 256), GameAccessors.GetFontSet().FIXED_10, Color.Black).Draw();

                // Each frame has a chance of dt*0.2 to change the count, which averages about once
                // every five seconds.
                if (GameEnvironment.CurrentSession.RollChance(dt * 0.2f))
                    _guildCount = GameEnvironment.CurrentSession.NextInt(2, 5);

                if (_radioEditing.HasValue())
                    RenderPuzzle(dt, PuzzleCatalog.GetPuzzle(_radioEditing.GetValue()));
                else
                    RenderPuzzleSelector(dt);
            }
        }

        using (SpriteBatch.SaveState())
        {
            SpriteBatch.SetSampler(0, BlendMode.Default);
            SpriteBatch.SetShader(GameAccessors.GetSlotTable().TEXRECT_CRT);
            // TakeTarget hands over the canvas texture drawn above. It is stretched by
            // gameZoomFactor from layoutOffset, using the same numbers as the input transform.
            SpriteBatch.DrawTextureRect(_canvas.TakeTarget(true).Texture, Color.White, layoutOffset, _canvas.GetSize().ToVector2() * gameZoomFactor);
        }
        SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().SEMap.SEMAPBASE, Color.White.WithAlpha(0.8f), GameAccessors.GetSpriteSheets().SEMap.SEMAPBASE.DrawingOrigin);
    }

    /// <summary>
    /// Gives the 25x25 drawn square of a board cell. Cells are 39 apart, starting at (12, 56); for
    /// example, cell (2, 1) spans from (90, 95) to (115, 120).
    /// </summary>
    Bounds2 PuzzleCellBounds(Index2 cell)
    {
        return Bounds2.WithSize(cell.X * PuzzleTileSize + 12, cell.Y * PuzzleTileSize + 56, 25, 25);
    }

    /// <summary>
    /// Scans every placement and reports the first whose rectangle (Position through Position +
    /// Size - 1) contains the cell. On a miss it returns false with part null and origin zero.
    /// </summary>
    bool FindPart(Index2 forMousePos, out PuzzlePart part, out Index2 origin)
    {
        foreach (PuzzlePartPlacement placement in _layout)
        {
            part = PuzzleParts.GetPart(placement.PartId);
            if (forMousePos.X >= placement.Position.X &&
                forMousePos.Y >= placement.Position.Y &&
                forMousePos.X < placement.Position.X + part.Size.X &&
                forMousePos.Y < placement.Position.Y + part.Size.Y)
            {
                origin = placement.Position;
                return true;
            }
        }
        part = null;
        origin = Index2.Zero;
        return false;
    }

    /// <summary>
    /// Draws a part and a 7x1 stub for each connection in part.Cells. X equal to -1 puts the stub
    /// on the left edge; any other X puts it 25 px right. The stub's height is 12 + 39*Y. Output
    /// parts also show their target signal and a dial.
    /// </summary>
    void DrawPart(PuzzlePart part, Vector2 upperLeft, bool partOfCompleteCircuit)
    {
        SpriteBatch.DrawTextureAt(part.Image, upperLeft);
        foreach (Index2 meterEdge in part.Cells)
        {
            Vector2 pos = upperLeft + new Vector2(meterEdge.X == -1 ? -7 : 25, 12 + PuzzleTileSize * meterEdge.Y);
            SpriteBatch.DrawRectangleVec(Color.Black, pos, new Vector2(7, 1));
        }
        if (part.SlotIndex.HasValue())
        {
            // Needs _radioEditing to be set, because the target signal comes from the puzzle being
            // edited.
            PuzzleSignal signal = PuzzleCatalog.GetPuzzle(_radioEditing.GetValue()).Signals[part.SlotIndex.GetValue()];
            DrawSignal(signal, upperLeft + new Vector2(16, 16));
            SpriteBatch.DrawTextureAt(partOfCompleteCircuit ? GameAccessors.GetSpriteSheets().SEMap.UNITMAP.DIAL_APPEAR : GameAccessors.GetSpriteSheets().SEMap.UNITMAP.DIAL_OUT, upperLeft + new Vector2(4, 14));
        }
    }

    /// <summary>
    /// Draws a 3x3 signal display. Value 1 is green, 2 is red, and anything else is a plain
    /// vertical line.
    /// </summary>
    void DrawSignal(PuzzleSignal signal, Vector2 upperLeft)
    {
        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.SMALLDISP, upperLeft);
        for (int i = 0; i < SignalBandCount; ++i)
        {
            Texture bandTexture = GameAccessors.GetSpriteSheets().LINE_VERTICAL;
            switch (signal.Values[i])
            {
                case 1:
                    bandTexture = GameAccessors.GetSpriteSheets().SEMap.UNITMAP.LIGHT_GREEN;
                    break;
                case 2:
                    bandTexture = GameAccessors.GetSpriteSheets().SEMap.UNITMAP.LIGHT_RED;
                    break;
            }
            // Band i sits at column i%3 and row i/3, 3 px apart, with rows climbing downward from
            // y=8. For example, band 0 is at (2, 8), band 4 at (5, 5) and band 8 at (8, 2).
            SpriteBatch.DrawTextureAt(bandTexture, upperLeft + new Vector2(2 + 3 * (i % 3), 8 - 3 * (i / 3)));
        }
    }

    /// <summary>
    /// Finds the cell under a point. Each cell's 25x25 square is widened to a 39x39 square about
    /// the same center, so the squares tile the grid without gaps. For example, (100, 100) falls in
    /// cell (2, 1), whose test square spans (83, 88) to (122, 127). Points outside all cells give
    /// None.
    /// </summary>
    Maybe<Index2> PuzzleCellAt(Vector2 position)
    {
        for (int x = 0; x < PuzzleGridCols; ++x)
        {
            for (int y = 0; y < PuzzleGridRows; ++y)
            {
                Bounds2 tile = PuzzleCellBounds(new Index2(x, y));
                tile = Bounds2.WithSize(tile.Center + new Vector2(-PuzzleTileSize/2, -PuzzleTileSize/2), new Vector2(PuzzleTileSize, PuzzleTileSize)); // larger test bounds for easier dragging
                if (tile.Contains(position))
                    return new Index2(x, y);
            }
        }
        return MaybeHelper.None;
    }

    void RenderPuzzleSelector(float dt)
    {
        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.LAB_ONLINE_BASE, new Vector2(177, 125f));

        {
            TextDrawingOptions labelOptions = SpriteBatch.CreateTextOptionsAt(Dialog.OL_013, new Vector2(185, 179), GameAccessors.GetFontSet().FIXED_10, Color.Black);
            labelOptions = labelOptions.AlignedCenter();
            labelOptions = labelOptions.WithTransform(Matrix4.RotationZ(-(float)Math.PI / 2));
            labelOptions.Draw();
        }

        int i = 0;
        foreach (PuzzleID puzzleID in PuzzleCatalog.EnumeratePuzzleIds())
        {
            PuzzleDefinition lines = PuzzleCatalog.GetPuzzle(puzzleID);

            // A puzzle needs a seen Visible event to be listed, and a seen Unlocked event to be
            // clicked. Both are granted by offline mode; the solved marker is not.
            bool selectable = _seenEvents.Any(x => x.Puzzle == puzzleID && x.EventType == RadioPuzzleUnlockEventType.Visible) || GameEnvironment.IsOffline;
            bool canEdit = _seenEvents.Any(x => x.Puzzle == puzzleID && x.EventType == RadioPuzzleUnlockEventType.Unlocked) || GameEnvironment.IsOffline;
            bool alreadySolved = _seenEvents.Any(x => x.Puzzle == puzzleID && x.EventType == RadioPuzzleUnlockEventType.Solved);

            // Puzzles fill columns of 8 from the top down. For example, i=9 is the second column,
            // second row: x = 50 + 175 = 225 and y = 210 - 28 = 182.
            Bounds2 erroneousDialBounds = Bounds2.WithSize(50 + i / PuzzleConsoleGridRows * 175, 210 - i % PuzzleConsoleGridRows * 28, 122, 23);

            if (selectable)
            {
                Button editButton = CreateLabelButton(lines.Name.ToUpper(), erroneousDialBounds.Min, erroneousDialBounds.Size, -3);

                // Entering a puzzle clears any outro left from before and loads the saved layout
                // plus its fixed parts.
                if (editButton.UpdateAndCheckClick(canEdit, true, null, false))
                {
                    _radioEditing = puzzleID;
                    _outroTimer = MaybeHelper.None;
                    LoadParts(lines);
                    GameLogic.Instance.Analytics.LogPuzzleStart(puzzleID);
                    Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_RADIOUSEUI);
                }

                if (alreadySolved)
                {
                    Vector2 badMarkerSize = new Vector2(12, 12);
                    SpriteBatch.DrawRectangleBounds(Color.Black, Bounds2.WithSize(erroneousDialBounds.TopRight - badMarkerSize, badMarkerSize));
                    SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.BAD_MARKER, erroneousDialBounds.TopRight - badMarkerSize + new Vector2(2, 3));
                }
            }
            else
            {
                // Puzzles that are not yet visible take the slot as a faint placeholder tile.
                SpriteBatch.DrawTextureInBounds(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.TILE, Color.Black.WithAlpha(MeterLightGrey), erroneousDialBounds.Expanded(0, 1, 0, -1));
            }
            i++;
        }
    }

    /// <summary>
    /// Renders and runs one editor frame. The order is: propagate signals, draw empty cells, draw
    /// parts and count matched outputs, record a solve, draw loose signals, handle board clicks,
    /// draw the text or the parts palette, and finally handle the part being dragged.
    /// </summary>
    void RenderPuzzle(float dt, PuzzleDefinition lines)
    {
        // collect up all the wires
        Dictionary<Index2, PuzzleSignal> portSignals = new Dictionary<Index2, PuzzleSignal>();
        // Parts are processed in ascending column order, so a part's inputs (the cells just left
        // of its left column) are already filled by parts further left. Outputs are stored at the
        // part's rightmost column, one per row.
        foreach (PuzzlePartPlacement placement in _layout.OrderBy(x => x.Key.X))
        {
            Index2 partInput = placement.Position;
            PuzzlePart part = PuzzleParts.GetPart(placement.PartId);
            Maybe<PuzzleSignal>[] partInputSockets = new Maybe<PuzzleSignal>[part.Size.Y];
            for (int i = 0; i < part.Size.Y; ++i)
            {
                partInputSockets[i] = portSignals.GetMaybe(new Index2(partInput.X - 1, partInput.Y + i));
            }
            for (int i = 0; i < part.Size.Y; ++i)
            {
                Index2 partOutput = new Index2(partInput.X + part.Size.X - 1, partInput.Y + i);
                // The part's handler gets the puzzle, all input sockets and the output row, and
                // may return no signal for that row.
                Maybe<PuzzleSignal> signal = part.SignalHandler(lines, partInputSockets, i);
                signal.IfPresent(x => portSignals[partOutput] = x);
            }
        }

        // render background tile backings
        for (int x = 0; x < PuzzleGridCols; ++x)
        {
            for (int y = 0; y < PuzzleGridRows; ++y)
            {
                PuzzlePart _;
                Index2 __;
                bool inPart = FindPart(new Index2(x, y), out _, out __);
                if (!inPart)
                    SpriteBatch.DrawTexture(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.TILE, Color.White.WithAlpha(MeterLightGrey), PuzzleCellBounds(new Index2(x, y)).Min);
            }
        }

        // render chips
        bool boardClickEnabled = true;
        int completedOutputs = 0;
        // Iterates over a copy because clicking a part's X mark changes _layout inside the loop.
        foreach (PuzzlePartPlacement placement in _layout.ToArray()) // copy so we can tweak the layout
        {
            PuzzlePart part = PuzzleParts.GetPart(placement.PartId);
            Vector2 board_upper_left = PuzzleCellBounds(placement.Position).Min;

            bool partOfCompleteCircuit = false;
            if (part.SlotIndex.HasValue())
            {
                PuzzleSignal expectedSignal = lines.Signals[part.SlotIndex.GetValue()];
                Maybe<PuzzleSignal> outgoingSignal = portSignals.GetMaybe(placement.Position + new Index2(-1, 0));
                // An output counts as complete when the signal reaching its input cell (the cell
                // just left of its position) matches the expected values band for band.
                partOfCompleteCircuit = outgoingSignal.HasValue() && outgoingSignal.GetValue().Values.SequenceEqual(expectedSignal.Values);
                if (partOfCompleteCircuit)
                    ++completedOutputs;
            }

            DrawPart(part, board_upper_left, partOfCompleteCircuit);

            // Parts with a LinkedId show an X mark. Clicking it swaps the part for the linked one
            // in place, saves, and turns off board clicks for the rest of this frame so the same
            // click does not also pick a part up.
            if (part.LinkedId.HasValue())
            {
                Bounds2 delete = Bounds2.WithSize(board_upper_left + new Vector2(-6, -3) + part.Offset, GameAccessors.GetSpriteSheets().SEMap.UNITMAP.X_MARK.Size);
                SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.X_MARK, delete.Min);
                if (InputHelper.IsMouseButtonPressed(MouseButton.Left) && delete.Contains(InputHelper.GetCursorPosition()))
                {
                    boardClickEnabled = false;
                    _layout[placement.Position] = part.LinkedId.GetValue();
                    SaveParts(lines);
                    Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_RADIOPART_RETURN);
                }
            }
        }

        Maybe<int> partCount = MaybeHelper.None;
        // The puzzle is solved when every output matches. This is checked every frame while it
        // stays solved, so the outro only starts if no score was stored yet.
        if (completedOutputs == lines.Signals.Length)
        {
            Maybe<int> previousHighScore = GameLogic.Instance.IniSettings.GetPuzzleScore(lines.Id);
            if (!previousHighScore.HasValue())
            {
                _outroTimer = 0f;
                Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_RADIOSOLVE);
            }
            // The score is the number of enabled parts on the board. Fewer parts is better, so a
            // score is recorded only when strictly lower; the int.MaxValue default means the first
            // solve always records.
            partCount = _layout.Values.Where(x => PuzzleParts.GetPart(x).IsEnabled).Count();
            if (partCount.GetValue() < GameLogic.Instance.IniSettings.GetPuzzleScore(lines.Id).GetValueOrDefault(int.MaxValue))
            {
                GameLogic.Instance.IniSettings.SetPuzzleScore(lines.Id, partCount.GetValue());
                GameLogic.Instance.ScoreManager.Add(ScoreManager.GeneratorPuzzleKey(lines.Id), partCount.GetValue());
                GameLogic.Instance.Analytics.LogPuzzleSolved(lines.Id, partCount.GetValue());

                // Once every puzzle has a stored score, the Steamworks achievement is set and the
                // stats are stored.
                if (PuzzleCatalog.EnumeratePuzzleIds().All(x => GameLogic.Instance.IniSettings.GetPuzzleScore(x).HasValue()))
                {
                    Steamworks.SteamUserStats.SetAchievement("ACHIEVEMENT_028");
                    Steamworks.SteamUserStats.StoreStats();
                }
            }
        }

        foreach (KeyValuePair<Index2, PuzzleSignal> portSignal in portSignals)
        {
            PuzzlePart part;
            Index2 origin;
            bool inPart = FindPart(portSignal.Key, out part, out origin);
            // A signal is drawn on its own only when its cell lies outside any part, or inside a
            // part that is not IsPlaced.
            if (!inPart || !part.IsPlaced)
            {
                Vector2 testTileCenter = PuzzleCellBounds(portSignal.Key).Min + new Vector2(21, 16);
                DrawSignal(portSignal.Value, testTileCenter);
            }
        }

        if (InputHelper.IsMouseButtonPressed(MouseButton.Left) && boardClickEnabled)
        {
            PuzzleCellAt(InputHelper.GetCursorPosition()).IfPresent(cell =>
            {
                PuzzlePart part;
                Index2 origin;
                if (FindPart(cell, out part, out origin))
                {
                    // Offset keeps the grab point under the cursor while dragging.
                    _draggingPart = new PuzzlePartSlot()
                    {
                        PartId = part.Id,
                        Cell = origin,
                        Offset = InputHelper.GetCursorPosition() - PuzzleCellBounds(origin).Min,
                    };
                    // Holding Control on a visible part leaves the original in place, so the drag
                    // places a copy.
                    if (!((InputHelper.GetModifiers() & InputSource.Control) == InputSource.Control && part.IsVisible))
                        _layout.Remove(origin);
                    Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_SETRADIOPART);
                }
            });
        }

        // Right click removes a visible part outright and saves the layout.
        if (InputHelper.IsMouseButtonPressed(MouseButton.Right) && boardClickEnabled)
        {
            PuzzleCellAt(InputHelper.GetCursorPosition()).IfPresent(cell =>
            {
                PuzzlePart part;
                Index2 origin;
                if (FindPart(cell, out part, out origin) && part.IsVisible)
                {
                    _layout.Remove(origin);
                    SaveParts(PuzzleCatalog.GetPuzzle(_radioEditing.GetValue()));
                    Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_RADIOPART_RETURN);
                }
            });
        }

        SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.LOGO, new Vector2(0, 44));

        // partCount is only set when solved, so this branch shows the description, hint reveal and
        // score; otherwise the parts palette is shown.
        if (partCount.HasValue())
        {
            int charOfTransition = 0;
            if (_outroTimer.HasValue())
            {
                // The reveal starts 0.5 s into the outro, then advances one character every 0.035
                // s, clamped to the hint length. For example, at t = 0.85 s the value is (0.85 -
                // 0.5) / 0.035 = 10. The timer is cleared once the full length is reached.
                charOfTransition = Utility.Clamp((int)((_outroTimer.GetValue() - 0.5f) / CharacterTransitionTime), 0, lines.Hint.Length);
                _outroTimer = _outroTimer.GetValue() + dt;
                if (charOfTransition == lines.Hint.Length)
                    _outroTimer = MaybeHelper.None;
            }
            else
                charOfTransition = lines.Hint.Length;

            Index2 textOrigin = new Index2(6, 28);
            Index2 textCursor = textOrigin;
            int column = 0;
            int maxColumns = 49;
            int charIndex = 0;
            GlyphAtlas glyphs = GameAccessors.GetFontSet().FIXED_10.Atlases[FontStyle.Regular];
            // Word-wraps the description into lines of 49 fixed-width characters. Each line is
            // placed 3 px plus the character height below the last, since Y decreases downward
            // here.
            foreach (string word in lines.Description.Split(' '))
            {
                // A word that would pass column 49 starts a new line.
                if (column + word.Length > maxColumns)
                {
                    textCursor.X = textOrigin.X;
                    textCursor.Y -= (int)GameAccessors.GetFontSet().FIXED_10.CharSize.Y + 3;
                    column = 0;
                }
                // Each word is followed by a decoded resource string before its characters are
                // drawn.
                string token = word + ResourceStrings.DecodeString(604524357);
                for (int j = 0; j < token.Length; j++)
                {
                    char character = token[j];
                    // Space characters at the start of a line are skipped. They do not advance
                    // column or charIndex.
                    if (character != ' ' || column != 0)
                    {
                        char shown = character;
                        // Characters past charOfTransition show the hint character at the same
                        // index instead, clamped to the hint's last character.
                        if (charIndex > charOfTransition)
                            shown = lines.Hint[Utility.Clamp(charIndex, 0, lines.Hint.Length - 1)];
                        int narrowNudge = 0;
                        if (shown == 'I' || shown == '!' || shown == ';' || shown == ':' || shown == '\'' || shown == '.' || shown == ',')
                            narrowNudge = 1;
                        glyphs.GetGlyph(shown);
                        textCursor.X += narrowNudge;
                        SpriteBatch.DrawGlyph(shown, textCursor.ToVector2(), glyphs, Color.Black);
                        textCursor.X -= narrowNudge;
                        textCursor.X += (int)GameAccessors.GetFontSet().FIXED_10.CharSize.X;
                        column++;
                        charIndex++;
                        if (column >= maxColumns)
                        {
                            textCursor.X = textOrigin.X;
                            textCursor.Y -= (int)GameAccessors.GetFontSet().FIXED_10.CharSize.Y + 3;
                            column = 0;
                        }
                    }
                }
            }

            Vector2 screenDialTopLeft2 = new Vector2(312, 7);
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.REFERS_SCORE, screenDialTopLeft2);
            // Part counts from 1 to 20 map to marker steps 0 to 19, 4 px apart. For example, 6
            // parts puts the marker 20 px along.
            int rank = Utility.Clamp(partCount.GetValue() - 1, 0, 19);
            SpriteBatch.DrawTextureAt(GameAccessors.GetSpriteSheets().SEMap.UNITMAP.WATT_APPEAR, screenDialTopLeft2 + new Vector2(rank * 4, 25));

            Maybe<SampleBuffer> leaderboardInfo = GameLogic.Instance.ScoreManager.GetLeaderboardEntry(ScoreManager.GeneratorPuzzleKey(lines.Id));
            // The histogram is drawn only when a leaderboard entry with capacity and samples
            // exists and the VSync setting is on.
            if (leaderboardInfo.HasValue() && leaderboardInfo.GetValue().Capacity > 0 && leaderboardInfo.GetValue().Samples.Length != 0 && GameLogic.Instance.Settings.VSync.Value())
            {
                SampleBuffer histogram = leaderboardInfo.GetValue();
                Vector2 leaderboardTedPosition = screenDialTopLeft2 + new Vector2(0, 8);
                int prevBarHeight = 0;
                for (int i = 0; i < histogram.Samples.Length; ++i)
                {
                    // Splits 80 px evenly among samples, with 1 extra pixel so the bars meet. For
                    // example, with 4 samples, bar 1 starts at 20 and is 21 px wide; a sample of
                    // 0.5 puts it 7 px up.
                    int barX = 80 * i / histogram.Samples.Length;
                    int barWidthPixels = 80 * (i + 1) / histogram.Samples.Length - barX + 1;

                    int barY = (int)(15f * histogram.Samples[i]);
                    SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().PIXEL, Color.Black, leaderboardTedPosition + new Vector2(barX, barY), new Vector2(barWidthPixels, 1));
                    // A vertical line joins the previous bar's height to this one, making a
                    // stepped outline.
                    SpriteBatch.DrawTextureRect(GameAccessors.GetSpriteSheets().PIXEL, Color.Black, leaderboardTedPosition + new Vector2(barX, Math.Min(barY, prevBarHeight)), new Vector2(1, Math.Abs(barY - prevBarHeight)));

                    prevBarHeight = barY;
                }
            }
        }
        else
        {
            Vector2 draggableLayoutCursor = new Vector2(12, 10);
            foreach (PuzzlePartID draggableID in PuzzleParts.EnumerateIds())
            {
                PuzzlePart draggable = PuzzleParts.GetPart(draggableID);
                // Only parts that are IsLocked take a palette slot. The cursor advances for each
                // of them even when the puzzle does not offer that part, so palette positions stay
                // the same across puzzles.
                if (!draggable.IsLocked)
                    continue;

                if (lines.Parts.Contains(draggableID))
                {
                    Bounds2 draggableHitbox = Bounds2.WithSize(draggableLayoutCursor.X, draggableLayoutCursor.Y, 25, 25);
                    SpriteBatch.DrawTextureAt(draggable.OptionalImage.GetValueOrDefault(draggable.Image), draggableHitbox.Min);
                    if (InputHelper.IsMouseButtonPressed(MouseButton.Left) && draggableHitbox.Contains(InputHelper.GetCursorPosition()))
                    {
                        // Cell None marks a part taken from the palette: if the drop fails it has
                        // no cell to return to and is discarded.
                        _draggingPart = new PuzzlePartSlot()
                        {
                            PartId = draggableID,
                            Cell = MaybeHelper.None,
                            Offset = PuzzleTileSize * (draggable.Size + new Index2(-1, -1)).ToVector2() + new Vector2(12, 12), // put the part center to the cursor
                        };
                        // Bend parts are moved half a tile (19.5 px) in Y.
                        if (draggableID == PuzzlePartID.BendUp || draggableID == PuzzlePartID.BendDown)
                            _draggingPart.GetValue().Offset.Y -= PuzzleTileSize / 2;
                        Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_SETRADIOPART);
                    }
                }

                draggableLayoutCursor.X += draggableID == PuzzlePartID.TapDown ? 36 : 35;
            }
        }

        if (_draggingPart.HasValue())
        {
            PuzzlePart part = PuzzleParts.GetPart(_draggingPart.GetValue().PartId);
            Vector2 dragPosition = (InputHelper.GetCursorPosition() - _draggingPart.GetValue().Offset).Rounded();
            DrawPart(part, dragPosition, false);
            // The drag preview shows the oscillator's all-green signal, or the puzzle's antenna
            // signal, the same way a placed part shows them.
            if (part.Id == PuzzlePartID.Oscillator)
            {
                DrawSignal(new PuzzleSignal(new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 }), dragPosition + new Vector2(21, 16));
            }
            else if (part.Id == PuzzlePartID.Antenna && lines.Signal.HasValue())
            {
                DrawSignal(lines.Signal.GetValue(), dragPosition + new Vector2(21, 16));
            }

            // The part is dropped when the left button is released.
            if (!InputHelper.IsMouseButtonDown(MouseButton.Left))
            {
                Maybe<Index2> dropPosition = MaybeHelper.None;
                // Hit-tests the center of the part's top-left cell, giving the cell that would
                // become its origin.
                Maybe<Index2> gridPosition = PuzzleCellAt(InputHelper.GetCursorPosition() - _draggingPart.GetValue().Offset + new Vector2(12, 12));
                if (gridPosition.HasValue())
                {
                    // only let it go if all cells are free/in puzzle bounds
                    bool collides = false;
                    // The whole footprint must be inside the 10x5 grid and free of other parts.
                    // The dragged part was already taken out of _layout on pickup, so it does not
                    // collide with itself.
                    for (int x = 0; x < part.Size.X && !collides; ++x)
                        for (int y = 0; y < part.Size.Y && !collides; ++y)
                        {
                            PuzzlePart _;
                            Index2 __;
                            Index2 puzzleGridPosition = gridPosition.GetValue() + new Index2(x, y);
                            if (puzzleGridPosition.X < 0 || puzzleGridPosition.Y < 0 || puzzleGridPosition.X >= PuzzleGridCols || puzzleGridPosition.Y >= PuzzleGridRows || FindPart(puzzleGridPosition, out _, out __))
                                collides = true;
                        }
                    // On a collision the part goes back to its original cell, or is discarded if
                    // it came from the palette.
                    if (collides)
                        dropPosition = _draggingPart.GetValue().Cell;
                    else
                        dropPosition = gridPosition;
                }
                else
                {
                    // Dropping outside the grid discards visible parts. Any other part returns to
                    // its original cell, so it cannot be removed this way.
                    if (part.IsVisible)
                        dropPosition = MaybeHelper.None;
                    else
                        dropPosition = _draggingPart.GetValue().Cell;
                }

                if (dropPosition.HasValue())
                    _layout[dropPosition.GetValue()] = _draggingPart.GetValue().PartId;

                // Saves after every drop, including one that discards the part.
                SaveParts(PuzzleCatalog.GetPuzzle(_radioEditing.GetValue()));
                _draggingPart = MaybeHelper.None;
                Audio.PlayOnce(GameAccessors.GetSoundBank().Audio.SE.SE_RADIOPART_RETURN);
            }
        }
    }

    /// <summary>
    /// Rebuilds _layout from the saved string of "x,y,id" entries split on ';' and trimmed; entries
    /// that do not parse as three integers are skipped. It then adds each fixed part the puzzle
    /// needs but the saved layout lacks.
    /// </summary>
    void LoadParts(PuzzleDefinition lines)
    {
        _layout.Clear();

        foreach (string inst in GameLogic.Instance.IniSettings.GetPuzzleData(lines.Id).GetValueOrDefault(string.Empty).Split(';').Select(j => j.Trim()))
        {
            string[] kv = inst.Split(',');
            int x;
            int y;
            int layoutValue;
            if (kv.Length == 3 &&
                int.TryParse(kv[0], out x) &&
                int.TryParse(kv[1], out y) &&
                int.TryParse(kv[2], out layoutValue))
            {
                _layout[new Index2(x, y)] = (PuzzlePartID)layoutValue;
            }
        }

        if (lines.Signal.HasValue() && !_layout.ContainsValue(PuzzlePartID.Antenna))
        {
            // The antenna goes to row 3 when the puzzle also uses an oscillator, or row 2
            // otherwise. The oscillator below goes to row 1 when there is an antenna, so the two
            // never share a cell.
            Index2 puzzlePosition = lines.IsEnabled ? new Index2(0, 3) : new Index2(0, 2);
            _layout[puzzlePosition] = PuzzlePartID.Antenna;
        }

        if (lines.IsEnabled && !_layout.ContainsValue(PuzzlePartID.Oscillator))
        {
            Index2 puzzlePosition = lines.Signal.HasValue() ? new Index2(0, 1) : new Index2(0, 2);
            _layout[puzzlePosition] = PuzzlePartID.Oscillator;
        }

        // Outputs are added one per expected signal, up to five, at the column 9 cells chosen by
        // OutputCellForCount.
        if (lines.Signals.Length >= 1 && !_layout.ContainsValue(PuzzlePartID.Output1))
            _layout[OutputCellForCount(0, lines.Signals.Length)] = PuzzlePartID.Output1;
        if (lines.Signals.Length >= 2 && !_layout.ContainsValue(PuzzlePartID.Output2))
            _layout[OutputCellForCount(1, lines.Signals.Length)] = PuzzlePartID.Output2;
        if (lines.Signals.Length >= 3 && !_layout.ContainsValue(PuzzlePartID.Output3))
            _layout[OutputCellForCount(2, lines.Signals.Length)] = PuzzlePartID.Output3;
        if (lines.Signals.Length >= 4 && !_layout.ContainsValue(PuzzlePartID.Output4))
            _layout[OutputCellForCount(3, lines.Signals.Length)] = PuzzlePartID.Output4;
        if (lines.Signals.Length >= 5 && !_layout.ContainsValue(PuzzlePartID.Output5))
            _layout[OutputCellForCount(4, lines.Signals.Length)] = PuzzlePartID.Output5;
    }

    /// <summary>
    /// Writes entries as "x,y,id" joined by "; ". LoadParts trims each entry, so the extra space
    /// reads back the same.
    /// </summary>
    void SaveParts(PuzzleDefinition lines)
    {
        string solverLocations = string.Join("; ", _layout.Select(
            c => string.Format("{0},{1},{2}", c.Key.X, c.Key.Y, (int)c.Value)));
        GameLogic.Instance.IniSettings.SetPuzzleData(lines.Id, solverLocations);
    }

    /// <summary>
    /// Places outputs in column 9. One output goes to row 2; two go to rows 3 and 1; three to rows
    /// 3, 2 and 1; five to rows 4 down to 0. Other counts throw UnsupportedShapeException.
    /// </summary>
    Index2 OutputCellForCount(int index, int count)
    {
        switch (count)
        {
            case 1: return new Index2(9, 2);
            case 2: return new Index2(9, 3 - 2 * index);
            case 3: return new Index2(9, 3 - index);
            case 5: return new Index2(9, 4 - index);
            default: throw new UnsupportedShapeException();
        }
    }

    /// <summary>
    /// Builds a fixed-position text button. It draws a shadow offset by (1, -1), a white face with
    /// an outline, and text 10 px right of the left edge, shifted vertically by labelOffset.
    /// Inactive buttons are drawn faint.
    /// </summary>
    public static Button CreateLabelButton(string text, Vector2 labelPosition, Vector2 labelSize, int labelOffset)
    {
        return new Button()
        {
            BoundsGetter = delegate ()
            {
                return Bounds2.WithSize(labelPosition, labelSize);
            },
            Renderer = delegate (Bounds2 rect, bool isHovered, bool isActive)
            {
                Color c = isActive ? Color.Black : Color.Black.WithAlpha(MeterLightGrey);
                SpriteBatch.DrawRectangleBounds(c, rect.Translated(new Vector2(1, -1)));
                SpriteBatch.DrawRectangleBounds(Color.White, rect);
                SpriteBatch.DrawRectangleOutlineBounds(c, rect, 1f);
                SpriteBatch.CreateTextOptionsAt(text, rect.LeftCenter.Rounded() + new Vector2(10, labelOffset), GameAccessors.GetFontSet().FIXED_10, c).Draw();
            },
        };
    }

    /// <summary>
    /// Lists the events that the saved scores earn, in catalog order. Every listed puzzle is
    /// Visible. Each puzzle is Unlocked as long as every earlier one is solved, including the first
    /// unsolved one. Solved puzzles also get Solved. For example, with A solved and B unsolved, the
    /// order is A Visible, A Unlocked, A Solved, B Visible, B Unlocked, then C Visible only.
    /// </summary>
    IEnumerable<PuzzleUnlockKey> Events()
    {
        int optionalAllowance = CampaignData.CountPuzzleMissions();
        bool unlockNext = true;
        foreach (PuzzleID node in PuzzleCatalog.EnumeratePuzzleIds())
        {
            PuzzleDefinition spec = PuzzleCatalog.GetPuzzle(node);
            if (!spec.IsRequired)
            {
                // Each puzzle that is not required uses one slot of the campaign's puzzle-mission
                // count. Reaching one with no slots left ends the list, which hides it and every
                // puzzle after it.
                if (optionalAllowance > 0)
                    --optionalAllowance;
                else
                    yield break;
            }

            yield return new PuzzleUnlockKey(node, RadioPuzzleUnlockEventType.Visible);

            if (unlockNext)
                yield return new PuzzleUnlockKey(node, RadioPuzzleUnlockEventType.Unlocked);

            Maybe<int> solvedScore = GameLogic.Instance.IniSettings.GetPuzzleScore(node);
            if (solvedScore.HasValue())
                yield return new PuzzleUnlockKey(node, RadioPuzzleUnlockEventType.Solved);
            else
                unlockNext = false;
        }
    }

    /// <summary>
    /// Spacing between board cells; each cell is drawn only 25 px wide.
    /// </summary>
    const float PuzzleTileSize = 39;
    const float CharacterTransitionTime = 0.035f; // seconds per letter on outro
    const float FirstUnlockTransitionTime = 0.5f;
    const float UnlockTransitionTime = 0.3f;
    const float SolvedTransitionTime = 0.6f;
    const float TutorialTime = 0.1f;
    /// <summary>
    /// Alpha used for faint tiles and inactive button outlines.
    /// </summary>
    const float MeterLightGrey = 0.1f;
    const int PuzzleGridCols = 10;
    const int PuzzleGridRows = 5;
    const int PuzzleConsoleGridRows = 8;
    const int SignalBandCount = 9;

    Maybe<PuzzleID> _radioEditing = MaybeHelper.None;
    /// <summary>
    /// Maps each part's top-left board cell to the part placed there. FindPart and the drop check
    /// treat each part as covering its full Size from that cell.
    /// </summary>
    Dictionary<Index2, PuzzlePartID> _layout = new Dictionary<Index2, PuzzlePartID>();
    /// <summary>
    /// The part held by the mouse. It is absent from _layout until dropped, unless it was copied
    /// with Control.
    /// </summary>
    Maybe<PuzzlePartSlot> _draggingPart = MaybeHelper.None;
    /// <summary>
    /// Time since the solve outro began, or None when no reveal is running.
    /// </summary>
    Maybe<float> _outroTimer = MaybeHelper.None;
    Maybe<float> _tutorialTimer = MaybeHelper.None;
    int _guildCount = 3;

    /// <summary>
    /// Earned events waiting to be shown; they move into _seenEvents as Update reveals them.
    /// </summary>
    Queue<PuzzleUnlockKey> _eventQueue = new Queue<PuzzleUnlockKey>();
    /// <summary>
    /// Events already shown. The selector reads it to decide what is visible, editable and solved.
    /// </summary>
    HashSet<PuzzleUnlockKey> _seenEvents = new HashSet<PuzzleUnlockKey>();
    float _unlockTransitionTimer = 0f;

    CachedCanvas _canvas;
    bool _showMap;
}
