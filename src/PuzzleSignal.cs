using System;
using System.Linq;

/// <summary>
/// A wrapper type for the signal sended on each tick.
/// 
/// A signal indicates a state of the puzzle circut on a tick and has one signal value for each
/// band of the rainbow.
/// </summary>
public sealed class PuzzleSignal {
    /// <summary>
    /// The strengh of each of the 9 channels of the signal.
    /// 
    /// Each entry has a meaningful value between 0 and 2.
    /// </summary>
    public int[] Values;

    /// <summary>
    /// Creates a signal where all channels are zero.
    /// </summary>
    public PuzzleSignal() {
        Values = new int[9];
    }

    /// <summary>
    /// Creates a signal with explicit signal channel values.
    /// </summary>
    /// <param name="signals">Signals of the channel in the default order.</param>
    public PuzzleSignal(params int[] signals) {
        // Rejects any length other than nine, so every signal holds exactly three rows of three
        // channels.
        if (signals.Length != 9) {
            throw new GameException("A signal must have 9 values.");
        }
        // The array is stored as given, not copied, so later writes by the caller also change this
        // signal.
        Values = signals;
    }

    /// <summary>
    /// Amplifies each signal in this signal.
    /// </summary>
    public PuzzleSignal DoubleCapped() {
        // Caps at 2 but has no lower bound: 1 becomes 2 and 2 stays 2.
        return new PuzzleSignal() {
            Values = Values.Select(ele => Math.Min(2, ele*2)).ToArray()
        };
    }

    /// <summary>
    /// Filters the signal in a specific way, only keeping one third of the signal.
    /// </summary>
    /// <param name="type">The filter type, describing the one third of the signal that should be kept.</param>
    public PuzzleSignal KeepRow(int type) {
        // Works on a copy so the source signal stays unchanged. A type outside 0 to 2 zeros all
        // channels.
        var a = Values.ToArray();
        for (int i = 0; i < 9; ++i) {
            if ((i / 3) != type)
                a[i] = 0;
        }
        return new PuzzleSignal(a);
    }

    /// <summary>
    /// Shifts the signal either upwards or downwards by one row of three channels, where the
    /// row shifted out is lost and the row shifted in is zero.
    /// </summary>
    /// <param name="up">If set to <c>true</c> shifts the signal upwards, and downwards otherwise.</param>
    public PuzzleSignal ShiftRows(bool up)
    {
        // Up: (a,b,c,d,e,f,g,h,i) becomes (d,e,f,g,h,i,0,0,0). Down gives (0,0,0,a,b,c,d,e,f).
        return new PuzzleSignal(up
            ? Values.Skip(3).Take(6).Concat(Enumerable.Repeat(0, 3)).ToArray()
            : Enumerable.Repeat(0, 3).Concat(Values.Take(6)).ToArray()
        );
    }

    /// <summary>
    /// Halves each channel of the signal.
    /// </summary>
    public PuzzleSignal Halve()
    {
        // Integer division truncates: 1 becomes 0 and 2 becomes 1.
        return new PuzzleSignal(Values.Select(a => a / 2).ToArray());
    }

    /// <summary>
    /// Splits the signal: in each row the middle channel is halved, and either the first
    /// or the last channel is kept while the other one is removed.
    /// </summary>
    /// <param name="firstRow">if set to <c>true</c> keeps the first channel of each row, and the last one otherwise.</param>
    public PuzzleSignal ApplyGate(bool firstRow)
    {
        var a = Values.ToArray();
        for (int i = 0; i < 9; ++i) {
            switch (i % 3) {
                case 0:
                    a[i] = firstRow ? a[i] : 0;
                    break;
                case 1:
                    // The middle channel is halved whichever side is kept, so 1 is lost and 2
                    // becomes 1.
                    a[i] = a[i] / 2;
                    break;
                case 2:
                    a[i] = firstRow ? 0 : a[i];
                    break;
            }
        }
        return new PuzzleSignal(a);
    }

    /// <summary>
    /// Merges two signals together, so that the bands of the signals are added together
    /// (having a maximal signal of two per band).
    /// 
    /// If one of the signals is missing, simply takes the other signal.
    /// </summary>
    /// <param name="first">First signal.</param>
    /// <param name="second">Seconds signal.</param>
    public static PuzzleSignal Combine(Maybe<PuzzleSignal> first, Maybe<PuzzleSignal> second)
    {
        var a = new int[9];
        for (int i = 0; i < 9; ++i) {
            first.IfPresent(f => a[i] += f.Values[i]);
            second.IfPresent(f => a[i] += f.Values[i]);
            // The sum is capped per channel: 1 + 2 gives 2, and 1 + 1 gives 2.
            a[i] = Math.Min(2, a[i]);
        }
        return new PuzzleSignal(a);
    }
}
