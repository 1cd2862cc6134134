using System;

internal static partial class ResourceStrings
{
    /// <summary>
    /// Who triggered the static constructor. DecodeString tests bit 16, so OwnAssembly keeps that
    /// value.
    /// </summary>
    [Flags]
    internal enum CallerFlags
    {
        RuntimeHandle = 2,
        NoCaller = 4,
        ForeignAssembly = 8,
        OwnAssembly = 16
    }
}
