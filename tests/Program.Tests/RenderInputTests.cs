/*
 * Tests the input layer and the sprite batch. InputHelper answers queries from the GameWindow set
 * as its context. DisableInput and pushed contexts can block those answers or remap the cursor.
 * PollEvents moves queued SDL events into that window and into controller profiles. SpriteBatch
 * writes quads and operations into the RenderBatch of a newly built GameLogic, and measures and
 * draws text with a synthetic printable-ASCII font. Each test starts by building a new GameLogic
 * and later reaches it through GameLogic.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SDL2;
using Xunit;

public class RenderInputTests
{
    // A fresh GameLogic whose input context is a window, as Initialize sets it up.
    static GameWindow NewInput()
    {
        // The GameLogic is not kept; tests read it back through GameLogic.Instance.
        new GameLogic();
        var window = new GameWindow(IntPtr.Zero, IntPtr.Zero);
        InputHelper.SetContext(window);
        return window;
    }

    // A fresh GameLogic ready to batch a frame; the mesh object stands in for the GL mesh BeginFrame would create.
    static RenderBatch NewFrame()
    {
        var game = new GameLogic();
        game.RenderBatch.Material = new ScreenLayoutData();
        SpriteBatch.BeginFrame(null);
        return game.RenderBatch;
    }

    /// <summary>
    /// Each call returns a distinct texture object. The batching test relies on this so that a and
    /// b count as a texture change.
    /// </summary>
    static Texture Tex() => new Texture { Size = new Vector2(64, 32), BackendTextureObject = (IntPtr)1 };

    // Printable ASCII, each glyph 8 x 10 with advance 10; line ascent 20, glyph padding 1.
    static FontBounds Font()
    {
        var atlas = new GlyphAtlas { Ascent = 20, CellWidth = 16, CellHeight = -4, Descent = 1, Origin = new Vector2(256, 256),
            CodeRanges = new List<GridCell> { new GridCell(32, 126) }, Glyphs = new List<FontGlyphInfo>(), Pages = new[] { Tex() } };
        for (int c = 32; c <= 126; c++)
        {
            // Each glyph's atlas X equals its character code and its Y stays at the default. This
            // makes the texture coordinates in the draw test easy to trace.
            atlas.Glyphs.Add(new FontGlyphInfo { X = c, Width = 8, Height = 10, AdvanceX = 10 });
        }
        return new FontBounds(atlas, 100f);
    }

    /// <summary>
    /// Text is laid out from (100, 500). The default wrap of float.MaxValue means nothing wraps
    /// unless a test asks for it.
    /// </summary>
    static Bounds2 Measure(string text, float wrap = float.MaxValue, TextAlignment align = TextAlignment.Left) =>
        SpriteBatch.CreateTextOptionsAt(text, new Vector2(100, 500), Font(), Color.White).WithWrapWidth(wrap).WithAlignment(align).Measure();

    /// <summary>
    /// Every event type gets fixed values that the poll test later asserts: key a, button 1, motion
    /// (10, 4), wheel 2, and controller 5 with button 3 or axis 1 at -32768.
    /// </summary>
    static void Push(SDL.SDL_EventType type, Action<SDL.SDL_Event> fill = null)
    {
        var e = new SDL.SDL_Event { type = type };
        switch (type)
        {
            case SDL.SDL_EventType.SDL_KEYDOWN: case SDL.SDL_EventType.SDL_KEYUP: e.key.keysym.sym = (SDL.SDL_Keycode)Key.a; break;
            case SDL.SDL_EventType.SDL_MOUSEBUTTONDOWN: case SDL.SDL_EventType.SDL_MOUSEBUTTONUP: e.button.button = 1; break;
            case SDL.SDL_EventType.SDL_MOUSEMOTION: e.motion.xrel = 10; e.motion.yrel = 4; break;
            case SDL.SDL_EventType.SDL_MOUSEWHEEL: e.wheel.y = 2; break;
            case SDL.SDL_EventType.SDL_CONTROLLERBUTTONDOWN: case SDL.SDL_EventType.SDL_CONTROLLERBUTTONUP: e.cbutton.which = 5; e.cbutton.button = 3; break;
            case SDL.SDL_EventType.SDL_CONTROLLERAXISMOTION: e.caxis.which = 5; e.caxis.axis = 1; e.caxis.axisValue = -32768; break;
        }
        // SDL_PushEvent returns 1 only when the event was actually queued.
        Assert.Equal(1, SDL.SDL_PushEvent(ref e));
    }

    [Fact]
    public void PollEventsMovesSdlInputToInputHelperAndGameController()
    {
        var window = NewInput();
        var game = GameLogic.Instance;
        game.Window = window;
        window.SetSize(new Vector2(1920, 1200)); // half the logical width
        game.Profiles[5] = new ProfileData { JoystickInstance = 5 };
        // The SDL event queue needs the events subsystem. SDL_InitSubSystem returns 0 on success.
        Assert.Equal(0, SDL.SDL_InitSubSystem(SDL.SDL_INIT_EVENTS));
        try
        {
            // Flushes whatever is already queued, so the poll sees only the events pushed below.
            SDL.SDL_FlushEvents(SDL.SDL_EventType.SDL_FIRSTEVENT, SDL.SDL_EventType.SDL_LASTEVENT);
            foreach (var t in new[] { SDL.SDL_EventType.SDL_KEYDOWN, SDL.SDL_EventType.SDL_MOUSEBUTTONDOWN, SDL.SDL_EventType.SDL_MOUSEMOTION,
                SDL.SDL_EventType.SDL_MOUSEWHEEL, SDL.SDL_EventType.SDL_CONTROLLERBUTTONDOWN, SDL.SDL_EventType.SDL_CONTROLLERAXISMOTION })
            {
                Push(t);
            }
            // The motion (10, 4) becomes (20, -8): it is doubled because the window is half the
            // logical width, and y flips sign.
            game.PollEvents();
            // Slot 5 matches both the profile stored above and the joystick instance that the
            // controller events carry.
            var pad = new GameController(5);
            Assert.True(InputHelper.IsKeyDown(Key.a));
            Assert.True(InputHelper.IsMouseButtonPressed(MouseButton.Left));
            Assert.Equal(new Vector2(20, -8), InputHelper.GetMouseDelta()); // logical units, y up
            Assert.Equal(2, InputHelper.GetScrollTicks());
            Assert.True(pad.GetButtonDown((ControllerButton)3));
            Assert.Equal(-32768, pad.GetAxisRaw((ControllerAxis)1));

            Push(SDL.SDL_EventType.SDL_KEYUP);
            Push(SDL.SDL_EventType.SDL_MOUSEBUTTONUP);
            Push(SDL.SDL_EventType.SDL_CONTROLLERBUTTONUP);
            // No motion or wheel events arrive this time, so the delta and scroll both read zero.
            // They come only from the latest poll and do not pile up.
            game.PollEvents();
            Assert.False(InputHelper.IsKeyDown(Key.a));
            Assert.True(InputHelper.IsMouseButtonReleased(MouseButton.Left));
            Assert.Equal(Vector2.Zero, InputHelper.GetMouseDelta());
            Assert.Equal(0, InputHelper.GetScrollTicks());
            Assert.True(pad.GetButtonUp((ControllerButton)3));
        }
        finally
        {
            // Shuts the subsystem down even when an assertion fails, so later tests start without
            // it.
            SDL.SDL_QuitSubSystem(SDL.SDL_INIT_EVENTS);
        }
    }

    [Fact]
    public void WindowInputSetsAnswerMouseCursorAndTypedQueries()
    {
        var window = NewInput();
        // A frame with a left press, as PollEvents and PresentCanvas leave the window.
        window.PressedButtons.Add(MouseButton.Left);
        window.IsDoubleClick = true;
        window.CursorPosition = new Vector2(100, 200);
        window.ViewSize = new Vector2(3840, 2160);
        window.TypedCharacters.Add('q');
        Assert.True(InputHelper.IsMouseButtonPressed(MouseButton.Left));
        Assert.True(InputHelper.IsMouseButtonDown(MouseButton.Left));
        Assert.False(InputHelper.IsMouseButtonReleased(MouseButton.Left));
        Assert.True(InputHelper.IsDoubleClicked());
        Assert.False(InputHelper.IsMouseButtonPressed(MouseButton.Right));
        Assert.Equal(new Vector2(100, 200), InputHelper.GetCursorPosition());
        Assert.Equal(new[] { 'q' }, InputHelper.GetTypedChars());
        // The view is 3840 x 2160 inside a 2400-tall space, so the band starts at (2400 - 2160) /
        // 2 = 120 and ends at 2280.
        Assert.Equal(Bounds2.WithCorners(0, 120, 3840, 2280), InputHelper.GetBottomBounds()); // the visible band, centred in 2400
        // Next frame: held last frame, released now.
        window.HeldButtons = new HashSet<MouseButton>(window.PressedButtons);
        window.PressedButtons.Remove(MouseButton.Left);
        Assert.True(InputHelper.IsMouseButtonReleased(MouseButton.Left));
        Assert.False(InputHelper.IsMouseButtonPressed(MouseButton.Left));
    }

    [Fact]
    public void AnyEnterMatchesEitherEnterKey()
    {
        var window = NewInput();
        Assert.False(InputHelper.IsKeyDown(Key.ANY_ENTER));
        window.PressedKeys.Add(Key.KP_ENTER);
        Assert.True(InputHelper.IsKeyDown(Key.ANY_ENTER));
        // ANY_ENTER matches keypad enter, but a query for RETURN asks for that exact key and stays
        // false.
        Assert.False(InputHelper.IsKeyDown(Key.RETURN));
    }

    [Fact]
    public void DisabledInputBlocksEveryQueryUntilEnabledAgain()
    {
        var window = NewInput();
        window.PressedKeys.Add(Key.a);
        window.PressedButtons.Add(MouseButton.Left);
        window.CursorPosition = new Vector2(10, 20);
        window.MouseDelta = new Vector2(1, 1);
        window.ScrollDelta = 1;
        window.TypedCharacters.Add('a');
        InputHelper.DisableInput();
        Assert.False(InputHelper.IsKeyDown(Key.a));
        Assert.False(InputHelper.IsKeyPressed(Key.a));
        Assert.False(InputHelper.IsMouseButtonPressed(MouseButton.Left));
        // While input is disabled, the cursor reads (-1000, -1000) instead of its real position.
        Assert.Equal(new Vector2(-1000, -1000), InputHelper.GetCursorPosition());
        Assert.Equal(Vector2.Zero, InputHelper.GetMouseDelta());
        Assert.Equal(0, InputHelper.GetScrollTicks());
        Assert.Empty(InputHelper.GetTypedChars());
        // Disabling left the window's state untouched, so everything set above reads back once
        // input is enabled.
        InputHelper.EnableInput();
        Assert.True(InputHelper.IsKeyDown(Key.a));
        Assert.Equal(new Vector2(10, 20), InputHelper.GetCursorPosition());
    }

    [Fact]
    public void PushedContextsMapTheCursorBlockInputAndPopBack()
    {
        var window = NewInput();
        window.PressedKeys.Add(Key.a);
        window.PressedButtons.Add(MouseButton.Left);
        window.CursorPosition = new Vector2(150, 250);
        // Disposing a pushed context pops it, so the using blocks define how long each context
        // lasts.
        using (var outer = InputHelper.PushContext())
        {
            outer.Transform = Matrix4.Translation(new Vector2(-100, -50));
            // The translation maps the cursor: (150, 250) + (-100, -50) = (50, 200).
            Assert.Equal(new Vector2(50, 200), InputHelper.GetCursorPosition());
            outer.InheritPartialFlags(false); // mouse blocked, keys not
            Assert.False(InputHelper.IsMouseButtonDown(MouseButton.Left));
            Assert.Equal(new Vector2(-1000, -1000), InputHelper.GetCursorPosition());
            Assert.True(InputHelper.IsKeyDown(Key.a));
            // A new context starts with the flags of the one it was pushed over.
            using (var inner = InputHelper.PushContext())
            {
                Assert.False(InputHelper.IsMouseButtonDown(MouseButton.Left)); // flags are inherited
                // Unlike the partial form above, this also blocks keys.
                inner.InheritFlags(false);
                Assert.False(InputHelper.IsKeyDown(Key.a));
            }
            // Popping the inner context restores the outer one, which still blocks the mouse but
            // not keys.
            Assert.True(InputHelper.IsKeyDown(Key.a));
        }
        // With both contexts popped, the mouse block and the cursor translation are both gone.
        Assert.True(InputHelper.IsMouseButtonDown(MouseButton.Left));
        Assert.Equal(new Vector2(150, 250), InputHelper.GetCursorPosition());
    }

    [Fact]
    public void ControllerStateReadsThroughProfilesAndDisconnectedReadsEmpty()
    {
        NewInput();
        var profile = new ProfileData { JoystickInstance = 2 };
        GameLogic.Instance.Profiles[2] = profile;
        profile.Buttons[0] = true;
        // Only profile 2 has a joystick, so exactly one controller counts as connected.
        var pad = Assert.Single(GameController.GetAllConnectedControllers());
        Assert.True(pad.IsConnected);
        // It reads as just pressed because PreviousButtons is still all false.
        Assert.True(pad.GetButtonDown(0));
        Array.Copy(profile.Buttons, profile.PreviousButtons, profile.Buttons.Length); // next frame, as PollEvents
        Assert.True(pad.GetButton(0));
        Assert.False(pad.GetButtonDown(0));
        // No profile has joystick 9, so every read gives false or zero instead of failing.
        var gone = new GameController(9);
        Assert.False(gone.IsConnected);
        Assert.False(gone.GetButton(0));
        Assert.Equal(0, gone.GetAxisRaw(0));
    }

    [Fact]
    public void SubRectQuadLandsInTheBatchRoundedToEvenWithItsUvs()
    {
        var batch = NewFrame();
        // PresentCanvas's call: the canvas scaled into the window, showing a band of it.
        SpriteBatch.DrawTextureSubRect(Tex(), Color.White, new Vector2(11, 21), new Vector2(300, 201), Bounds2.WithCorners(0, 0.05f, 1, 0.95f));
        var v = batch.Vertices.GetBuffer();
        Assert.Equal(4, batch.Vertices.Count());
        Assert.Equal(new Vector3(10, 222, 0), v[0].Position);
        Assert.Equal(new Vector3(310, 20, 0), v[2].Position);
        // Vertex 0 takes the sub-rect's max V with its max y, and vertex 2 takes the min V with
        // its min y.
        Assert.Equal(new Vector2(0, 0.95f), v[0].TexCoord0);
        Assert.Equal(new Vector2(1, 0.05f), v[2].TexCoord0);
        // Two triangles share vertices 0 and 2 to make the quad.
        Assert.Equal(new ushort[] { 0, 1, 2, 0, 2, 3 }, batch.Indices.GetBuffer().Take(batch.Indices.Count()));
        // With rounding off, the next quad keeps its odd corner (11, 21); v[7] is that quad's min
        // corner.
        SpriteBatch.DisableEvenCoordinateRounding();
        SpriteBatch.DrawTextureRect(Tex(), Color.White, new Vector2(11, 21), new Vector2(3, 3));
        Assert.Equal(new Vector3(11, 21, 0), v[7].Position);
    }

    [Fact]
    public void BatchSplitsOperationsOnTextureChangeAndClearAndDropsStoppedDrawing()
    {
        var batch = NewFrame();
        Texture a = Tex(), b = Tex();
        SpriteBatch.DrawTextureAt(a, Vector2.Zero);
        SpriteBatch.DrawTextureAt(a, new Vector2(100, 0));
        SpriteBatch.DrawTextureAt(b, new Vector2(200, 0));
        SpriteBatch.StopDrawing();
        // This draw falls between StopDrawing and StartDrawing, so it adds no operation; the count
        // stays at three.
        SpriteBatch.DrawTextureAt(b, new Vector2(300, 0));
        SpriteBatch.StartDrawing();
        SpriteBatch.ClearTarget(Color.Black);
        var ops = batch.Sprites;
        Assert.Equal(3, ops.Count);
        Assert.Equal((0, 0, 12), (ops[0].Layer, ops[0].Order, ops[0].Depth));
        Assert.Same(a, ops[0].Config.Textures[0]);
        // From these numbers, Layer tracks the vertex offset (two quads of four gives 8), Order
        // the index offset (12) and Depth the index count (6).
        Assert.Equal((8, 12, 6), (ops[1].Layer, ops[1].Order, ops[1].Depth));
        Assert.Same(b, ops[1].Config.Textures[0]);
        // ClearTarget starts an operation of its own, marked by a Highlight value.
        Assert.True(ops[2].Highlight.HasValue());
        // Indices count from the start of their operation.
        Assert.Equal(new ushort[] { 0, 1, 2, 0, 2, 3 }, batch.Indices.GetBuffer().Skip(12).Take(6));
    }

    [Fact]
    public void MeasureAddsAdvancesAndSkipsMarkup()
    {
        NewFrame();
        // Two advances of 10 take x from 100 to 120. The height 516 - 496 = 20 equals the ascent.
        Assert.Equal(Bounds2.WithCorners(100, 496, 120, 516), Measure("ab"));
        // The markup characters '*' and '_' add no width.
        Assert.Equal(Measure("ab"), Measure("*a_b_"));
        // The escape leaves three glyphs: 100 + 3 * 10 = 130.
        Assert.Equal(130, Measure("a\\*b").Max.X); // the escaped '*' is a glyph
    }

    [Fact]
    public async Task MeasureWrapsLinesAndAlignsEachLine()
    {
        NewFrame();
        // "ab cd" breaks at the space; lines step down by the ascent, each centred on its own width.
        Assert.Equal(Bounds2.WithCorners(90, 476, 110, 516), Measure("ab cd", 35, TextAlignment.Center));
        // A word wider than the wrap breaks inside, keeping every letter: "ab" "cd" "e".
        Assert.Equal(456, Measure("abcde", 25).Min.Y);
        // An empty line steps by 0.6 of the ascent.
        Assert.Equal(464, Measure("a\n\nb").Min.Y);
        // A glyph wider than the wrap keeps its own line instead of breaking before itself forever.
        var narrow = Task.Run(() => Measure("ab", 5));
        Assert.Same(narrow, await Task.WhenAny(narrow, Task.Delay(5000)));
        // Each glyph is 10 wide and takes its own 20-tall line, giving 100 to 110 and 476 to 516.
        Assert.Equal(Bounds2.WithCorners(100, 476, 110, 516), await narrow);
    }

    [Fact]
    public void DrawTextPushesPaddedGlyphQuadsUpToTheRenderCount()
    {
        var batch = NewFrame();
        SpriteBatch.CreateTextOptionsAt("a bc", new Vector2(100, 500), Font(), Color.White).WithRenderCharCount(3).Draw();
        var v = batch.Vertices.GetBuffer();
        // The render count 3 covers 'a', the space and 'b'.
        Assert.Equal(8, batch.Vertices.Count()); // 'a' and 'b'; the space draws nothing, 'c' is past the count
        Assert.Equal(new Vector3(99, 511, 0), v[0].Position); // padding kept unrounded
        // 'b' starts at 120 after the advances of 'a' and the space. Its padded min corner is
        // (119, 499), and its rows 500 to 510 widen to 499 to 511.
        Assert.Equal(new Vector3(119, 499, 0), v[7].Position);
        // 'a' sits at atlas (97, 0). Padding by 1 and dividing by 256 gives these coordinates.
        Assert.Equal(new Vector2(96 / 256f, 0 - 1 / 256f), v[3].TexCoord0);
        // The measuring pass leaves the alternate-colour toggle as it found it.
        var options = SpriteBatch.CreateTextOptionsAt("\u07F7a", new Vector2(100, 500), Font(), Color.White);
        options.AlternateColor = Color.Red;
        options.Draw();
        // v[8] is the first vertex of this draw's 'a'. If measuring had left the toggle switched,
        // the draw's own toggle would switch it back and 'a' would be white.
        Assert.Equal(Color.Red.Packed(), v[8].Color);
    }
}
