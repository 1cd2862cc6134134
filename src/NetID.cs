/*
 * Wraps a 64-bit Steam ID as a value type that compares equal by that number. It converts
 * implicitly to and from Steamworks' CSteamID, so it can be passed straight to Steam calls.
 * GetCurrentUser returns the local user's ID through that conversion.
 */
using Steamworks;

//============================================================================================================
//	Class of unique ID for Steam.
//============================================================================================================
public struct NetID:System.IEquatable<NetID>
{
	public readonly ulong ID;
	public NetID(ulong id) { ID = id; }

	/// <summary>
	/// Shows a decoded label followed by the 32-bit account part of the ID, not the full 64-bit
	/// value.
	/// </summary>
	public override string ToString() => string.Concat(ResourceStrings.DecodeString(604511158), new CSteamID(ID).GetAccountID());

	public static implicit operator NetID(CSteamID steamID) => new NetID(steamID.m_SteamID);
	public static implicit operator CSteamID(NetID id) => new CSteamID(id.ID);

	public bool Equals(NetID other) => ID == other.ID;
	public override bool Equals(object obj) => obj is NetID && Equals((NetID)obj);
	public override int GetHashCode() => ID.GetHashCode();

	public static bool operator ==(NetID a, NetID b) => a.Equals(b);
	public static bool operator !=(NetID a, NetID b) => !a.Equals(b);

	/// <summary>
	/// SteamUser.GetSteamID returns a CSteamID, which the implicit operator above turns into a
	/// NetID.
	/// </summary>
	public static NetID GetCurrentUser() => SteamUser.GetSteamID();
}
