/// <summary>
/// The text role StyleFactory.DrawText picks a font and spacing for. Callers name the roles in
/// several ways; each other name shares the value of the role it stands for.
/// </summary>
public enum TextAlign
{
    Body = 0,
    Small = 1,
    Title = 2,
    Label = 3,
    Counter = 4,
    Regular = Body,
    Middle = Body,
    Center = Body,
    Bold = Title,
    Ascender = Small,
    Top = Small,
    Left = Small,
    Right = Label,
    Baseline = Counter
}
