/// <summary>
/// A lobby member's state change, cast from Steam's chat member state flags.
/// </summary>
public enum ChatMemberState
{
    Entered = 1
}
