// Stand-in for the Steam client API (Steamworks.NET names). It answers as Steam does when its
// client is not running and nobody is logged on.

namespace Steamworks
{
    public enum EChatEntryType
    {
        k_EChatEntryTypeInvalid = 0,
        k_EChatEntryTypeChatMsg = 1
    }

    public enum ELobbyType
    {
        k_ELobbyTypeFriendsOnly = 1
    }

    public enum EResult
    {
        k_EResultOK = 1
    }

    public enum EChatRoomEnterResponse
    {
        k_EChatRoomEnterResponseSuccess = 1
    }
}
