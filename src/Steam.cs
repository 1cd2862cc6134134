/*
 * Turns Steamworks callbacks into a per-frame list of events that game code can query by type.
 * `RegisterCallbacks` must run first. It hooks ten event types, and each handler simply appends
 * the event struct to a shared list. `RunCallbacks` empties that list and pumps Steam, which
 * refills it. `Enumerate` and `EnumerateAll` then filter it by struct type. `AwaitCallResult`
 * keeps a one-shot call result alive until Steam answers it.
 */
using System;
using System.Collections.Generic;
using Steamworks;

public static class Steam
{

    /// <summary>
    /// These handles are held in static fields so the registrations stay referenced after
    /// `RegisterCallbacks` returns.
    /// </summary>
    private static Steamworks.Callback<LobbyDataUpdate_t> lobbyUpdate;
    private static Steamworks.Callback<LobbyChatUpdate_t> lobbyChatUpdate;
    private static Steamworks.Callback<LobbyChatMsg_t> lobbyChatMsg;
    private static Steamworks.Callback<GameLobbyJoinRequested_t> gameLobbyJoinRequested;
    private static Steamworks.Callback<GameOverlayActivated_t> gameOverlayActivated;
    private static Steamworks.Callback<P2PSessionRequest_t> p2pSessionRequest;
    private static Steamworks.Callback<ItemInstalled_t> itemInstalled;
    private static Steamworks.Callback<DownloadItemResult_t> ugcDownloadItemResult;
    private static Steamworks.Callback<RemoteStoragePublishedFileSubscribed_t> ugcPublishedItemSubscribed;
    private static Steamworks.Callback<RemoteStoragePublishedFileUnsubscribed_t> ugcPublishedItemUnsubscribed;

    /// <summary>
    /// Holds events of mixed types as boxed structs; the enumerators pick them out by runtime type.
    /// </summary>
    private static List<object> _missionUpdates = new List<object>();

    /// <summary>
    /// Keeps pending CallResult objects referenced while they wait. Each one removes itself when
    /// its answer arrives.
    /// </summary>
    private static List<object> _callResults = new List<object>();

    public static void RegisterCallbacks()
    {
        lobbyUpdate = Callback<LobbyDataUpdate_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });

        lobbyChatUpdate = Callback<LobbyChatUpdate_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });

        lobbyChatMsg = Callback<LobbyChatMsg_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });

        gameLobbyJoinRequested = Callback<GameLobbyJoinRequested_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });
        gameOverlayActivated = Callback<GameOverlayActivated_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });

        p2pSessionRequest = Callback<P2PSessionRequest_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });

        itemInstalled = Callback<ItemInstalled_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });

        ugcDownloadItemResult = Callback<DownloadItemResult_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });

        ugcPublishedItemSubscribed = Callback<RemoteStoragePublishedFileSubscribed_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });

        ugcPublishedItemUnsubscribed = Callback<RemoteStoragePublishedFileUnsubscribed_t>.Create(a =>
        {
            _missionUpdates.Add(a);
        });
    }

    public static void RunCallbacks()
    {
        // Registered handlers run here on the calling thread and append to the event list, which
        // then holds this frame's events only. Enumerating while this runs throws
        // InvalidOperationException.
        _missionUpdates.Clear();
        SteamAPI.RunCallbacks();
    }

    public static IEnumerable<T> EnumerateAll<T>() where T : struct
    {
        return Enumerate<T>(e => true);
    }

    public static IEnumerable<T> Enumerate<T>(Func<T, bool> selector) where T : struct
    {
        // The iterator is lazy: nothing is read until the caller enumerates. It then sees the list
        // as it is at that time, not when `Enumerate` was called.
        if (_missionUpdates.Count > 0)
        {
            foreach (var item in _missionUpdates)
            {
                if (item is T && selector((T)item))
                    yield return (T)item;
            }
        }
    }

    public static void AwaitCallResult<T>(this SteamAPICall_t call, CallResult<T>.APIDispatchDelegate onResult)
    {
        CallResult<T> result = null;
        result = CallResult<T>.Create(null);
        // The handler is attached by `Set` just below, after the object is stored in the list.
        _callResults.Add(result);
        result.Set(call,
            delegate(T i, bool b)
            {
                // The entry is removed before `onResult` runs, so it is gone even if `onResult`
                // throws.
                _callResults.Remove(result);
                onResult(i, b);
            });
    }

}
