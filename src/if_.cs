using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;

/// <summary>
/// Progress runs from the last Start or Restart. A stopped timer reports 0.
/// </summary>
public sealed class CountdownTimer
{
    public float Duration;
    private bool running;
    private Time startTime;

    public CountdownTimer(float duration)
    {
        Duration = duration;
    }

    public bool IsRunning()
    {
        return running;
    }

    private void SetRunning(bool value)
    {
        running = value;
    }

    /// <summary>
    /// Throws if already running. Restart is the path that restarts without that check.
    /// </summary>
    public void Start() //Start
    {
        if (IsRunning()) throw new GameException(ResourceStrings.DecodeString(605415103));
        Restart();
    }

    public void Restart() //Force start
    {
        startTime = Time.Now();
        SetRunning(true);
    }

    public float GetProgress() //GetProgress
    {
        // Elapsed time since startTime, divided by Duration, and then passed through
        // Utility.Clamp01.
        if (IsRunning()) return Utility.Clamp01((Time.Now() - startTime).ToSeconds() / Duration);
        return 0f;
    }

    /// <summary>
    /// Exact float equality: this is true only when GetProgress yields exactly 1f, and always false
    /// while stopped.
    /// </summary>
    public bool IsFinished()
    {
        return GetProgress() == 1f;
    }

    /// <summary>
    /// Leaves startTime as it is. Running again needs Start or Restart, which both take a new start
    /// time.
    /// </summary>
    public void Stop() //Stop
    {
        SetRunning(false);
    }

    public void StopIfFinished()
    {
        if (IsFinished()) Stop();
    }
}

/// <summary>
/// Both handles are only set while DebugFlags.gsj is on; otherwise they stay IntPtr.Zero. The
/// release methods check the same flag, so it should read the same at construction and at release.
/// </summary>
public sealed class TrackedHandles
{
    public readonly string Label;
    public readonly IntPtr FirstHandle;
    public readonly IntPtr SecondHandle;
    public readonly SampleStatistics Buffer = new SampleStatistics();

    public TrackedHandles(string label)
    {
        Label = label;
        if (DebugFlags.gsj)
        {
            FirstHandle = UnmanagedSlots.Allocate();
            SecondHandle = UnmanagedSlots.Allocate();
        }
    }

    public void ReleaseFirst()
    {
        if (DebugFlags.gsj)
        {
            UnmanagedSlots.Free(FirstHandle);
        }
    }

    public void ReleaseSecond()
    {
        if (DebugFlags.gsj)
        {
            UnmanagedSlots.Free(SecondHandle);
        }
    }
}

/// <summary>
/// ScaleX and ScaleY start at 1, while Alpha starts at 0. Each instance creates its own Renderer.
/// </summary>
public sealed class SpriteInstance
{
    public uint Id;

    public SoundOptions Category;

    public Renderer Source = AudioEngine.SilentSource.Create();
    public float Volume = 1f;
    public bool IsLooping;
    public float FadeGain = 1f;
    public float FadeRate;
    public float Delay;
    public bool SwapsChannels;

    public SpriteInstance()
    {
    }
}

public sealed class SpriteAnimation
{
    public string Name;
    public TextureFrameSource[] Frames;

    public SpriteAnimation()
    {
    }
}

/// <summary>
/// Sequential layout with 4-byte packing keeps X then Y as two adjacent ints.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public struct GridPoint
{
    public int X;
    public int Y;

    public static GridPoint Zero = new GridPoint(0, 0);

    public GridPoint(int x, int y)
    {
        X = x;
        Y = y;
    }

    public override string ToString()
    {
        return string.Format(ResourceStrings.DecodeString(604507193), X, Y);
    }

    /// <summary>
    /// Converts an Index2 and scales both axes. For example, (2, 3) with factor 4 gives (8, 12).
    /// </summary>
    public static GridPoint Scaled(Index2 index, int factor)
    {
        return factor * new GridPoint(index.X, index.Y);
    }

    public static GridPoint operator -(GridPoint point)
    {
        return new GridPoint(-point.X, -point.Y);
    }

    /// <summary>
    /// Plain int arithmetic: in the default unchecked context, overflow wraps instead of throwing.
    /// </summary>
    public static GridPoint operator +(GridPoint left, GridPoint right)
    {
        return new GridPoint(left.X + right.X, left.Y + right.Y);
    }

    public static GridPoint operator -(GridPoint left, GridPoint right)
    {
        return new GridPoint(left.X - right.X, left.Y - right.Y);
    }

    public static GridPoint operator *(int factor, GridPoint point) //Multiply
    {
        return new GridPoint(factor * point.X, factor * point.Y);
    }

    public static GridPoint operator *(GridPoint point, int factor) //Multiply
    {
        return new GridPoint(factor * point.X, factor * point.Y);
    }

    /// <summary>
    /// Integer division truncates toward zero, so (-3, 5) / 2 gives (-1, 2). A divisor of 0 throws
    /// DivideByZeroException.
    /// </summary>
    public static GridPoint operator /(GridPoint point, int divisor) //Divide
    {
        return new GridPoint(point.X / divisor, point.Y / divisor);
    }
}

internal static class PayloadCipher
{
    /// <summary>
    /// Transforms data in place and returns the same array. header needs at least three bytes, and
    /// an empty data array comes back unchanged. Each output byte depends on the byte before it as
    /// it was before the transform, so the bytes must be processed in order from the start.
    /// </summary>
    public static byte[] Transform(byte[] header, byte[] data)
    {
        byte seed = (header[1]);
        int length = data.Length;
        // Seeds the chaining byte from the length, keeping only the low 8 bits. For example,
        // length 5 with seed 2 gives (16 ^ 9) = 25.
        byte previous = (byte)((length + 11) ^ (seed + 7));
        // header[0] and header[2] form a 16-bit start value, and the seeded byte times 8 is added
        // to it. With header[0] = 1, header[2] = 0 and the 25 above, the start is 1 + 200 = 201.
        uint state = ((uint)header[0] | ((uint)header[2] << 8)) + ((uint)previous << 3);
        ushort bits = 0;

        for (int i = 0; i < length; i++)
        {
            // One generator step supplies 16 bits, which serve two bytes: even indexes use the low
            // byte and odd indexes the high byte.
            if ((i & 1) == 0)
            {
                // Linear congruential step in uint arithmetic. Overflow wraps modulo 2^32, which
                // the sequence depends on.
                state = state * 214013u + 2531011u;
                bits = (ushort)(state >> 16);
            }
            byte keyByte = (byte)bits;
            bits >>= 8;
            byte current = (data[i]);
            // The cast back to byte drops the carry from previous + 3, so only its low 8 bits take
            // part.
            data[i] = (byte)(current ^ seed ^ (previous + 3) ^ keyByte);
            // previous keeps the input byte rather than the result. Changing this changes every
            // later byte.
            previous = current;
        }
        return data;
    }
}

public sealed class Campaign
{
    public List<Chapter> Chapters = new List<Chapter>();

    public Campaign()
    {
    }

    public MapEntry GetEntry(MissionID mission) => FindMission(mission);

    /// <summary>
    /// Searches chapter by chapter in list order, and the first match wins if a mission appears
    /// twice.
    /// </summary>
    public MapEntry FindMission(MissionID mission)
    {
        for (int chapter = 0; chapter < Chapters.Count; chapter++)
        {
            for (int index = 0; index < Chapters[chapter].Missions.Count; index++)
            {
                if (mission == CampaignData.Campaign.Chapters[chapter].Missions[index])
                {
                    // Stored one-based: the third mission of the first chapter gives ChapterNumber
                    // = 1, MissionNumber = 3.
                    return new MapEntry{ChapterNumber = chapter + 1, MissionNumber = index + 1};
                }
            }
        }

        // When no chapter lists the mission, a default-constructed MapEntry comes back, not null.
        return new MapEntry(); //default
    }
}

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

public sealed class SlotAssignment
{
    public ProductionKey Target;
    public int Group;
    public int Slot;

    public SlotAssignment()
    {
    }

    public SlotAssignment(ProductionKey target, int group, int slot)
    {
        Target = target;
        Group = group;
        Slot = slot;
    }

    private string Describe()
    {
        // Target, Group and Slot fill format positions 0, 1 and 2 in that order.
        return string.Format(ResourceStrings.DecodeString(604523881), Target, Group, Slot);
    }

    public override string ToString()
    {
        return Describe();
    }
}

[DefaultMember("Item")]
public sealed class TeamValues<T0> : IEnumerable<KeyValuePair<Team, T0>> where T0: new()
{
    /// <summary>
    /// With the parameterless constructor, each team gets its own new T0 rather than a shared one.
    /// </summary>
    public TeamValues() : this(new T0(), new T0())
    {
    }

    private T0[] values = new T0[2];

    public TeamValues(T0 blue, T0 orange)
    {
        values[0] = blue;
        values[1] = orange;
    }

    public T0 Get(Team team)
    {
        return values[(int)team];
    }

    public T0 GetForTeam(Team team) => Get(team);
    public T0 ForTeam(Team team) => Get(team);
    public T0 For(Team team) => Get(team);
    public T0 GetValue(Team team) => Get(team);

    public void Set(Team team, T0 value)
    {
        values[(int)team] = value;
    }

    /// <summary>
    /// Hands out the backing array itself, not a copy.
    /// </summary>
    public IReadOnlyList<T0> AsReadOnlyList()
    {
        return values;
    }

    /// <summary>
    /// Always yields exactly two pairs, Blue first.
    /// </summary>
    public IEnumerator<KeyValuePair<Team, T0>> GetEnumerator()
    {
        yield return new KeyValuePair<Team, T0>(Team.Blue, values[0]);
        yield return new KeyValuePair<Team, T0>(Team.Orange, values[1]);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

public struct RgbaColor
{
    public float Red;
    public float Green;
    public float Blue;
    public float Alpha;

    public RgbaColor(float red, float green, float blue, float alpha)
    {
        Red = red;
        Green = green;
        Blue = blue;
        Alpha = alpha;
    }

    /// <summary>
    /// Maps 0..255 onto 0..1. 255 gives 1.0, and 128 gives about 0.502.
    /// </summary>
    public static RgbaColor FromBytes(byte red, byte green, byte blue, byte alpha) //FromBytes
    {
        RgbaColor color;
        color.Red = (float)red / 255f;
        color.Green = (float)green / 255f;
        color.Blue = (float)blue / 255f;
        color.Alpha = (float)alpha / 255f;
        return color;
    }

    /// <summary>
    /// amount is not clamped: 0 gives from, 1 gives to, and values outside 0..1 extrapolate.
    /// </summary>
    public static RgbaColor Lerp(RgbaColor from, RgbaColor to, float amount)
    {
        return new RgbaColor(InterpolateComponent(from.Red, to.Red, amount), InterpolateComponent(from.Green, to.Green, amount), InterpolateComponent(from.Blue, to.Blue, amount), InterpolateComponent(from.Alpha, to.Alpha, amount));
    }

    public static float InterpolateComponent(float from, float to, float amount)
    {
        // The (1 - a) * from + a * to form returns exactly to at a = 1. For example, from 0.2, to
        // 0.6 and a = 0.5 give 0.4.
        return (1f - amount) * from + amount * to;
    }
}

/// <summary>
/// The top of the stack is the end of the list, so Push and Pop work at the end without shifting
/// other items.
/// </summary>
public sealed class SimpleStack<T0>
{
    /// <summary>
    /// Only the reference is readonly; code outside can still change the list.
    /// </summary>
    public readonly List<T0> items = new List<T0>();

    public SimpleStack()
    {
    }

    public int GetCount()
    {
        return items.Count;
    }

    public void Push(T0 item)
    {
        items.Add(item);
    }

    public T0 Pop() //Pop
    {
        if (items.Count == 0) throw new InvalidOperationException(ResourceStrings.DecodeString(604507554));

        int last = items.Count - 1;
        T0 item = items[last];
        items.RemoveAt(last);
        return item;
    }

    public T0 Peek() //Peek
    {
        if (items.Count == 0) throw new InvalidOperationException(ResourceStrings.DecodeString(604507554));

        return items[items.Count - 1];
    }
}

/// <summary>
/// Integer reads are little-endian, built from explicit shifts, except where a method says
/// otherwise. All reads advance position past the bytes consumed.
/// </summary>
public sealed class ByteReader
{
    private byte[] buffer;
    private int position;
    public Encoding TextEncoding = Encoding.UTF8;

    public ByteReader(byte[] bytes)
    {
        buffer = bytes;
    }

    public int GetPosition() //GetPosition
    {
        return position;
    }

    public void SetPosition(int value) //SetPosition
    {
        // Position may equal Length, which marks the end; only values past it are rejected.
        if ((value < 0) || (value > buffer.Length)) throw new GameException(ResourceStrings.DecodeString(604558346));

        position = value;
    }

    public int GetLength() //Size
    {
        return buffer.Length;
    }

    public byte ReadByte() //ReadByte
    {
        // position++ runs before the index is checked, so a read past the end throws
        // IndexOutOfRangeException with position already moved.
        return buffer[position++];
    }

    /// <summary>
    /// A negative count throws before anything is copied. Too few remaining bytes makes Array.Copy
    /// throw, and position does not move.
    /// </summary>
    public byte[] ReadBytes(int count) //ReadBytes
    {
        byte[] result = new byte[count];
        Array.Copy(buffer, position, result, 0, count);
        position += count;
        return result;
    }

    public short ReadInt16() //ReadInt16
    {
        // Low byte first: bytes 0x34 0x12 give 0x1234. Values from 0x8000 up come out negative.
        int b0 = buffer[position++];
        return (short)((buffer[position++] << 8) | b0);
    }

    public ushort ReadUInt16() //ReadUInt16
    {
        int b0 = buffer[position++];
        return (ushort)((buffer[position++] << 8) | b0);
    }

    public int ReadInt32() //ReadInt32
    {
        int b0 = buffer[position++];
        int b1 = buffer[position++];
        int b2 = buffer[position++];
        return (buffer[position++] << 24) | (b2 << 16) | (b1 << 8) | b0;
    }

    /// <summary>
    /// High byte first: bytes 0x01 0x02 0x03 0x04 give 0x01020304. A first byte of 0x80 or more
    /// gives a negative result.
    /// </summary>
    public int ReadInt32BigEndian() //ReadInt32BigEndian
    {
        byte b0 = buffer[position++];
        int b1 = buffer[position++];
        int b2 = buffer[position++];
        int b3 = buffer[position++];
        return (b0 << 24) | (b1 << 16) | (b2 << 8) | b3;
    }

    public uint ReadUInt32() //ReadUInt32
    {
        uint b0 = buffer[position++];
        uint b1 = buffer[position++];
        uint b2 = buffer[position++];
        // The uint cast keeps the top byte from going through signed int.
        return ((uint)buffer[position++] << 24) | (b2 << 16) | (b1 << 8) | b0;
    }

    public long ReadInt64() //ReadInt64
    {
        // BitConverter follows the machine's byte order, unlike the shift-based reads. If fewer
        // than eight bytes remain, it throws and position does not move.
        long value = BitConverter.ToInt64(buffer, position);
        position += 8;
        return value;
    }

    public ulong ReadUInt64() //ReadUInt64
    {
        ulong value = BitConverter.ToUInt64(buffer, position);
        position += 8;
        return value;
    }

    public bool ReadBool() //ReadBoolean
    {
        return this.ReadByte() != 0;
    }

    /// <summary>
    /// The byte order comes from BitConverter, as in ReadInt64.
    /// </summary>
    public float ReadSingle() //ReadSingle
    {
        float value = BitConverter.ToSingle(buffer, position);
        position += 4;
        return value;
    }

    /// <summary>
    /// The format is an Int32 little-endian byte count, then that many bytes in TextEncoding. A
    /// count of 0 gives an empty string. If GetString throws, position is already past the prefix.
    /// </summary>
    public string ReadString() //ReadString
    {
        int length = ReadInt32();
        string text = TextEncoding.GetString(buffer, position, length);
        position += length;
        return text;
    }

    /// <summary>
    /// Reads two 32-bit values; the first read becomes the first Hex argument.
    /// </summary>
    public Hex ReadHex() //ReadHex
    {
        int first = ReadInt32();
        int second = ReadInt32();
        return new Hex(first, second);
    }

    /// <summary>
    /// The 16-bit form of ReadHex: each half is sign-extended to int, so 0xFFFF becomes -1.
    /// </summary>
    public Hex ReadShortHex()
    {
        short first = ReadInt16();
        int second = ReadInt16();
        return new Hex(first, second);
    }
}

public abstract class BaseFactory
{
    /// <summary>
    /// The initializer runs before the constructor body, and the only constructor always overwrites
    /// it, null included.
    /// </summary>
    public readonly string Label = ResourceStrings.DecodeString(604557969);

    public BaseFactory(string label)
    {
        Label = label;
    }

    public abstract Renderer Create();
}

public sealed class SpriteAtlasLayout
{
    public SpriteFrame LowRoads;
    public SpriteFrame LowHardRoads;
    public SpriteFrame LowRoadShadows;
    public SpriteFrame HighRoads;
    public SpriteFrame HighHardRoads;
    public SpriteFrame HighRoadShadows;
    public TileSet AlternateTrees = new TileSet();
    public PortraitSet LowForests = new PortraitSet();
    public ItemSet Trees = new ItemSet();
    public CursorSet HighForests = new CursorSet();

    public SpriteAtlasLayout()
    {
    }

    /// <summary>
    /// Reads textures from GameAccessors.GetSpriteSheets() each time it is called. Each call
    /// replaces every region array.
    /// </summary>
    public void BuildRegions()
    {
        // All six sheets share the same trailing arguments 174, 196, 0, 0, 4, 4.
        LowRoads = new SpriteFrame(GameAccessors.GetSpriteSheets().Terrain.dfy, 174, 196, 0, 0, 4, 4);
        LowHardRoads = new SpriteFrame(GameAccessors.GetSpriteSheets().Terrain.dgf.dgv, 174, 196, 0, 0, 4, 4);
        LowRoadShadows = new SpriteFrame(GameAccessors.GetSpriteSheets().Terrain.dfz, 174, 196, 0, 0, 4, 4);
        HighRoads = new SpriteFrame(GameAccessors.GetSpriteSheets().TerrainArt.dku, 174, 196, 0, 0, 4, 4);
        HighHardRoads = new SpriteFrame(GameAccessors.GetSpriteSheets().TerrainArt.dlg.dlk, 174, 196, 0, 0, 4, 4);
        HighRoadShadows = new SpriteFrame(GameAccessors.GetSpriteSheets().TerrainArt.dkv, 174, 196, 0, 0, 4, 4);
        // Regions sit in a single row at y = 4, each starting a few pixels past the previous right
        // edge. For example, 4 + 74 ends at 78, and the next starts at 84.
        AlternateTrees.Primary = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(4f, 4f), new Vector2(74f, 74f), new Vector2(470f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(84f, 4f), new Vector2(90f, 106f), new Vector2(470f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(180f, 4f), new Vector2(88f, 92f), new Vector2(462f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(272f, 4f), new Vector2(80f, 84f), new Vector2(472f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(356f, 4f), new Vector2(84f, 94f), new Vector2(466f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(444f, 4f), new Vector2(62f, 74f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(512f, 4f), new Vector2(68f, 74f), new Vector2(480f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(584f, 4f), new Vector2(76f, 78f), new Vector2(472f, 492f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(664f, 4f), new Vector2(92f, 82f), new Vector2(462f, 501f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(760f, 4f), new Vector2(84f, 78f), new Vector2(468f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(848f, 4f), new Vector2(82f, 90f), new Vector2(470f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(936f, 4f), new Vector2(94f, 100f), new Vector2(468f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1036f, 4f), new Vector2(66f, 82f), new Vector2(478f, 496f))
        };
        AlternateTrees.Sparse = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1108f, 4f), new Vector2(66f, 140f), new Vector2(478f, 478f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1180f, 4f), new Vector2(82f, 128f), new Vector2(472f, 479f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1268f, 4f), new Vector2(60f, 134f), new Vector2(480f, 484f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1332f, 4f), new Vector2(94f, 178f), new Vector2(464f, 461f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1432f, 4f), new Vector2(72f, 156f), new Vector2(474f, 466f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1508f, 4f), new Vector2(86f, 172f), new Vector2(468f, 456f))
        };
        // Sizes and third vectors match Primary with its second entry left out, in the same
        // order.
        AlternateTrees.Clustered = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1600f, 4f), new Vector2(74f, 74f), new Vector2(470f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1680f, 4f), new Vector2(88f, 92f), new Vector2(462f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1772f, 4f), new Vector2(80f, 84f), new Vector2(472f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1856f, 4f), new Vector2(84f, 94f), new Vector2(466f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(1944f, 4f), new Vector2(62f, 74f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2012f, 4f), new Vector2(68f, 74f), new Vector2(480f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2084f, 4f), new Vector2(76f, 78f), new Vector2(472f, 492f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2164f, 4f), new Vector2(92f, 82f), new Vector2(462f, 501f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2260f, 4f), new Vector2(84f, 78f), new Vector2(468f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2348f, 4f), new Vector2(82f, 90f), new Vector2(470f, 496f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2436f, 4f), new Vector2(94f, 100f), new Vector2(468f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dga, new Vector2(2536f, 4f), new Vector2(66f, 82f), new Vector2(478f, 496f))
        };
        LowForests.ForestSprites = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(4f, 4f), new Vector2(158f, 176f), new Vector2(432f, 427f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(168f, 4f), new Vector2(186f, 164f), new Vector2(436f, 427f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(360f, 4f), new Vector2(154f, 164f), new Vector2(434f, 427f))
        };
        LowForests.LightForestSprites = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(520f, 4f), new Vector2(208f, 252f), new Vector2(408f, 387f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(732f, 4f), new Vector2(208f, 252f), new Vector2(408f, 387f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().Terrain.dfp, new Vector2(944f, 4f), new Vector2(294f, 162f), new Vector2(378f, 429f))
        };
        // Same row layout at y = 4 as above, continuing on one texture through all Trees lists up
        // to x = 3996.
        Trees.GroundCover = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(4f, 4f), new Vector2(36f, 78f), new Vector2(502f, 487f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(44f, 4f), new Vector2(48f, 120f), new Vector2(504f, 467f))
        };
        Trees.BodyFrames = new SpriteInfo[]{new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(96f, 4f), new Vector2(68f, 130f), new Vector2(480f, 485f))};
        Trees.Rocks = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(168f, 4f), new Vector2(54f, 46f), new Vector2(486f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(228f, 4f), new Vector2(60f, 44f), new Vector2(480f, 487f))
        };
        Trees.WaterPlants = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(292f, 4f), new Vector2(74f, 94f), new Vector2(464f, 479f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(372f, 4f), new Vector2(62f, 62f), new Vector2(476f, 489f))
        };
        Trees.Uncommon = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(440f, 4f), new Vector2(84f, 82f), new Vector2(470f, 483f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(528f, 4f), new Vector2(62f, 104f), new Vector2(486f, 481f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(596f, 4f), new Vector2(64f, 86f), new Vector2(480f, 487f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(664f, 4f), new Vector2(68f, 118f), new Vector2(478f, 475f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(736f, 4f), new Vector2(60f, 56f), new Vector2(476f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(800f, 4f), new Vector2(52f, 124f), new Vector2(488f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(856f, 4f), new Vector2(58f, 92f), new Vector2(482f, 485f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(920f, 4f), new Vector2(42f, 70f), new Vector2(492f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(968f, 4f), new Vector2(54f, 56f), new Vector2(488f, 477f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1028f, 4f), new Vector2(38f, 28f), new Vector2(492f, 497f))
        };
        Trees.LightForestBack = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1072f, 4f), new Vector2(64f, 80f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1140f, 4f), new Vector2(84f, 78f), new Vector2(468f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1228f, 4f), new Vector2(92f, 82f), new Vector2(462f, 501f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1324f, 4f), new Vector2(68f, 74f), new Vector2(480f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1396f, 4f), new Vector2(62f, 76f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1464f, 4f), new Vector2(80f, 86f), new Vector2(472f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1548f, 4f), new Vector2(74f, 76f), new Vector2(472f, 497f))
        };
        Trees.Rare = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1628f, 4f), new Vector2(78f, 94f), new Vector2(472f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1712f, 4f), new Vector2(82f, 116f), new Vector2(474f, 487f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1800f, 4f), new Vector2(70f, 126f), new Vector2(482f, 469f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1876f, 4f), new Vector2(82f, 100f), new Vector2(468f, 489f))
        };
        Trees.HiveTrees = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(1964f, 4f), new Vector2(62f, 104f), new Vector2(486f, 481f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2032f, 4f), new Vector2(76f, 180f), new Vector2(474f, 465f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2112f, 4f), new Vector2(66f, 196f), new Vector2(482f, 449f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2184f, 4f), new Vector2(68f, 118f), new Vector2(478f, 475f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2256f, 4f), new Vector2(80f, 144f), new Vector2(470f, 473f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2340f, 4f), new Vector2(52f, 124f), new Vector2(488f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2396f, 4f), new Vector2(62f, 156f), new Vector2(482f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2464f, 4f), new Vector2(60f, 188f), new Vector2(490f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2528f, 4f), new Vector2(54f, 134f), new Vector2(490f, 475f))
        };
        Trees.HiveAccents = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2588f, 4f), new Vector2(54f, 56f), new Vector2(488f, 477f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2648f, 4f), new Vector2(38f, 28f), new Vector2(492f, 497f))
        };
        Trees.Common = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2692f, 4f), new Vector2(64f, 80f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2760f, 4f), new Vector2(94f, 100f), new Vector2(468f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2860f, 4f), new Vector2(82f, 90f), new Vector2(470f, 493f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(2948f, 4f), new Vector2(84f, 78f), new Vector2(468f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3036f, 4f), new Vector2(92f, 82f), new Vector2(462f, 501f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3132f, 4f), new Vector2(68f, 74f), new Vector2(480f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3204f, 4f), new Vector2(62f, 76f), new Vector2(480f, 497f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3272f, 4f), new Vector2(86f, 98f), new Vector2(468f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3364f, 4f), new Vector2(80f, 86f), new Vector2(472f, 495f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3448f, 4f), new Vector2(86f, 92f), new Vector2(464f, 493f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3540f, 4f), new Vector2(92f, 114f), new Vector2(470f, 487f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3636f, 4f), new Vector2(74f, 76f), new Vector2(472f, 497f))
        };
        Trees.Shrubs = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3716f, 4f), new Vector2(54f, 168f), new Vector2(494f, 433f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3776f, 4f), new Vector2(56f, 130f), new Vector2(490f, 449f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3836f, 4f), new Vector2(38f, 64f), new Vector2(498f, 477f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3880f, 4f), new Vector2(24f, 38f), new Vector2(502f, 491f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3908f, 4f), new Vector2(42f, 90f), new Vector2(496f, 467f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3956f, 4f), new Vector2(34f, 100f), new Vector2(496f, 465f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dld, new Vector2(3996f, 4f), new Vector2(44f, 134f), new Vector2(492f, 445f))
        };
        // Sizes here are close to ForestSprites, but not identical.
        HighForests.ForestSprites = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(4f, 4f), new Vector2(186f, 164f), new Vector2(436f, 429f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(196f, 4f), new Vector2(158f, 174f), new Vector2(432f, 429f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(360f, 4f), new Vector2(154f, 162f), new Vector2(436f, 429f))
        };
        HighForests.LightForestSprites = new SpriteInfo[]{
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(520f, 4f), new Vector2(206f, 252f), new Vector2(408f, 389f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(732f, 4f), new Vector2(206f, 252f), new Vector2(408f, 385f)),
            new SpriteInfo(GameAccessors.GetSpriteSheets().TerrainArt.dkx, new Vector2(944f, 4f), new Vector2(292f, 162f), new Vector2(378f, 429f))
        };
    }

    public sealed class CursorSet
    {
        public SpriteInfo[] ForestSprites;
        public SpriteInfo[] LightForestSprites;

        public CursorSet()
        {
        }
    }

    public sealed class ItemSet
    {
        public SpriteInfo[] GroundCover;
        public SpriteInfo[] BodyFrames;
        public SpriteInfo[] Rocks;
        public SpriteInfo[] WaterPlants;
        public SpriteInfo[] Uncommon;
        public SpriteInfo[] LightForestBack;
        public SpriteInfo[] Rare;
        public SpriteInfo[] HiveTrees;
        public SpriteInfo[] HiveAccents;
        public SpriteInfo[] Common;
        public SpriteInfo[] Shrubs;

        public ItemSet()
        {
        }
    }

    public sealed class PortraitSet
    {
        public SpriteInfo[] ForestSprites;
        public SpriteInfo[] LightForestSprites;

        public PortraitSet()
        {
        }
    }

    public sealed class TileSet
    {
        public SpriteInfo[] Primary;
        public SpriteInfo[] Sparse;
        public SpriteInfo[] Clustered;

        public TileSet()
        {
        }
    }
}

public sealed class SampleBuffer
{
    public int Capacity;
    public float[] Samples;

    public SampleBuffer()
    {
    }
}

/// <summary>
/// Every member reads the config file set first in the constructor, so SetConfig has to stay at the
/// top.
/// </summary>
public sealed class GameSettings
{
    private ConfigFile config;
    public ConfigValue<Language> CurrentLanguage;
    public ConfigValue<int> ResolutionWidth;
    public ConfigValue<int> ResolutionHeight;
    public ConfigValue<int> ResolutionIndex;
    public ConfigValue<bool> Fullscreen;
    public ConfigValue<float> MasterVolume;
    public ConfigValue<float> MusicVolume;
    public ConfigValue<float> SfxVolume;
    public ConfigValue<float> VoiceVolume;
    public ConfigValue<bool> ShowHints;
    public ConfigValue<bool> ShowFps;
    public ConfigValue<bool> VSync;
    public ConfigValue<bool> ShowSubtitles;
    public ConfigValue<bool> ShowTooltips;

    public ConfigValue<Key> MoveUpKey;
    public ConfigValue<Key> InteractKey;
    public ConfigValue<Key> ReloadKey;
    public ConfigValue<Key> MoveLeftKey;
    public ConfigValue<Key> MoveDownKey;
    public ConfigValue<Key> MoveRightKey;
    public ConfigValue<Key> JumpKey;

    public ConfigValue<Key> Slot1Key;
    public ConfigValue<Key> Slot2Key;
    public ConfigValue<Key> Slot3Key;
    public ConfigValue<Key> Slot4Key;
    public ConfigValue<Key> Slot5Key;
    public ConfigValue<Key> Slot6Key;

    public ConfigValue<bool> ShowGrid;
    public ConfigValue<bool> ShowMinimap;
    public ConfigValue<bool> ShowDamage;
    public ConfigValue<bool> ShowNames;

    public ConfigValue<bool> ShowChat;

    public GameSettings(string path)
    {
        SetConfig(new ConfigFile(path));
        CurrentLanguage = GetConfig().CreateLanguage(ResourceStrings.DecodeString(605396919), Language.English);

        ResolutionIndex = GetConfig().CreateInt(ResourceStrings.DecodeString(605396900), 0);
        // The fullscreen default comes from DebugFlags.DefaultFullscreen rather than a fixed value.
        Fullscreen = GetConfig().CreateBool(ResourceStrings.DecodeString(605396881), DebugFlags.DefaultFullscreen, LoadMode.Immediate);

        MasterVolume = GetConfig().CreatePercent(ResourceStrings.DecodeString(605396864), 0.5f);
        MusicVolume = GetConfig().CreatePercent(ResourceStrings.DecodeString(605396978), 1f);
        SfxVolume = GetConfig().CreatePercent(ResourceStrings.DecodeString(605396958), 1f);
        VoiceVolume = GetConfig().CreatePercent(ResourceStrings.DecodeString(605396939), 1f);

        ShowHints = GetConfig().CreateBool(ResourceStrings.DecodeString(605396788), false, LoadMode.Immediate);
        ShowFps = GetConfig().CreateBool(ResourceStrings.DecodeString(605396761), false, LoadMode.Immediate);
        VSync = GetConfig().CreateBool(ResourceStrings.DecodeString(605396737), true, LoadMode.Immediate);
        ShowSubtitles = GetConfig().CreateBool(ResourceStrings.DecodeString(605396846), false, LoadMode.Immediate);
        ShowTooltips = GetConfig().CreateBool(ResourceStrings.DecodeString(605396819), false, LoadMode.Immediate);

        MoveUpKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388977), Key.w);
        InteractKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388963), Key.e);
        ReloadKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388940), Key.r);

        MoveLeftKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605389049), Key.a);
        MoveDownKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605389031), Key.s);
        MoveRightKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605389005), Key.d);
        JumpKey = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388859), Key.SPACE);

        Slot1Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388838), Key.NR_1);
        Slot2Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388814), Key.NR_2);
        Slot3Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388918), Key.NR_3);

        Slot4Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388894), Key.NR_4);
        Slot5Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605388870), Key.NR_5);
        Slot6Key = GetConfig().CreateKeyBinding(ResourceStrings.DecodeString(605389230), Key.NR_6);

        ShowGrid = GetConfig().CreateBool(ResourceStrings.DecodeString(605389206), false, LoadMode.Deferred);
        ShowMinimap = GetConfig().CreateBool(ResourceStrings.DecodeString(605389299), false, LoadMode.Deferred);
        ShowDamage = GetConfig().CreateBool(ResourceStrings.DecodeString(605389262), false, LoadMode.Deferred);
        ShowNames = GetConfig().CreateBool(ResourceStrings.DecodeString(605389104), true, LoadMode.Deferred);
        ShowChat = GetConfig().CreateBool(ResourceStrings.DecodeString(605389084), false, LoadMode.Deferred);

        // Needs ResolutionIndex loaded above: its value picks the display resolution that supplies
        // the width and height passed below.
        Index2 resolution = GameWindow.GetDisplayResolution(ResolutionIndex.Value());
        ResolutionWidth = GetConfig().CreateInt(ResourceStrings.DecodeString(605389057), resolution.X);
        ResolutionHeight = GetConfig().CreateInt(ResourceStrings.DecodeString(605389166), resolution.Y);
    }

    public ConfigFile GetConfig() //Config
    {
        return config;
    }

    private void SetConfig(ConfigFile value) //Config
    {
        config = value;
    }

    public Index2 GetResolution() //GetResolution
    {
        return new Index2(ResolutionWidth.Value(), ResolutionHeight.Value());
    }

    /// <summary>
    /// Width and height are saved in two separate calls. ResolutionIndex is left as it is.
    /// </summary>
    public void SetResolution(Index2 resolution) //SetResolution
    {
        ResolutionWidth.SetAndSave(resolution.X);
        ResolutionHeight.SetAndSave(resolution.Y);
    }
}

public sealed class ProfileData
{
    public int JoystickInstance;
    public IntPtr NativeHandle;
    /// <summary>
    /// The paired arrays have fixed sizes: 15 entries for the buttons now and in the previous
    /// frame, 6 for the axes and ItemProgress.
    /// </summary>
    public bool[] Buttons = new bool[15];
    public bool[] PreviousButtons = new bool[15];
    public short[] Axes = new short[6];
    public short[] ItemProgress = new short[6];

    public ProfileData()
    {
    }

    /// <summary>
    /// Created once, on first use of the type, and shared by every caller.
    /// </summary>
    public static readonly ProfileData Instance = new ProfileData();
}
