using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the scores of every board (a radio puzzle, or the solitaire deal of a day) and hands out
/// their distribution for the history charts. Scores are kept in memory for the running game only.
/// </summary>
public sealed class ScoreManager
{
    /// <summary>
    /// A board's name and how its scores are bucketed: scores 1 to MaxScore fall into Buckets
    /// equal ranges, and anything outside is clamped into the first or last.
    /// </summary>
    public sealed class Board
    {
        public readonly string Name;
        public readonly int Buckets;
        public readonly int MaxScore;

        public Board(string name, int buckets, int maxScore)
        {
            Name = name;
            Buckets = buckets;
            MaxScore = maxScore;
        }
    }

    private readonly Dictionary<string, List<int>> scores = new Dictionary<string, List<int>>();

    /// <summary>
    /// A radio puzzle's board: one bucket per part count from 1 to 20.
    /// </summary>
    public static Board GeneratorPuzzleKey(PuzzleID puzzle)
    {
        return new Board("puzzle_" + (int)puzzle, 20, 20);
    }

    /// <summary>
    /// The solitaire board of the day with this seed: scores 1 to 100 in 28 buckets.
    /// </summary>
    public static Board GeneratorPuzzleKey(int daySeed)
    {
        return new Board("solitaire_" + daySeed, 28, 100);
    }

    /// <summary>
    /// Makes sure the board of the day with this seed exists, so its (possibly empty) history can
    /// be shown.
    /// </summary>
    public void EnsureDailyBoard(int daySeed)
    {
        GetScores(GeneratorPuzzleKey(daySeed));
    }

    public void Add(Board board, int score)
    {
        GetScores(board).Add(score);
    }

    /// <summary>
    /// None for a board nobody has scored or opened. Otherwise Capacity is the number of scores and
    /// Samples[i] the share of scores in bucket i or below, from 0 to 1.
    /// </summary>
    public Maybe<SampleBuffer> GetLeaderboardEntry(Board board)
    {
        List<int> list;
        if (!scores.TryGetValue(board.Name, out list))
        {
            return MaybeHelper.None;
        }
        var samples = new float[board.Buckets];
        if (list.Count > 0)
        {
            var counts = new int[board.Buckets];
            foreach (int score in list)
            {
                int bucket = (score - 1) * board.Buckets / board.MaxScore;
                counts[Math.Max(0, Math.Min(board.Buckets - 1, bucket))]++;
            }
            int total = 0;
            for (int i = 0; i < board.Buckets; i++)
            {
                total += counts[i];
                samples[i] = (float)total / list.Count;
            }
        }
        return new SampleBuffer { Capacity = list.Count, Samples = samples };
    }

    private List<int> GetScores(Board board)
    {
        List<int> list;
        if (!scores.TryGetValue(board.Name, out list))
        {
            list = new List<int>();
            scores[board.Name] = list;
        }
        return list;
    }
}
