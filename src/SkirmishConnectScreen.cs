/*
 * Sets up a two-player Steam lobby for a skirmish match, then replaces itself with a
 * SkirmishScreen. The constructor either joins the lobby passed in or creates a friends-only
 * lobby, and each Steam callback stores its next step in result instead of touching the screen
 * stack directly. Update later runs that step once, so every push or pop happens during a frame
 * update. Any failed Steam step pops back to the previous screen.
 */
using Steamworks;
using System;

public sealed class SkirmishConnectScreen : IScreen
{
    public SkirmishConnectScreen(Maybe<NetID> id)
    {
        // When Steam is not logged on, no lobby is used: the screen is swapped for a blue-team
        // skirmish with NetID 0.
        if (!SteamUser.BLoggedOn())
        {
            result = MaybeHelper.Some<Action>(() =>
            {
                ScreenStack.PopScreen();
                ScreenStack.PushScreen(new SkirmishScreen(Team.Blue, new NetID(0ul)), MaybeHelper.None, Transitions.FadeInTransition);
            });

            return;
        }

        // Given an id, this side joins that lobby and plays orange; without one, it creates a
        // lobby and plays blue.
        if (id.HasValue())
            Steam.AwaitCallResult<LobbyEnter_t>(SteamMatchmaking.JoinLobby((CSteamID)id.GetValue()), (LobbyEnter_t r, bool b) =>
            {
                if (r.m_EChatRoomEnterResponse == (uint)EChatRoomEnterResponse.k_EChatRoomEnterResponseSuccess)
                {
                    var lobbyId = new CSteamID(r.m_ulSteamIDLobby);

                    // A lobby that was entered but lacks the marker pair the create path writes is
                    // rejected with a pop, not played.
                    if (SteamMatchmaking.GetLobbyData(lobbyId, id_key) == id_val)
                    {
                        result = MaybeHelper.Some<Action>(() =>
                        {
                            ScreenStack.PopScreen();
                            ScreenStack.PushScreen(new SkirmishScreen(Team.Orange, (NetID)lobbyId), MaybeHelper.None, Transitions.FadeInTransition);
                        });
                    }
                    else result = MaybeHelper.Some<Action>(() => ScreenStack.PopScreen(MaybeHelper.None, Transitions.FadeInTransition));
                }
                else result = MaybeHelper.Some<Action>(() => ScreenStack.PopScreen(MaybeHelper.None, Transitions.FadeInTransition));
            });
        else
        {
            Steam.AwaitCallResult<LobbyCreated_t>(SteamMatchmaking.CreateLobby(ELobbyType.k_ELobbyTypeFriendsOnly, 2), (LobbyCreated_t r, bool b) =>
            {
                if (r.m_eResult == EResult.k_EResultOK)
                {
                    var lobbyId = new CSteamID(r.m_ulSteamIDLobby);
                    // The new lobby is set non-joinable and tagged with the key/value pair that
                    // joiners check.
                    SteamMatchmaking.SetLobbyJoinable(lobbyId, false);
                    SteamMatchmaking.SetLobbyData(lobbyId, id_key, id_val);
                    result = MaybeHelper.Some<Action>(() =>
                    {
                        ScreenStack.PopScreen();
                        ScreenStack.PushScreen(new SkirmishScreen(Team.Blue, (NetID)lobbyId), MaybeHelper.None, Transitions.FadeInTransition);
                    });
                }
                else result = MaybeHelper.Some<Action>(() => ScreenStack.PopScreen(MaybeHelper.None, Transitions.FadeInTransition));
            });
        }
    }

    readonly static string id_key = "83745938451349357834523978475934583495739475";
    readonly static string id_val = "92761982618293765897537287568235098473983742";

    /// <summary>
    /// Pending screen-stack action set by the constructor or a Steam callback; it stays None while
    /// a Steam call is outstanding.
    /// </summary>
    Maybe<Action> result = MaybeHelper.None;

    public void OnActivate(bool r) { }
    public void OnReload() { }
    bool IScreen.IsFullscreen => true;

    public void Update(float dt)
    {
        SpriteBatch.ClearTarget(Color.Black);

        // Runs the pending action once and then clears it, so it does not repeat on later frames;
        // until then only a black screen is drawn.
        if (result.HasValue())
        {
            result.GetValue()();
            result = MaybeHelper.None;
        }
    }
}
