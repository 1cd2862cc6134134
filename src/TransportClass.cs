using System;

/// <summary>
/// Bit flags: a carrier's DefaultTransport lists the classes it takes, a passenger's Transport
/// names its own. Never has a bit that no carrier lists, so such a unit is never loaded.
/// </summary>
[Flags]
public enum TransportClass
{
    Infantry = 1,
    Jeep = 2,
    Never = 4
}
