/// <summary>
/// Blue and Orange index the two-slot team tables (TeamValues) and are written as bytes and ints
/// in saves and commands. Green is another name for Blue and Red for Orange.
/// </summary>
public enum Team
{
    Blue = 0,
    Orange = 1,
    Green = Blue,
    Red = Orange
}
