/// <summary>
/// The bindable mission actions. Passenger hotkeys are consecutive, so adding 1 moves to the next
/// passenger.
/// </summary>
public enum LogicalHotkey
{
    Move = 0,
    Setup = 1,
    Ruler = 2,
    EndTurn = 3,
    Ability1 = 4,
    Ability2 = 5,
    Ability3 = 6,
    Passenger1 = 7,
    Passenger2 = 8,
    Passenger3 = 9,
    Passenger4 = 10,
    Passenger5 = 11,
    Passenger6 = 12
}
