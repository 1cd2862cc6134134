/// <summary>
/// The number is the slot in PuzzleParts.PartTable (below 256) and is what saved layouts store.
/// Parts are offered in the palette in this order. Invalid (0) is never a registered part.
/// </summary>
public enum PuzzlePartID
{
    Invalid = 0,
    Straight = 1,
    BendDown = 2,
    BendUp = 3,
    Amplifier = 4,
    FilterHighPass = 5,
    FilterBandPass = 6,
    FilterLowPass = 7,
    ShifterUp = 8,
    ShifterDown = 9,
    TapDown = 10,
    TapUp = 11,
    SplitterDown = 12,
    SplitterUp = 13,
    MixerDown = 14,
    MixerUp = 15,
    Antenna = 16,
    Oscillator = 17,
    Output1 = 18,
    Output2 = 19,
    Output3 = 20,
    Output4 = 21,
    Output5 = 22,
}
