// Stand-in for the Steam client API (Steamworks.NET names). It answers as Steam does when its
// client is not running and nobody is logged on.

namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong id)
        {
            m_SteamID = id;
        }

        /// <summary>
        /// The account number sits in the low 32 bits of the 64-bit id.
        /// </summary>
        public uint GetAccountID()
        {
            return (uint)(m_SteamID & 0xFFFFFFFFUL);
        }
    }

    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }

        public override string ToString()
        {
            return m_AppId.ToString();
        }
    }

    /// <summary>
    /// Handle of an asynchronous Steam call. No call is ever made, so every handle is the empty,
    /// invalid one.
    /// </summary>
    public struct SteamAPICall_t
    {
    }
}
