/// <summary>
/// Holds the game's font slots as public fields. Several fields can also be read through alias
/// properties that return the field itself. Nothing here loads or assigns a font. The empty
/// constructor leaves every slot at the default value of FontBounds until something else assigns
/// it.
/// </summary>
public sealed class FontSet{
    /// <summary>
    /// DefaultFont and DebugFont are not separate slots: both read Font1 on each access, so
    /// assigning Font1 changes what all three return.
    /// </summary>
    public FontBounds Font1; public FontBounds DefaultFont => Font1; public FontBounds DebugFont => Font1;
    public FontBounds Font2; 
    public FontBounds FIXED_10;
    public FontBounds Large;
    public FontBounds FontMedium;
    /// <summary>
    /// The same aliasing holds here and below: StampFont, UnitLabelFont, TacticalHudFont and
    /// FlagNumberFont each return one numbered field.
    /// </summary>
    public FontBounds Font6; public FontBounds StampFont => Font6;
    public FontBounds Font7; public FontBounds UnitLabelFont => Font7;
    public FontBounds Font8; public FontBounds TacticalHudFont => Font8;
    public FontBounds Font9; public FontBounds FlagNumberFont => Font9;
    public FontBounds FontMediumLarge;
    public FontBounds gdp;
    public FontBounds FontTinyBold;
    public FontBounds Font13; public FontBounds completeFont => Font13;
    public FontBounds Font14;
    public FontBounds Font15; 
    /// <summary>
    /// Body and BodyFont both read Font16, and Title and TitleFont both read Font18.
    /// </summary>
    public FontBounds Font16; public FontBounds Body => Font16; public FontBounds BodyFont => Font16;
    public FontBounds Font17; public FontBounds Small => Font17;
    public FontBounds Font18; public FontBounds Title => Font18; public FontBounds TitleFont => Font18;
    public FontBounds gdx;
    public FontBounds HeadingFont;
    public FontBounds gdz;
    public FontBounds gea;
    public FontBounds SolitaireMessageFont;
    public FontBounds SolitaireTotalFont;
    public FontBounds SolitaireButtonFont;
    public FontBounds SolitaireTextFont;
    public FontBounds SolitaireStatFont;
    public FontBounds SolitaireTitleFont;
    public FontBounds HeaderFont;
    public FontBounds DescriptionFont;
    public FontBounds CaptionFont;
    public FontBounds MenuOptionFont;
    public FontBounds DebugInfoFont;
    public FontBounds SubMenuOption;
    public FontBounds SubTitle;
    public FontBounds TitleScreenFont;
    public FontBounds WidescreenMenuButtonMedium;
    public FontBounds WidescreenMenuButtonLarge;
    public FontBounds WidescreenMenuButtonHeading;
    public FontBounds TacticalFont;
    public FontSet(){
    }
}
