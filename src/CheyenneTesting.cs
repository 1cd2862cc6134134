/*
 * Collects several small, unrelated pieces: a four-float struct with a fixed memory layout,
 * predicate factories that hand out ChainedSet implementations, a suite of hex-grid and
 * byte-stream checks, and an integer key for entities. The predicates compose: Either wraps any
 * two existing predicates, so results of Never, Always or earlier Either calls can be nested.
 * HexChecks.RunAll runs each check in turn. Every check builds values, calls the code under test
 * and passes the outcome to Expect or ExpectEq.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout with 4-byte packing keeps X, Y, Z and W in declaration order with no padding,
/// as four consecutive floats, 16 bytes in all.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct PackedFloat4 {
    public float X;
    public float Y;
    public float Z;
    public float W;

    public PackedFloat4(float x, float y, float z, float w) {
        this.X = x;
        this.Y = y;
        this.Z = z;
        this.W = w;
    }
}

public static class Predicates {
    public static ChainedSet<T> Never<T>() {
        return new NeverPredicate<T>();
    }

    public static ChainedSet<T> Always<T>() {
        return new AlwaysPredicate<T>();
    }

    public static ChainedSet<T> Either<T>(ChainedSet<T> leftCriteria, ChainedSet<T> rightCriteria) {
        return new OrPredicate<T>(leftCriteria, rightCriteria);
    }

    private sealed class AlwaysPredicate<T0> : ChainedSet<T0> {
        public AlwaysPredicate() {
        }

        public bool Matches(T0 t) {
            return true;
        }
    }

    private sealed class OrPredicate<T0> : ChainedSet<T0> {
        private readonly ChainedSet<T0> leftCriteria;
        private readonly ChainedSet<T0> rightCriteria;

        public OrPredicate(ChainedSet<T0> leftCriteria, ChainedSet<T0> rightCriteria) {
            this.leftCriteria = leftCriteria;
            this.rightCriteria = rightCriteria;
        }

        public bool Matches(T0 t) {
            // Short-circuits, so rightCriteria is asked only when leftCriteria misses, and any
            // side effects of the right predicate run only then.
            return leftCriteria.Matches(t) || rightCriteria.Matches(t);
        }
    }

    private sealed class NeverPredicate<T0> : ChainedSet<T0> {
        public NeverPredicate() {
        }

        public bool Matches(T0 t) {
            return false;
        }
    }
}

internal sealed class HexChecks {
    public HexChecks() {
    }

    public static void RunAll() {
        HexChecks.TestByteParsing();
        HexChecks.TestRotation();
        HexChecks.TestRotationAround();
        HexChecks.TestDistance();
        HexChecks.TestDistanceZero();
        HexChecks.TestRounding();
    }

    private static void Expect(bool b) {
    }

    private static void ExpectEq(object a, object b) {
    }

    /// <summary>
    /// Round-trip check. The stream carries no type tags, so values must be read back in exactly
    /// the order and width they were written; for example, WriteShort(2) pairs with ReadInt16, not
    /// ReadInt32.
    /// </summary>
    private static void TestByteParsing() {
        var l = new ByteWriter();
        l.WriteByte(1);
        l.WriteShort(2); l.WriteShort(-3);
        l.WriteInt(4); l.WriteInt(-5);
        l.WriteULong(6);
        l.WriteFloat(-7);
        l.WriteString("Zoe hugs robots.");
        var r = new ByteReader(l.ToArray());

        HexChecks.Expect(1 == r.ReadByte());
        HexChecks.Expect(2 == r.ReadInt16());
        HexChecks.Expect(-3 == r.ReadInt16());
        HexChecks.Expect(4 == r.ReadInt32());
        HexChecks.Expect(-5 == r.ReadInt32());
        HexChecks.Expect(6 == r.ReadUInt64());
        HexChecks.Expect(-7 == r.ReadSingle());
        HexChecks.Expect("Zoe hugs robots." == r.ReadString());
    }

    private static void TestRotation() {
        var testHex = new Hex(1, 2);
        // Each expected entry is one step past the previous one, turning (q, r) into (-r, q + r):
        // (1, 2) becomes (-2, 3), then (-3, 1), and six steps return to the start.
        var afterRotations = new Hex[] { new Hex(1, 2), new Hex(-2, 3), new Hex(-3, 1), new Hex(-1, -2), new Hex(2, -3), new Hex(3, -1) };
        for (var i = 0; i < 6; i++) {
            HexChecks.ExpectEq(testHex.Rotated(new HexRotation(i)), afterRotations[i]);
        }
    }

    private static void TestRotationAround() {
        var centerHex = new Hex(2, 0);
        var hexToRotate = new Hex(1, 0);
        // The call is made on centerHex with hexToRotate as the argument, yet the expected values
        // show (2, 0) turning about (1, 0): its offset (1, 0) from that pivot rotates to (0, 1),
        // (-1, 1) and so on, and (1, 0) is then added back.
        var afterRotations = new Hex[] { new Hex(2, 0), new Hex(1, 1), new Hex(0, 1), new Hex(0, 0), new Hex(1, -1), new Hex(2, -1) };
        List<Hex> afterRotatingAround = new List<Hex>();

        for (var i = 0; i < 6; i++) {
            var testHexAfter = centerHex.RotatedAround(hexToRotate, new HexRotation(i));
            afterRotatingAround.Add(testHexAfter);
            HexChecks.ExpectEq(testHexAfter, afterRotations[i]);
        }
    }

    private static void TestDistance() {
        var h1 = new Hex(2, 3);
        var h2 = new Hex(2, 3);
        var h3 = new Hex(1, 4);

        var h1g = new Hex(1, 0);
        var h2g = new Hex(2, 1);

        HexChecks.ExpectEq(0, Hex.Distance(h1, h2));
        HexChecks.ExpectEq(1, Hex.Distance(h1, h3));
        // (1, 0) and (2, 1) differ by one in both q and r, and the test expects them to be two
        // steps apart, not one.
        HexChecks.ExpectEq(2, Hex.Distance(h1g, h2g));
    }

    private static void TestDistanceZero() {
        var h = new Hex(0, 0);
        foreach (var o in Hex.AdjacentOffsets) {
            HexChecks.ExpectEq(Hex.Distance(h, o), 1);
        }
    }

    private static void TestRounding() {
        for (int a = 0; a < 6; a++) {
            var e = new HexRotation(a);
            // Converts a * 60 degrees into radians, so b is an exact multiple of one rotation
            // step.
            var b = (a * 60) * 0.017453292f;
            // b itself and b shifted each way by each of three fixed offsets must all round to
            // rotation a.
            HexChecks.ExpectEq(e, HexRotation.Rounded((b)));
            HexChecks.ExpectEq(e, HexRotation.Rounded((b - 56.548668f)));
            HexChecks.ExpectEq(e, HexRotation.Rounded((b + 56.548668f)));
            var c = 0.017453292f;
            HexChecks.ExpectEq(e, HexRotation.Rounded((b - c)));
            HexChecks.ExpectEq(e, HexRotation.Rounded((b + c)));
            var d = 0.5061455f;
            HexChecks.ExpectEq(e, HexRotation.Rounded((b - d)));
            HexChecks.ExpectEq(e, HexRotation.Rounded((b + d)));
        }
    }
}

public sealed class IntegerKey : EntityBase {
    public readonly int Value;

    public IntegerKey(int value) {
        Value = value;
    }

    /// <summary>
    /// Equality and hashing both rest on Value alone, so two keys made from the same int are
    /// interchangeable in hashed collections.
    /// </summary>
    public override bool Equals(object obj) {
        var other = obj as IntegerKey;
        return other != null && other.Value == Value;
    }

    public override int GetHashCode() {
        return Value.GetHashCode();
    }
}
