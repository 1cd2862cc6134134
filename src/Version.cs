/// <summary>
/// A three-part version that ToInt packs as Major·100000 + Minor·100 + Patch, so 1.2.3 gives
/// 100203. The + operator adds each part separately, with no carry.
/// </summary>
public struct Version {
    public readonly int Major;
    public readonly int Minor;
    public readonly int Patch;

    public Version(int major, int minor, int patch)
    {
        this.Major = major;
        this.Minor = minor;
        this.Patch = patch;
    }

    public int ToInt()
    {
        return this.Major * 100000 + this.Minor * 100 + this.Patch;
    }

    public static Version operator +(Version left, Version right)
    {
        return new Version(left.Major + right.Major, left.Minor + right.Minor, left.Patch + right.Patch);
    }
}
