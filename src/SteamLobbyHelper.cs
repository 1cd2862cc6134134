/*
 * Wraps Steamworks lobby calls and converts between NetID and CSteamID. It lists a lobby's members
 * by index, reads a chat entry from a LobbyChatMsg_t callback into a SkirmishMessage, and sends a
 * serialized SkirmishMessage as lobby chat.
 */
using System;
using System.Collections.Generic;
using Steamworks;

public static class SteamLobbyHelper
{
    public static List<NetID> GetLobbyMembers(NetID lobby)
    {
        int numLobbyMembers = SteamMatchmaking.GetNumLobbyMembers((CSteamID)lobby);
        List<NetID> list = new List<NetID>(numLobbyMembers);
        for (int i = 0; i < numLobbyMembers; i++)
        {
            list.Add((NetID)SteamMatchmaking.GetLobbyMemberByIndex((CSteamID)lobby, i));
        }
        return list;
    }

    public static bool TryReadChatMessage(LobbyChatMsg_t callback, out NetID sender, out SkirmishMessage message)
    {
        NetID lobbyID = new NetID(callback.m_ulSteamIDLobby);
        sender = new NetID(callback.m_ulSteamIDUser);
        bool result;
        if ((EChatEntryType)callback.m_eChatEntryType == EChatEntryType.k_EChatEntryTypeChatMsg)
        {
            // Only plain chat entries are read. The payload is fetched into a 4096-byte buffer and
            // shrunk to the length Steam returns before it is deserialized.
            byte[] array = new byte[4096];
            int lobbyChatEntry = SteamMatchmaking.GetLobbyChatEntry((CSteamID)lobbyID, (int)callback.m_iChatID, out CSteamID userID, array, array.Length, out EChatEntryType entryType);
            Array.Resize<byte>(ref array, lobbyChatEntry);
            message = SkirmishMessage.Deserialize(array);
            result = true;
        }
        else
        {
            message = null;
            result = false;
        }
        return result;
    }

    public static void SendChatMessage(NetID lobby, SkirmishMessage message)
    {
        // A lobby ID of zero sends nothing and returns silently. A send that Steam reports as
        // failed throws GameException.
        if (lobby.ID != 0UL)
        {
            byte[] array = message.Serialize();
            if (!SteamMatchmaking.SendLobbyChatMsg((CSteamID)lobby, array, array.Length))
            {
                throw new GameException(ResourceStrings.DecodeString(604510734));
            }
        }
    }
}
