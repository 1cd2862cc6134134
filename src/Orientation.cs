public enum Orientation
{
    Horizontal,
    Vertical,
    // The hex R axis runs up at 60 degrees on screen, so an open Vertical axis is the ascending one.
    Ascending = Vertical,
    Both,
}
