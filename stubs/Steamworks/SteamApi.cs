// Stand-in for the Steam client API (Steamworks.NET names). It answers as Steam does when its
// client is not running and nobody is logged on: nobody is logged on, lobby, stats and
// achievement calls do nothing and report failure, and callbacks never fire.

namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>
        /// No client is running, so there are no events to dispatch.
        /// </summary>
        public static void RunCallbacks()
        {
        }
    }

    public static class SteamUser
    {
        public static bool BLoggedOn()
        {
            return false;
        }

        /// <summary>
        /// Nobody is logged on, so this is the nil id.
        /// </summary>
        public static CSteamID GetSteamID()
        {
            return new CSteamID(0UL);
        }
    }

    public static class SteamFriends
    {
        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            return string.Empty;
        }

        public static void ActivateGameOverlayInviteDialog(CSteamID steamIDLobby)
        {
        }
    }

    public static class SteamMatchmaking
    {
        public static SteamAPICall_t CreateLobby(ELobbyType eLobbyType, int cMaxMembers)
        {
            return default(SteamAPICall_t);
        }

        public static SteamAPICall_t JoinLobby(CSteamID steamIDLobby)
        {
            return default(SteamAPICall_t);
        }

        public static void LeaveLobby(CSteamID steamIDLobby)
        {
        }

        public static bool SetLobbyJoinable(CSteamID steamIDLobby, bool bLobbyJoinable)
        {
            return false;
        }

        /// <summary>
        /// A key that is not set reads as the empty string.
        /// </summary>
        public static string GetLobbyData(CSteamID steamIDLobby, string pchKey)
        {
            return string.Empty;
        }

        public static bool SetLobbyData(CSteamID steamIDLobby, string pchKey, string pchValue)
        {
            return false;
        }

        public static int GetNumLobbyMembers(CSteamID steamIDLobby)
        {
            return 0;
        }

        public static CSteamID GetLobbyMemberByIndex(CSteamID steamIDLobby, int iMember)
        {
            return new CSteamID(0UL);
        }

        public static bool SendLobbyChatMsg(CSteamID steamIDLobby, byte[] pvMsgBody, int cubMsgBody)
        {
            return false;
        }

        /// <summary>
        /// Returns the number of bytes copied into pvData: none.
        /// </summary>
        public static int GetLobbyChatEntry(CSteamID steamIDLobby, int iChatID, out CSteamID pSteamIDUser, byte[] pvData, int cubData, out EChatEntryType peChatEntryType)
        {
            pSteamIDUser = new CSteamID(0UL);
            peChatEntryType = EChatEntryType.k_EChatEntryTypeInvalid;
            return 0;
        }
    }

    public static class SteamUserStats
    {
        public static bool SetAchievement(string pchName)
        {
            return false;
        }

        public static bool IndicateAchievementProgress(string pchName, uint nCurProgress, uint nMaxProgress)
        {
            return false;
        }

        public static bool SetStat(string pchName, int nData)
        {
            return false;
        }

        public static bool StoreStats()
        {
            return false;
        }
    }
}
