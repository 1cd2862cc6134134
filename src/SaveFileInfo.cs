/*
 * A plain data record for one save file, with its fields set directly.
 */
using System;

public sealed class SaveFileInfo
{
    public IntPtr Handle;
    public string Name;
    public DateTime Timestamp;
    public string Path;
    public string Version;

    public SaveFileInfo()
    {
    }
}
