/*
 * Hands out slot indices per team from a shuffled pool and refills the pool only when it is empty,
 * so each pooled entry is used once before any refill. With doubleInner, every index except the
 * first and last enters the pool twice, and the shuffle is retried until no equal values sit side
 * by side. Clone copies the pools, and WriteTo and ReadFrom handle them in GameConstants.Teams
 * order, so writer and reader must agree on that order.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class TeamRotation : Cloneable<TeamRotation>
{
    private int slotCount;
    private bool doubleInner;
    private Dictionary<Team, List<int>> pending = new Dictionary<Team, List<int>>
    {
        { Team.Blue, new List<int>() },
        { Team.Orange, new List<int>() }
    };

    public TeamRotation(int slotCount, bool doubleInner)
    {
        this.slotCount = slotCount;
        this.doubleInner = doubleInner;
    }

    public int NextIndex(Xorshift128Plus random, Team team)
    {
        List<int> list = this.pending[team];
        if (list.Count == 0)
        {
            for (int i = 0; i < this.slotCount; i++)
            {
                list.Add(i);
                // Example: slotCount 4 with doubleInner gives the pool 0, 1, 1, 2, 2, 3.
                if (this.doubleInner && i > 0 && i < this.slotCount - 1)
                {
                    list.Add(i);
                }
            }
            bool hasAdjacentRepeat;
            do
            {
                Utility.Shuffle<int>(random, list);
                hasAdjacentRepeat = false;
                if (this.doubleInner)
                {
                    for (int j = 0; j < list.Count - 1; j++)
                    {
                        if (list[j] == list[j + 1])
                        {
                            hasAdjacentRepeat = true;
                            break;
                        }
                    }
                }
            } while (hasAdjacentRepeat);
        }
        // Takes from the end of the list, so the shuffled order is used back to front.
        int result = list.Last<int>();
        list.RemoveAt(list.Count - 1);
        return result;
    }

    public TeamRotation Clone()
    {
        TeamRotation copy = new TeamRotation(this.slotCount, this.doubleInner);
        foreach (Team key in GameConstants.Teams)
        {
            copy.pending[key] = new List<int>(this.pending[key]);
        }
        return copy;
    }

    public void WriteTo(ByteWriter writer)
    {
        foreach (Team key in GameConstants.Teams)
        {
            writer.WriteInt(this.pending[key].Count);
            foreach (int index in this.pending[key])
            {
                writer.WriteInt(index);
            }
        }
    }

    /// <summary>
    /// slotCount and doubleInner are not in the stream, so they must match the writer's for later
    /// refills to be the same.
    /// </summary>
    public static TeamRotation ReadFrom(ByteReader reader, int slotCount, bool doubleInner)
    {
        TeamRotation rotation = new TeamRotation(slotCount, doubleInner);
        foreach (Team key in GameConstants.Teams)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                rotation.pending[key].Add(reader.ReadInt32());
            }
        }
        return rotation;
    }
}
