/*
 * Gives each distinct uint in a set a bit mask under which the value's masked bits tell it apart
 * from the other values, and times one way of doing so. Partition forwards to PartitionByBit,
 * which, like PartitionRecursive, picks the bit that splits the set most evenly, recurses on both
 * halves and ORs that split bit into every mask below it. BuildUniqueMasks grows a run of low bits
 * per value, while BuildMasks has FindMask add bits greedily, counting with CountMatches.
 * RunBenchmark and PrintPartitions feed random values to Partition and write results through Log,
 * and no state is kept between calls.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

public static class BitMaskAssigner {
    /// <summary>
    /// Entry point used by RunBenchmark and PrintPartitions; it takes the array-based
    /// PartitionByBit rather than PartitionRecursive.
    /// </summary>
    public static Dictionary<uint, uint> Partition(uint[] values) {
        return PartitionByBit(values);
    }

    /// <summary>
    /// Same split as PartitionByBit, but over a lazy sequence: values is enumerated again by Any,
    /// Count, First, each bit count and both Where filters, and the filters nest one level deeper
    /// per recursion. A lone value gets 0 here, and each caller ORs in its split bit on the way
    /// back up. Example {1, 2}: bit 0 already splits them 1 to 1, so 2 lands on the clear side and
    /// 1 on the set side, and both get mask 1.
    /// </summary>
    public static Dictionary<uint, uint> PartitionRecursive(IEnumerable<uint> values) {
        if (!values.Any()) {
            return new Dictionary<uint, uint>();
        }
        if (values.Count() == 1) {
            return new Dictionary<uint, uint> { { values.First(), 0u } };
        }
        int bestBit = 0;
        int bestBalance = 0;
        // Balance is the size of the smaller half; the strict comparison keeps the lowest bit
        // among ties, and if no bit splits the values at all, bestBit stays 0.
        for (int bit = 0; bit < 32; bit++) {
            uint mask = 1u << bit;
            int zeros = 0;
            int ones = 0;
            foreach (uint value in values) {
                if ((value & mask) == 0u) {
                    zeros++;
                } else {
                    ones++;
                }
            }
            int balance = Math.Min(zeros, ones);
            if (balance > bestBalance) {
                bestBit = bit;
                bestBalance = balance;
            }
        }
        uint splitBit = 1u << bestBit;
        Dictionary<uint, uint> clearSide = PartitionRecursive(values.Where(value => (value & splitBit) == 0u));
        Dictionary<uint, uint> setSide = PartitionRecursive(values.Where(value => (value & splitBit) != 0u));
        Dictionary<uint, uint> result = new Dictionary<uint, uint>();
        // The two halves hold different values, so no key is written twice; each recursion level
        // adds its own split bit, so a mask ends up as the OR of every split bit on that value's
        // path.
        foreach (KeyValuePair<uint, uint> pair in clearSide.Concat(setSide)) {
            result[pair.Key] = pair.Value | splitBit;
        }
        return result;
    }

    /// <summary>
    /// The mask given to a value always contains the bit on which it was separated from each other
    /// value, so value &amp; mask differs from other &amp; mask for every other value in the array.
    /// Example {1, 2, 3}: bits 0 and 1 both give balance 1 and bit 0 wins the tie, so 2 gets mask
    /// 1; {1, 3} then splits on bit 1, so 1 and 3 both get 2 | 1 = 3.
    /// </summary>
    public static Dictionary<uint, uint> PartitionByBit(uint[] values) {
        int bestBit = 0;
        int bestBalance = 0;
        // Same balance search as in PartitionRecursive.
        for (int bit = 0; bit < 32; bit++) {
            uint mask = 1u << bit;
            int zeros = 0;
            int ones = 0;
            foreach (uint value in values) {
                if ((value & mask) == 0u) {
                    zeros++;
                } else {
                    ones++;
                }
            }
            int balance = Math.Min(zeros, ones);
            if (balance > bestBalance) {
                bestBit = bit;
                bestBalance = balance;
            }
        }
        Dictionary<uint, uint> result = new Dictionary<uint, uint>();
        uint splitBit = 1u << bestBit;
        // Side 0 holds the values with the split bit clear and side 1 those with it set; an empty
        // side adds nothing, and a single value ends the recursion with just this level's split
        // bit.
        for (int side = 0; side < 2; side++) {
            uint[] subset = side == 0
                ? values.Where(value => (value & splitBit) == 0u).ToArray()
                : values.Where(value => (value & splitBit) != 0u).ToArray();
            if (subset.Length == 1) {
                result.Add(subset[0], splitBit);
            } else if (subset.Length > 1) {
                foreach (KeyValuePair<uint, uint> pair in PartitionByBit(subset)) {
                    result[pair.Key] = pair.Value | splitBit;
                }
            }
        }
        // Checks that each element of the input received an entry; fewer keys than elements raises
        // a GameException with a decoded message.
        if (result.Count != values.Length) {
            throw new GameException(ResourceStrings.DecodeString(604524126));
        }
        return result;
    }

    /// <summary>
    /// Gives each value the shortest run of low bits (0, 1, 3, 7, ...) under which no other value
    /// shares its masked bits; the count includes the value itself, so 1 means it is alone. Example
    /// {4, 6}: masks 0 and 1 both leave two matches, and mask 3 gives 0 against 2, so both values
    /// get 3. If no run of up to 31 low bits isolates a value, the loop ends with all 32 bits set;
    /// a repeated value makes Add throw.
    /// </summary>
    public static Dictionary<uint, uint> BuildUniqueMasks(IEnumerable<uint> values) {
        Dictionary<uint, uint> result = new Dictionary<uint, uint>();
        uint[] valueArray = values.ToArray();
        foreach (uint value in valueArray) {
            uint mask = 0u;
            for (int bit = 0; bit < 32; bit++) {
                int matches = 0;
                uint masked = value & mask;
                foreach (uint other in valueArray) {
                    if ((other & mask) == masked) {
                        matches++;
                    }
                }
                if (matches < 1) {
                    throw new GameException(ResourceStrings.DecodeString(604524100));
                }
                if (matches == 1) {
                    break;
                }
                // Shifts the run left and fills bit 0, so each pass adds one more low bit.
                mask = mask << 1 | 1u;
            }
            result.Add(value, mask);
        }
        return result;
    }

    public static Dictionary<uint, uint> BuildZeroMasks(uint[] values) {
        // Starts each search from an empty mask.
        return BuildMasks(values, 0u);
    }

    public static Dictionary<uint, uint> BuildOneMasks(uint[] values) {
        // Starts each search with the low eight bits already in the mask.
        return BuildMasks(values, 255u);
    }

    /// <summary>
    /// Every mask contains initialMask's bits plus at least one more bit, because FindMask adds a
    /// bit before returning for any value that some bit sets apart. A repeated value makes Add
    /// throw.
    /// </summary>
    public static Dictionary<uint, uint> BuildMasks(uint[] values, uint initialMask) {
        Dictionary<uint, uint> result = new Dictionary<uint, uint>();
        foreach (uint value in values) {
            // FindMask rescans the whole array for every candidate bit, so the work grows with the
            // square of the array length.
            uint mask = FindMask(value, values, initialMask);
            result.Add(value, mask);
        }
        return result;
    }

    /// <summary>
    /// Greedy search: each round adds the one bit that leaves the fewest matching values. It
    /// returns as soon as a single added bit leaves only the value itself, or when no bit narrows
    /// the matches any more, as for a repeated value. Ties keep the lowest bit.
    /// </summary>
    private static uint FindMask(uint value, uint[] values, uint initialMask) {
        uint mask = initialMask;
        while (true) {
            // fewestMatches restarts at the array length each round rather than at the current
            // mask's count, so a round can keep a new bit that leaves the count unchanged; the
            // loop still ends, since once all 32 bits are set, every candidate equals mask.
            // Example: values {4, 6, 7}, value 4, initial 0: bit 0 leaves 4 and 6, bit 1 leaves
            // only 4, so the result is 2.
            int fewestMatches = values.Length;
            uint bestMask = mask;
            for (int bit = 0; bit < 32; bit++) {
                uint candidate = mask | 1u << bit;
                // value & candidate is the pattern that another value must reproduce under
                // candidate to count as a match.
                int matches = CountMatches(candidate, value & candidate, values);
                if (matches < 1) {
                    throw new GameException(ResourceStrings.DecodeString(604524100));
                }
                if (matches == 1) {
                    return candidate;
                }
                if (matches < fewestMatches) {
                    fewestMatches = matches;
                    bestMask = candidate;
                }
            }
            if (bestMask == mask) {
                return mask;
            }
            mask = bestMask;
        }
    }

    /// <summary>
    /// Counts the values whose bits under mask equal masked; when the searched value is in the
    /// array, it always counts itself.
    /// </summary>
    private static int CountMatches(uint mask, uint masked, uint[] values) {
        int count = 0;
        foreach (uint value in values) {
            if ((value & mask) == masked) {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Times Partition over repeated batches of random values and logs every mask and summary
    /// figures; the three flags and the two counts are fixed locals.
    /// </summary>
    public static void RunBenchmark() {
        bool reseed = true;
        bool printMasks = true;
        bool printBinary = true;
        int iterations = 50;
        int valueCount = 500;
        Xorshift128Plus random = new Xorshift128Plus(100ul);
        SampleStatistics timings = new SampleStatistics();
        int maxBits = 0;
        for (int iteration = 0; iteration < iterations; iteration++) {
            // Reseeding with the same seed makes every iteration draw the same values, so the
            // timings measure one input repeatedly.
            if (reseed) {
                random.Seed(100ul);
            }
            List<uint> values = new List<uint>(valueCount);
            // List.Contains is a linear search, so collecting 500 distinct values is quadratic in
            // the count; a value already present is simply drawn again.
            while (values.Count < valueCount) {
                uint value = (uint)random.NextInt(2000000, 200000000);
                if (!values.Contains(value)) {
                    values.Add(value);
                }
            }
            uint[] valueArray = values.ToArray();
            // Only the Partition call falls inside the timed span; building the array and logging
            // do not.
            Time start = Time.Now();
            Dictionary<uint, uint> masks = Partition(valueArray);
            SimTime duration = Time.Now() - start;
            timings.Add(duration);
            if (printMasks) {
                Log(new string('-', 120), new object[0]);
                foreach (KeyValuePair<uint, uint> pair in masks) {
                    uint key = pair.Key;
                    uint mask = pair.Value;
                    uint masked = key & mask;
                    if (printBinary) {
                        Log(ResourceStrings.DecodeString(604524452), new object[] { Convert.ToString(key, 2).PadLeft(32, '0'), Convert.ToString(mask, 2).PadLeft(32, '0'), Convert.ToString(masked, 2).PadLeft(32, '0') });
                    } else {
                        Log(ResourceStrings.DecodeString(604524430), new object[] { key, mask, masked });
                    }
                }
                Log(new string('-', 120), new object[0]);
            }
            // Counts a mask's set bits by shifting it right until it is zero, for example 0b1011
            // gives 3; maxBits keeps the largest count over all iterations.
            foreach (KeyValuePair<uint, uint> pair in masks) {
                int bits = 0;
                for (uint rest = pair.Value; rest > 0u; rest >>= 1) {
                    if ((rest & 1u) > 0u) {
                        bits++;
                    }
                }
                maxBits = Math.Max(maxBits, bits);
            }
        }
        Log(ResourceStrings.DecodeString(604524523), new object[0]);
        Log(ResourceStrings.DecodeString(604524351), new object[] { iterations });
        Log(ResourceStrings.DecodeString(604524320), new object[] { valueCount });
        Log(ResourceStrings.DecodeString(604524296), new object[] { timings.FormatDetails() });
        Log(ResourceStrings.DecodeString(604524390) + maxBits, new object[0]);
        Log(ResourceStrings.DecodeString(604524523), new object[0]);
    }

    /// <summary>
    /// Draws 30 values into a HashSet, so a repeated draw is dropped and fewer than 30 values may
    /// be partitioned.
    /// </summary>
    public static void PrintPartitions() {
        Xorshift128Plus random = new Xorshift128Plus(100ul);
        HashSet<uint> values = new HashSet<uint>();
        for (int i = 0; i < 30; i++) {
            values.Add((uint)random.NextInt(2000000, 200000000));
        }
        foreach (KeyValuePair<uint, uint> pair in Partition(values.ToArray())) {
            Log(Convert.ToString(pair.Key, 2).PadLeft(32, '0') + ResourceStrings.DecodeString(604524357) + Convert.ToString(pair.Value, 2).PadLeft(32, '0'), new object[0]);
        }
    }

    /// <summary>
    /// Trace.WriteLine is conditional on the TRACE symbol, which the #define at the top of this
    /// file sets, so these calls stay in the build.
    /// </summary>
    private static void Log(string format, object[] args) {
        Trace.WriteLine(string.Format(format, args));
    }
}
