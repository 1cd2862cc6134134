/*
 * Plain mutable holder of three native pointers, an active flag, a width and height in cells, and
 * an X/Y offset.
 */
using System;

public sealed class ScreenLayoutData {
    public IntPtr FirstPointer;
    public IntPtr SecondPointer;
    public IntPtr ThirdPointer;
    public bool IsActive;
    public int WidthCells;
    public int HeightCells;
    public int OffsetX;
    public int OffsetY;
}
