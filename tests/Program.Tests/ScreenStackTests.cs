/*
 * Checks the static screen stack: the order in which screens are activated on push and pop,
 * popping down to a screen type or to the root, silent removal of buried screens, and timed
 * changes that run an outro, a midpoint and an intro. Probe screens write their name and each
 * event into one shared log, and the tests compare that log with the expected order. An Update
 * entry reads "drawn" when input was disabled and "input" when the screen had input. The
 * constructor resets the stack and the input context because xUnit builds a new instance for each
 * test.
 */
using System;
using System.Collections.Generic;
using Xunit;

// The stack is one static object, so every test starts from an empty, idle stack. Screens whose
// activation or updates are checked are Probes: the game's own screens have empty OnActivate
// methods and draw from Update.
public class ScreenStackTests
{
    /// <summary>
    /// Shared by every Probe in one test, so its entries give the order of events across all
    /// screens.
    /// </summary>
    private readonly List<string> log = new List<string>();

    public ScreenStackTests()
    {
        Clear();
        // A change left in progress is settled by the next change that runs an effect; with at
        // most one screen on the stack PopToRoot then changes nothing.
        ScreenStack.PopToRoot(MaybeHelper.None, new AnimatedEffect());
        // Settling a pending push can leave that screen on the stack, so the stack is emptied a
        // second time.
        Clear();
        // ScreenStack.Update hands input to the top screen through the root input context.
        new GameLogic();
        InputHelper.SetContext(null);
    }

    /// <summary>
    /// Each TryPop&lt;IScreen&gt; matches the topmost screen, since every screen is an IScreen, so
    /// the loop empties the stack from the top down.
    /// </summary>
    private static void Clear()
    {
        while (ScreenStack.GetTopScreen().HasValue())
        {
            ScreenStack.TryPop<IScreen>();
        }
    }

    private Probe Screen(string name, bool fullscreen = true) => new Probe(name, fullscreen, log);

    /// <summary>
    /// The identity transform leaves only timing to test; OnUpdate records each progress value the
    /// effect receives, which shows when the effect was updated.
    /// </summary>
    private static AnimatedEffect Effect(float duration, List<float> progress) => new AnimatedEffect
    {
        Duration = duration,
        Transform = p => Matrix4.Identity(),
        OnUpdate = progress.Add
    };

    private static IScreen Top() => ScreenStack.GetTopScreen().GetValue();

    [Fact]
    public void PushAndPopActivateTheNewTopAndTellWhetherItWasPushed()
    {
        Probe a = Screen("A"), b = Screen("B");
        ScreenStack.PushScreen(a);
        ScreenStack.PushScreen(b);
        Assert.Same(b, Top());
        // Popping activates A with pushed set to false, which logs "A uncovered" rather than "A
        // pushed".
        ScreenStack.PopScreen();
        Assert.Same(a, Top());
        Assert.Equal(new[] { "A pushed", "B pushed", "A uncovered" }, log);
    }

    [Fact]
    public void PopToInstanceAndPopToRootCutTheStackOfGameScreens()
    {
        var root = new CutsceneBackgroundEditorScreen();
        var browser = new UnitTypeBrowserScreen();
        ScreenStack.PushScreen(root);
        ScreenStack.PushScreen(new MainMenuScreen());
        ScreenStack.PushScreen(browser);
        ScreenStack.PushScreen(new KeyWaitScreen(null));
        var picker = new UnitPickerScreen(type => { });
        ScreenStack.PushScreen(picker);

        // No OptionsScreen is on the stack, so nothing is popped and the picker stays on top.
        ScreenStack.PopToInstanceAndClearCache<OptionsScreen>();
        Assert.Same(picker, Top());
        // Removes the picker and the KeyWaitScreen above the browser; the repeat call at 73 finds
        // the browser already on top and changes nothing.
        ScreenStack.PopToInstanceAndClearCache<UnitTypeBrowserScreen>();
        Assert.Same(browser, Top());
        Assert.False(ScreenStack.GetTopmost<KeyWaitScreen>().HasValue());
        ScreenStack.PopToInstanceAndClearCache<UnitTypeBrowserScreen>();
        Assert.Same(browser, Top());

        // With no effects the pop happens at once, down to the bottom screen.
        ScreenStack.PopToRoot(MaybeHelper.None, MaybeHelper.None);
        Assert.Same(root, Top());
        Assert.False(ScreenStack.GetTopmost<MainMenuScreen>().HasValue());
    }

    [Fact]
    public void PopToInstanceReloadsTheScreenItUncoversAfterActivatingItWithOrWithoutAnOutro()
    {
        ScreenStack.PushScreen(Screen("A"));
        ScreenStack.PushScreen(new CutsceneBackgroundEditorScreen());
        log.Clear();
        // Without an effect, A is activated and then reloaded at once.
        ScreenStack.PopToInstanceAndClearCache<Probe>();
        ScreenStack.PushScreen(new CutsceneBackgroundEditorScreen());
        // With a one-second outro nothing is logged yet; the Update at 91 ends the outro, then
        // activates and reloads A, and the same Update hands input to A.
        ScreenStack.PopToInstanceAndClearCache<Probe>(Effect(1f, new List<float>()));
        Assert.Equal(new[] { "A uncovered", "A reloaded" }, log);
        ScreenStack.Update(1f);
        Assert.Equal(new[] { "A uncovered", "A reloaded", "A uncovered", "A reloaded", "A input" }, log);
    }

    [Fact]
    public void TryPopTakesOutABuriedScreenSilentlyAndActivatesTheScreenUnderATopOne()
    {
        Probe a = Screen("A"), b = Screen("B");
        ScreenStack.PushScreen(a);
        ScreenStack.PushScreen(new KeyWaitScreen(null));
        ScreenStack.PushScreen(b);
        log.Clear();

        // The KeyWaitScreen is buried under B, so it is taken out without activating anything.
        ScreenStack.TryPop<KeyWaitScreen>();
        Assert.Same(b, Top());
        Assert.False(ScreenStack.GetTopmost<KeyWaitScreen>().HasValue());
        Assert.Empty(log);

        // The topmost Probe is B, so removing it uncovers A.
        ScreenStack.TryPop<Probe>();
        Assert.Same(a, Top());
        Assert.Equal(new[] { "A uncovered" }, log);
    }

    [Fact]
    public void PushWithAnOutroReplacesTheTopWhenTheOutroEndsThenPlaysTheIntro()
    {
        // As StoryScreen opens its mission: the midpoint pops the story screen.
        Probe story = Screen("S"), mission = Screen("M");
        var outro = new List<float>();
        var intro = new List<float>();
        ScreenStack.PushScreen(Screen("A"));
        ScreenStack.PushScreen(story);
        log.Clear();

        ScreenStack.PushScreen(mission, Effect(1f, outro), Effect(0.5f, intro), (Action)(() => ScreenStack.PopScreen()));
        // Until the outro ends, the story screen stays on top and the transition is PrePush.
        Assert.Same(story, Top());
        Assert.True(ScreenStack.GetTransition().IsPrePush());

        ScreenStack.Update(0.5f);
        Assert.Equal(0.5f, ScreenStack.GetTransitionTime());
        // This Update ends the outro: the midpoint pops the story screen, which uncovers A, then
        // the mission is pushed and its intro begins at progress 0.
        ScreenStack.Update(0.5f);
        Assert.Same(mission, Top());
        Assert.True(ScreenStack.GetTransition().IsPush());
        Assert.Equal(0f, ScreenStack.GetTransitionTime());
        ScreenStack.Update(0.5f);
        Assert.True(ScreenStack.GetTransition().IsNone());

        // The mission gets input only on the third Update, once the intro has finished.
        Assert.Equal(new[] { "S drawn", "A uncovered", "M pushed", "M drawn", "M input" }, log);
        // The outro records progress once (0.5 s of 1 s); the Update that ends it records nothing.
        Assert.Equal(new[] { 0.5f }, outro);
        Assert.Equal(new[] { 0f }, intro);
    }

    [Fact]
    public void PopWithAnOutroPopsWhenItEndsAndUpdatesTheScreensUnderAnOverlay()
    {
        Probe root = Screen("A");
        var outro = new List<float>();
        var intro = new List<float>();
        ScreenStack.PushScreen(Screen("R"));
        ScreenStack.PushScreen(root);
        ScreenStack.PushScreen(Screen("O", false));
        log.Clear();

        // The overlay is not fullscreen, so A under it is drawn with input disabled while the
        // overlay gets the input.
        ScreenStack.Update(0.1f);
        ScreenStack.PopScreen(Effect(0.5f, outro), Effect(0.5f, intro));
        Assert.True(ScreenStack.GetTransition().IsPop());
        // At 0.25 s of a 0.5 s outro the effect records 0.5, and both screens are drawn without
        // input.
        ScreenStack.Update(0.25f);
        // The outro ends here, so the overlay is popped, A is uncovered, and the intro starts at
        // progress 0.
        ScreenStack.Update(0.25f);
        Assert.Same(root, Top());
        Assert.True(ScreenStack.GetTransition().IsPostPop());
        ScreenStack.Update(0.5f);

        Assert.Equal(new[] { "A drawn", "O input", "A drawn", "O drawn", "A uncovered", "A drawn", "A input" }, log);
        Assert.Equal(new[] { 0.5f }, outro);
        Assert.Equal(new[] { 0f }, intro);
    }

    [Fact]
    public void AChangeWithAnEffectFirstAppliesTheChangeInProgress()
    {
        var ignored = new List<float>();
        ScreenStack.PushScreen(Screen("A"));
        ScreenStack.PushScreen(Screen("B"), Effect(1f, ignored), Effect(1f, ignored), (Action)(() => log.Add("midpoint")));
        Probe c = Screen("C");

        // The push of B is still in its outro, so it is completed first (midpoint, then B pushed)
        // before C is pushed with its own intro.
        ScreenStack.PushScreen(c, MaybeHelper.None, Effect(1f, ignored));
        Assert.Same(c, Top());
        Assert.True(ScreenStack.GetTransition().IsPush());
        Assert.Equal(new[] { "A pushed", "midpoint", "B pushed", "C pushed" }, log);
    }

    private sealed class Probe : IScreen
    {
        private readonly string name;
        private readonly bool fullscreen;
        private readonly List<string> log;

        public Probe(string name, bool fullscreen, List<string> log)
        {
            this.name = name;
            this.fullscreen = fullscreen;
            this.log = log;
        }

        /// <summary>
        /// A false value lets the stack update the screens below this one.
        /// </summary>
        public bool IsFullscreen => fullscreen;

        public void OnActivate(bool pushed) => log.Add(name + (pushed ? " pushed" : " uncovered"));

        public void OnReload() => log.Add(name + " reloaded");

        /// <summary>
        /// Reads the game's input flag during the update, which shows whether the stack gave this
        /// screen input.
        /// </summary>
        public void Update(float dt) => log.Add(name + (GameLogic.Instance.InputDisabled ? " drawn" : " input"));
    }
}
