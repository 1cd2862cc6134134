// Stand-in for the Steam client API (Steamworks.NET names). It answers as Steam does when its
// client is not running and nobody is logged on: none of these events is ever delivered.

namespace Steamworks
{
    public struct LobbyDataUpdate_t
    {
    }

    public struct LobbyChatUpdate_t
    {
        public ulong m_ulSteamIDLobby;
        public ulong m_ulSteamIDUserChanged;
        public uint m_rgfChatMemberStateChange;
    }

    public struct LobbyChatMsg_t
    {
        public ulong m_ulSteamIDLobby;
        public ulong m_ulSteamIDUser;
        public byte m_eChatEntryType;
        public uint m_iChatID;
    }

    public struct GameLobbyJoinRequested_t
    {
        public CSteamID m_steamIDLobby;
    }

    public struct GameOverlayActivated_t
    {
    }

    public struct P2PSessionRequest_t
    {
    }

    public struct ItemInstalled_t
    {
    }

    public struct DownloadItemResult_t
    {
    }

    public struct RemoteStoragePublishedFileSubscribed_t
    {
    }

    public struct RemoteStoragePublishedFileUnsubscribed_t
    {
    }

    public struct LobbyCreated_t
    {
        public EResult m_eResult;
        public ulong m_ulSteamIDLobby;
    }

    public struct LobbyEnter_t
    {
        public ulong m_ulSteamIDLobby;
        public uint m_EChatRoomEnterResponse;
    }
}
