/// <summary>
/// Full-screen view that, on every Update, clears to black and draws a panel for each unit type
/// passing its filters, stacking panels by decreasing Y from 2102 and opening a new column to the
/// right once Y drops below 280. The page field picks one of three decoded name filters, and on
/// page 0 also draws with Team.Red instead of Team.Blue. Tab moves to the next page and Escape pops
/// the screen.
/// </summary>
public sealed class UnitTypeBrowserScreen : IScreen {
    private int page;

    public void OnActivate(bool firstTime) {
    }

    public void OnReload() {
    }

    bool IScreen.IsFullscreen {
        get {
            return true;
        }
    }

    public void Update(float elapsed) {
        SpriteBatch.ClearTarget(Color.Black);
        Vector2 position = new Vector2(14f, 2102f);
        foreach (UnitType unitType in UnitTypes.AllUnitTypes()) {
            // Skips types whose names contain either of two decoded strings, and those whose
            // movement is MovementRules.ImportantPeople.
            if (!unitType.ToString().Contains(ResourceStrings.DecodeString(604550492)) && !unitType.ToString().Contains(ResourceStrings.DecodeString(604550481)) && UnitTypes.GetDefinition(unitType).Movement != MovementRules.ImportantPeople) {
                // Each nested test passes unless its page is the current one, so only the current
                // page's name filter applies.
                if (page != 0 || unitType.ToString().Contains(ResourceStrings.DecodeString(604550468))) {
                    if (page != 1 || unitType.ToString().Contains(ResourceStrings.DecodeString(604550841))) {
                        if (page != 2 || unitType.ToString().Contains(ResourceStrings.DecodeString(604550828))) {
                            UnitTypeDefinition definition = UnitTypes.GetDefinition(unitType);
                            // Types with zero strength or with IsAmbushing set are left out.
                            if (definition.Strength != 0 && !definition.IsAmbushing) {
                                Bounds2 bounds;
                                Maybe<UnitAmount> amount;
                                Team team = page == 0 ? Team.Red : Team.Blue;
                                StyleFactory.DrawUnitPanel(unitType, team, Team.Blue, Mirror.None, position, AbilityState.Ready, 0, MaybeHelper.None, false, 0f, false, out bounds, out amount);
                                position.Y -= bounds.Height + 10f;
                                // Once Y falls below 280, drawing restarts at Y 2102, one panel
                                // width plus 10 further right.
                                if (position.Y < 280f) {
                                    position.Y = 2102f;
                                    position.X += bounds.Width + 10f;
                                }
                                // Leaves the foreach once a column would start past the screen
                                // width, so the remaining types are not drawn this frame.
                                if (position.X > InputHelper.ScreenWidth) {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Input is read after drawing, so a page change shows from the next Update onward.
        if (InputHelper.IsKeyPressed(Key.TAB)) {
            page = Utility.Modulo(page + 1, 3);
        }
        if (InputHelper.IsKeyPressed(Key.ESCAPE)) {
            ScreenStack.PopScreen();
        }
    }
}
