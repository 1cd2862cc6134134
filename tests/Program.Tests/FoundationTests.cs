/*
 * Checks small building blocks: that the seeded Xorshift128Plus generator repeats and stays in
 * range, PriorityQueue ordering, Localization's CSV splitting, and LzwEncoder output decoded by
 * GifLzw.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// Several test classes share GameLogic.Instance and the screen stack, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FoundationTests
{
    [Fact]
    public void Xorshift128PlusRepeatsItsSequenceForASeedAndStaysInRange()
    {
        // Two generators with one seed must agree value for value, and another seed must differ.
        var a = new Xorshift128Plus(12345UL);
        var b = new Xorshift128Plus(12345UL);
        var first = Enumerable.Range(0, 50).Select(_ => a.NextRaw()).ToList();
        Assert.Equal(first, Enumerable.Range(0, 50).Select(_ => b.NextRaw()).ToList());
        Assert.NotEqual(first, Enumerable.Range(0, 50).Select(_ => new Xorshift128Plus(54321UL).NextRaw()).ToList());

        var random = new Xorshift128Plus(7UL);
        for (int i = 0; i < 1000; i++)
        {
            // The upper bound is exclusive: NextInt(3, 9) gives 3 to 8, and NextFloatRange can
            // return -1 but never 1.
            int value = random.NextInt(3, 9);
            Assert.InRange(value, 3, 8);
            float f = random.NextFloatRange(-1f, 1f);
            Assert.True(f >= -1f && f < 1f);
        }
    }

    [Fact]
    public void PriorityQueuePopsLowestPriorityFirstAndKeepsInsertionOrderWithinOne()
    {
        var queue = new PriorityQueue<string>();
        queue.Enqueue(5, "e1");
        queue.Enqueue(1, "a1");
        queue.Enqueue(5, "e2");
        queue.Enqueue(3, "c1");
        var popped = new List<string>();
        while (!queue.IsEmpty())
        {
            popped.Add(queue.Dequeue());
        }
        // e1 and e2 share priority 5 and leave in the order they were added.
        Assert.Equal(new[] { "a1", "c1", "e1", "e2" }, popped);
    }

    [Fact]
    public void CsvLineSplitsOnUnquotedCommasAndReadsDoubledAndEmptyQuotes()
    {
        // The doubled quote becomes one quote, the quoted comma stays in the cell, and the space
        // after the closing quote is dropped.
        Assert.Equal(new[] { "x", "a\"b, c", "y" }, Localization.SplitCsvLine("x,\"a\"\"b, c\" ,y"));
        // An empty quoted cell stays empty, so the loader fills it as it fills a blank one.
        Assert.Equal(new[] { "x", "", "\"" }, Localization.SplitCsvLine("x,\"\",\"\"\"\""));
    }

    [Fact]
    public void LzwEncoderCodesDecodeBackToThePixels()
    {
        // Values stay in 0 to 15 to fit the 4-bit minimum code size.
        byte[] pixels = Enumerable.Range(0, 40 * 30).Select(i => (byte)((i / 7 + i % 5) % 16)).ToArray();
        var stream = new MemoryStream();
        new LzwEncoder(40, 30, pixels, 4).Compress(stream);
        Assert.Equal(pixels, GifLzw.Decode(stream.ToArray()));
    }
}
