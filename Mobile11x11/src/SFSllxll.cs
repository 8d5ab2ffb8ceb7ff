/*
 * Connects the game client to its SmartFox server: the constructor sets the endpoint and zone,
 * Init creates the protocol object that builds every payload and decodes every reply, and each
 * public request method wraps one payload in an ExtensionRequest under a fixed command name.
 * Everything the server sends back, replies and unsolicited pushes alike, is delivered by the
 * per-frame Update call into OnExtensionResponse. That method sends failed codes to RequestFailed
 * and otherwise unpacks typed data into Globals state or raises an InGameEvent through
 * EventManager. The connection follows a set order: a successful OnConnection requests login,
 * OnLogin starts the ping loop, and unanswered pings or a lost socket lead to the reconnect dialog
 * or a scene reload. A few fields carry context from a request to its reply, because the replies
 * do not repeat it: the match id in _data, the player and price snapshot for a healing, and the
 * boost-training flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Instance locates this component by searching the scene, so it has to be attached to an object in
/// a loaded scene before any caller relies on Instance.
/// </summary>
public class SFSllxll : SFSConnection
{
    /// <summary>
    /// Upper bound intended for the list of recently seen push ids.
    /// </summary>
    private const int MAX_PUSH_ID_COUNT = 64;
    /// <summary>
    /// Builds every outgoing payload and decodes every reply. It is assigned only in Init, so every
    /// request method depends on Init having run first.
    /// </summary>
    protected SFSllxllProtocol _protocol;
    /// <summary>
    /// Created in Init and then refilled in place by each profile reply, so whoever holds the
    /// ProfileInfo reference keeps the same object across updates.
    /// </summary>
    protected selrizoProfileInfo _profileInfo;
    private LinkedList<long> _lastPushIDs;

    /// <summary>
    /// Only fills inherited connection settings. The protocol and profile objects are created
    /// later, in Init, not here.
    /// </summary>
    public SFSllxll()
    {
        _serverIP = "203.0.113.10";
        _tcpServerPort = 1933;
        _udpServerPort = 1934;

        _userName = string.Empty;
        // The zone name is what RequestLogin passes in the login request. User and room names
        // start empty.
        _zoneName = "selrizo-lobby";
        _roomName = string.Empty;

        _lastPushIDs = new LinkedList<long>();
    }

    public selrizoProfileInfo ProfileInfo
    {
        get
        {
            // Returns null until Init has run.
            return _profileInfo;
        }
    }

    protected override void Init()
    {
        // The base setup runs first, then the protocol and a fresh profile holder are created.
        // Calling Init again would replace both and discard any profile already loaded.
        base.Init();
        _protocol = new SFSllxllProtocol();
        _profileInfo = new selrizoProfileInfo();

    }

    /// <summary>
    /// Looks the instance up in the scene on first access; returns null if no SFSllxll exists or
    /// the cached instance is another SFSConnection type.
    /// </summary>
    public static SFSllxll Instance
    {
        get
        {
            // The scene is searched only when nothing is cached. If the search finds nothing,
            // _instance stays null and the next access searches again.
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<SFSllxll>();

            }

            return _instance as SFSllxll;
        }
    }

    /// <summary>
    /// Both destroying the object and quitting the app close the connection so the server sees the
    /// session end.
    /// </summary>
    private void OnDestroy()
    {
        Disconnect();
    }
    /// <summary>
    /// ROLE
    /// </summary>
    public void SetUserRole(int userID, selrizo.Role role)
    {
        // The payload carries the target user id and the new role.
        SFSObject changeRole = _protocol.GetChangeRoleRequest(userID, role);
        _sfs.Send(new ExtensionRequest("assign_user_role", changeRole));

    }
    /// <summary>
    /// CREATE CHAMPIONSHIP GRID
    /// </summary>
    public void RequestGenerateChampionshipSchedule()
    {
        // Carries no data. The generate_championship_schedule reply updates the championship state
        // and then raises SFS_CHAMPIONSHIP_DIVISION_SCHEDULED.
        _sfs.Send(new ExtensionRequest("generate_championship_schedule", _protocol.GetNullDTO()));
    }
    /// <summary>
    /// CHAMPIONSHIP END MATCH
    /// </summary>
    public void RequestCompleteChampionshipTour(selrizo.ChampionshipMatchResult match)
    {
        // The reply updates the championship, credits the tour reward deltas and raises
        // SFS_CHAMPIONSHIP_TOUR_COMPLETED in OnExtensionResponse.
        _sfs.Send(new ExtensionRequest("complete_championship_tour", _protocol.GetChampionshipTour(match)));
    }
    /// <summary>
    /// CHAT
    /// </summary>
    public void SendServerMessage(string message, selrizo.ChatMessageType type = selrizo.ChatMessageType.COMMON)
    {
        // Replies to both chat and give_ads reach the same branch of OnExtensionResponse. That
        // branch sends PVP-typed messages to the PvP event and all other types to the chat event.
        _sfs.Send(new ExtensionRequest("chat", _protocol.GetChatRequest(message, type)));
    }
    public void SendServerAllianceAdMessage(string message)
    {
        // Differs from SendServerMessage only in the command name and the fixed ALLIANCE_ADS
        // message type.
        _sfs.Send(new ExtensionRequest("give_ads", _protocol.GetChatRequest(message, selrizo.ChatMessageType.ALLIANCE_ADS)));
    }
    /// <summary>
    /// PVP
    /// </summary>
    public void SendPvPFinish(selrizo.pvp.PvPState time)
    {
        Debug.Log("<color=red>SendPvPFinish :</color>" + time.ToString());
        // Uses the match id stored by SetMatchId or by a LINE_UP push in PvPReadyEvent; whatever
        // _data.MatchID holds at this moment is sent.
        SFSObject res = _protocol.GetFinishResult(_data.MatchID, time);
        _sfs.Send(new ExtensionRequest("finish_pvp", res));
    }


    public void StartLookingForMatch()
    {
        // A found match comes back as a join_pvp reply, which PvPReadyEvent handles as a League
        // match.
        _sfs.Send(new ExtensionRequest("join_pvp", _protocol.GetMatchRequest()));
    }
    /// <summary>
    /// SendUpdateKickers
    /// </summary>
    public void SendUpdateKickers()
    {
        Debug.Log("SendUpdateKickers");
        // The reply replaces the kickers' data through Globals.UpdateKickersFromResponse rather
        // than through an event.
        _sfs.Send(new ExtensionRequest("update_kickers", _protocol.GetKickersInfo()));
    }
    /// <summary>
    /// Reset
    /// </summary>
    public void SendResetRequest()
    {
        Debug.Log("SendResetRequest");
        // All debug commands share one "debug" request; each sets exactly one flag or value and
        // leaves the rest at 0, false or -1, where -1 means no change.
        _sfs.Send(new ExtensionRequest("debug",
        _protocol.GetDebugResources(0, 0, 0, 0, 0, 0, true, false, false, -1, -1, -1, false, false)));
    }
    /// <summary>
    /// The VIP level goes in the tenth argument. For example, SendVipLevel(3) sends 3 there and -1
    /// in the manager-level and time-speed positions that follow it.
    /// </summary>
    public void SendVipLevel(int i)
    {
        Debug.Log("SendVipLevel");
        _sfs.Send(new ExtensionRequest("debug",
        _protocol.GetDebugResources(0, 0, 0, 0, 0, 0, false, false, false, i, -1, -1, false, false)));
    }
    /// <summary>
    /// The thirteenth argument is the quest-reset flag; every other position keeps its neutral
    /// value.
    /// </summary>
    public void SendResetQuestRequest()
    {
        Debug.Log("SendResetQuestRequest");
        _sfs.Send(new ExtensionRequest("debug",
        _protocol.GetDebugResources(0, 0, 0, 0, 0, 0, false, false, false, -1, -1, -1, true, false)));
    }
    /// <summary>
    /// The manager level goes in the eleventh argument, between the VIP level and the time speed.
    /// </summary>
    public void SendManagerLevel(int i)
    {
        Debug.Log("SendManagerLevel");
        _sfs.Send(new ExtensionRequest("debug",
             _protocol.GetDebugResources(0, 0, 0, 0, 0, 0, false, false, false, -1, i, -1, false, false)));
    }
    /// <summary>
    /// Sets the ninth flag, which no other method here sets; every other position stays neutral.
    /// </summary>
    public void SendDeleteRequest()
    {
        Debug.Log("SendDeleteRequest");
        _sfs.Send(new ExtensionRequest("debug",
        _protocol.GetDebugResources(0, 0, 0, 0, 0, 0, false, false, true, -1, -1, -1, false, false)));
    }
    /// <summary>
    /// The speed is the twelfth argument. Because -1 there means no change, SendSetTimeSpeed(-1)
    /// sends a debug request that changes nothing.
    /// </summary>
    public void SendSetTimeSpeed(int speed)
    {
        Debug.Log("SendSetTimeSpeed");
        _sfs.Send(new ExtensionRequest("debug",
             _protocol.GetDebugResources(0, 0, 0, 0, 0, 0, false, false, false, -1, -1, speed, false, false)));
    }
    /// <summary>
    /// The resources are added to local state before the debug request is sent, so the UI reflects
    /// them without waiting for the server.
    /// </summary>
    public void SendDebugResources(int money, int xp, int boosters, int fans, int unionPoints = 0, int pvpPoints = 0)
    {
        // Union points and PvP points default to 0, so a call with only four amounts adds 0 for
        // those two currencies locally and sends 0 for them to the server.
        Mobile11x11.Globals.Instance.State.Resources
            .AddResourceCount(Mobile11x11.eCurrency.E_MONEY, money)
            .AddResourceCount(Mobile11x11.eCurrency.E_XP, xp)
            .AddResourceCount(Mobile11x11.eCurrency.E_BOOST, boosters)
            .AddResourceCount(Mobile11x11.eCurrency.E_FANS, fans)
            .AddResourceCount(Mobile11x11.eCurrency.E_UNION_POINTS, unionPoints)
            .AddResourceCount(Mobile11x11.eCurrency.E_PVP_RATING, pvpPoints);

        Debug.Log(string.Format("SendDebugResources: Money={0} XP={1} Boost={2} Fans={3} PvP={4}", money, xp, boosters, fans, pvpPoints));

        // The six amounts fill the first six positions, in the same order as the method's
        // parameters, with every flag off and every level at -1.
        _sfs.Send(new ExtensionRequest("debug",
            _protocol.GetDebugResources(money, xp, boosters, fans, unionPoints, pvpPoints, false, false, false, -1, -1, -1, false, false)));
    }

    public void SendCooldownChampionship()
    {
        // The last flag requests the championship cooldown; all other positions are neutral.
        _sfs.Send(new ExtensionRequest("debug",
           _protocol.GetDebugResources(0, 0, 0, 0, 0, 0, false, false, false, -1, -1, -1, false, true)));
    }
    public void RequestPlayerSell(int playerId)
    {
        // Only the player id is sent. The sell_kicker reply raises SFS_PLAYER_SELL_CONFIRM with
        // the server's response.
        SFSObject res = _protocol.GetCommonInt32(playerId);
        _sfs.Send(new ExtensionRequest("sell_kicker", res));
    }
    public void SendCompleteWT()
    {
        Debug.Log("SendCompleteWT");
        // Completing the WT uses the eighth flag.
        _sfs.Send(new ExtensionRequest("debug",
        _protocol.GetDebugResources(0, 0, 0, 0, 0, 0, false, true, false, -1, -1, -1, false, false)));
    }
    /// <summary>
    ///  account 
    /// </summary>
    public void CreateGuildRequest(string title, string slogan = "", int managerLvl = 1, bool approval = false, AllianceEmblem emblem = null)
    {
        // Only logs a missing emblem; the request is still sent with a null emblem.
        if (emblem == null)
        {
            Debug.LogError("Emblem was not initialized!");
        }
        // The defaults are an empty slogan, manager level 1 and approval off. The create_alliance
        // reply initialises the local alliance from the full alliance info it returns.
        _sfs.Send(new ExtensionRequest("create_alliance", _protocol.GetNewGuildInfo(title, slogan, managerLvl, approval, emblem)));
    }

    public void StopLookingForMatch()
    {
        // OnExtensionResponse has no leave_pvp case, so a reply gets only the base handling, and a
        // failure gets only the RequestFailed log.
        _sfs.Send(new ExtensionRequest("leave_pvp", _protocol.GetNullDTO()));
    }

    public void GetResourcesFromBuilding(int id)
    {
        // The building id is wrapped as a single Int32. The reply raises SFS_GET_RESOURCES with
        // the withdrawn resources.
        _sfs.Send(new ExtensionRequest("get_building_resource", _protocol.GetCommonInt32(id)));
    }

    public void RequestTeamGeneration()
    {
        // The generated team comes back in the generate_team reply as InitialTeam data and is
        // raised as SFS_TEAM_GENERATED.
        _sfs.Send(new ExtensionRequest("generate_team", _protocol.GetGenerateTeam()));
    }

    public void RequestTransferGeneration(bool booster)
    {
        // The booster flag is passed on to the payload. Replies to this request and to
        // RequestTransferInit both raise SFS_TRANSFER_GENERATED.
        _sfs.Send(new ExtensionRequest("generate_transfers", _protocol.GetTransferGenerateData(booster)));
    }

    public void RequestTransferInit()
    {
        _sfs.Send(new ExtensionRequest("init_transfers", _protocol.GetNullDTO()));
    }

    public void RequestSeasonReward()
    {
        Debug.Log("RequestSeasonReward");
        // The reply raises SFS_PVP_SEASON_REWARD_RECEIVED with the season reward.
        _sfs.Send(new ExtensionRequest("season_reward", _protocol.GetNullDTO()));
    }

    public void RequestRefreshStamina()
    {
        // Refreshes the whole team. The overload below refreshes one player under a different
        // command.
        _sfs.Send(new ExtensionRequest("refresh_team_stamina", _protocol.GetNullDTO()));
    }

    public void RequestRefreshStamina(int playerId)
    {
        Debug.Log("playerId = " + playerId);
        // Sends the single player id. The response switch has no refresh_kicker_stamina case, so a
        // successful reply raises no event.
        _sfs.Send(new ExtensionRequest("refresh_kicker_stamina", _protocol.GetCommonInt32(playerId)));
    }

    public void CompleteWTStageRequest()
    {
        // The whole stage payload is built by the protocol; this method takes no argument.
        _sfs.Send(new ExtensionRequest("complete_wt_stage", _protocol.GetWTStageEndRequest()));
    }
    /// <summary>
    /// not enough resources 
    /// </summary>
    public void ExchangeBoostersRequest(selrizo.ResourceType _type, int _currency)
    {
        // The reply raises SFS_BOOSTER_CHANGE and then BOOSTER_EXCHANGE_SUCCESS, in that order.
        _sfs.Send(new ExtensionRequest("exchange_boosters", _protocol.GetNotEnoughResourcesRequest(_type, _currency)));
    }
    /// <summary>
    /// kicker train
    /// </summary>
    public void PlayerTrainingRequest(Mobile11x11.Player player)
    {
        Debug.LogWarning("PlayerTrainingRequest number = " + player.Number);
        // The training reply is passed to Globals.TrainPlayer rather than raised as an event.
        _sfs.Send(new ExtensionRequest("training", _protocol.PlayerLevelUpRequest(player)));
    }
    public void TutorialPlayerTrainingRequest(Mobile11x11.Player player)
    {
        Debug.LogWarning("TutorialPlayerTrainingRequest number = " + player.Number);
        // Same payload as PlayerTrainingRequest. The tutorial_training reply ends the training on
        // the team player whose id the returned kicker carries.
        _sfs.Send(new ExtensionRequest("tutorial_training", _protocol.PlayerLevelUpRequest(player)));
    }

    public void MasterClassTrainingRequest(Mobile11x11.Player player, selrizo.MasterClassType trainingType)
    {
        Debug.LogWarning("MasterClassTrainingRequest player number = " + player.Number + " training = " + trainingType);
        // The mc_start reply is passed to Globals.MasterclassTrainPlayer.
        _sfs.Send(new ExtensionRequest("mc_start", _protocol.MasterClassTrainingRequest(player, trainingType)));
    }
    public void MasterClassBoostTrainingRequest(Mobile11x11.Player player)
    {
        // Boost, result and complete requests are all keyed by PlayerId, and their replies find
        // the local player again with TeamPlayer.
        _sfs.Send(new ExtensionRequest("mc_boost", _protocol.GetCommonInt32(player.PlayerId)));
    }
    public void MasterClassTrainingResultRequest(Mobile11x11.Player player)
    {
        _sfs.Send(new ExtensionRequest("mc_result", _protocol.GetCommonInt32(player.PlayerId)));
    }
    public void MasterClassTrainingCompleteRequest(Mobile11x11.Player player, Library11x11.Pair<Library11x11.Perk, int> perk = null)
    {
        // perk defaults to null and is passed through to the payload unchanged.
        _sfs.Send(new ExtensionRequest("mc_complete", _protocol.MasterClassCompleteRequest(player, perk)));
    }

    public void RequestStartTime(selrizo.pvp.PvPState time)
    {
        Debug.Log(string.Format("<SFSllxll> Request Time {0}", time));
        // The start_pvp_time reply goes through PvPReadyEvent, the same path as join_pvp.
        SFSObject res = _protocol.GetTimeInfo(_data.MatchID, time);
        _sfs.Send(new ExtensionRequest("start_pvp_time", res));
    }

    public void SendInvalidArrangementRequest()
    {

        Debug.Log("<SFSllxll> Request Invalid Team");
        // An invalid arrangement is reported through the same start_pvp_time request, always for
        // the first half.
        SFSObject res = _protocol.GetInvalidTimeInfo(_data.MatchID, selrizo.pvp.PvPState.FIRST_TIME);
        _sfs.Send(new ExtensionRequest("start_pvp_time", res));
    }
    /// <summary>
    /// injury healing
    /// </summary>
    // The player whose healing was asked for last: the reply does not name him.
    private Mobile11x11.Player _healing;
    // The currency the healing is paid in and the balance its price leaves, priced before the healing is counted, as the server prices it.
    private Mobile11x11.eCurrency _healingCurrency;
    private long _healingBalance;
    public void HealInjuryRequest(Mobile11x11.Player player)
    {
        // The out parameter writes the currency straight into the field. It is therefore set even
        // when the NONE case below returns without sending.
        int price = Mobile11x11.Globals.Instance.GetPlayerHealingCost(player.InjuryTimeLeft, player.Injury, player.Level, out _healingCurrency);
        // For example, with 500 in the healing currency and a price of 120, the stored balance is
        // 380. It goes negative when the price exceeds the current count.
        _healingBalance = Mobile11x11.Globals.Instance.State.Resources.GetResourceCount(_healingCurrency) - price;
        // These defaults remain for any injury value not listed in the switch, so such values are
        // sent as a free doctor healing.
        selrizo.SpecialistType sType = selrizo.SpecialistType.DOCTOR;
        selrizo.ResourceType resource = selrizo.ResourceType.MONEY;
        // Free healings are spent first; once the staff has none left the same request is charged
        // in money. HealingsUsed is counted locally before the server confirms.
        switch (player.Injury)
        {
            case selrizo.InjuryType.PLAYABLE:
            case selrizo.InjuryType.LIGHT:
                sType = selrizo.SpecialistType.DOCTOR;
                // When HealingsAvailable is 0 or less, HealingsUsed is left unchanged; otherwise
                // one healing is counted straight away.
                if (Mobile11x11.Globals.Instance.State.Staff.Doctors.HealingsAvailable <= 0)
                    resource = selrizo.ResourceType.MONEY;
                else
                    Mobile11x11.Globals.Instance.State.Staff.Doctors.HealingsUsed++;
                break;
            case selrizo.InjuryType.HEAVY:
                sType = selrizo.SpecialistType.SURGEON;
                // Heavy injuries draw on the surgeons' count instead of the doctors'.
                if (Mobile11x11.Globals.Instance.State.Staff.Surgeons.HealingsAvailable <= 0)
                    resource = selrizo.ResourceType.MONEY;
                else
                    Mobile11x11.Globals.Instance.State.Staff.Surgeons.HealingsUsed++;
                break;
            // An uninjured player sends nothing; the request is aborted here.
            case selrizo.InjuryType.NONE:
                Debug.LogError("Heal injury request error - trying to heal player without injury");
                return;
        }

        Debug.Log(string.Format("Heal injury request player id = {0}, Injury = {1}, Stamina = {2}, InjuryTimeLeft = {3}", player.PlayerId, player.Injury, player.Stamina, player.InjuryTimeLeft));
        // The heal_kicker_injury reply first updates the staff healing counts and then calls
        // EndHealing on this stored player with the currency and balance computed above.
        _healing = player;
        _sfs.Send(new ExtensionRequest("heal_kicker_injury", _protocol.HealInjuryRequest(player.PlayerId, sType, resource)));
    }
    /// <summary>
    /// PvP Tournament
    /// </summary>
    public void PvPTournamentQuit()
    {
        // Unsubscribes from the PvP tournament. This is separate from SendPvPTournamenLeave, which
        // uses pvp_tournaments_leave and has its own reply branch.
        _sfs.Send(new ExtensionRequest("pvp_tournament_unsubscribe", _protocol.GetNullDTO()));
    }

    protected override void OnLogin(BaseEvent e)
    {
        base.OnLogin(e);
        // The ping loop starts only after the base login handling. Each successful login starts a
        // new PingServerCoroutine.
        StartCoroutine(PingServerCoroutine());
    }

    protected override void OnLoginError(BaseEvent e)
    {
        // The event is raised before the log and before the base handler runs, so listeners see
        // the failure first.
        EventManager.Instance.callEvent(InGameEvent.SFS_LOGIN_ERROR, e);
        Debug.Log(string.Format("Login failed: Code: {0} --- Message: {1}", e.Params["errorCode"], e.Params["errorMessage"]));

        base.OnLoginError(e);
    }
    /// <summary>
    /// LOGIN
    /// </summary>
    public override void RequestLogin()
    {
        // Login carries no user name or password; identification is put in the protocol payload
        // built with the value 169.
        _sfs.Send(new LoginRequest(string.Empty, string.Empty, _zoneName, _protocol.GetLoginRequest(169)));
    }
    /// <summary>
    /// The client socket is dropped first so nothing further is sent on a dead connection; the UI
    /// branch then depends on whether the app has just returned from the background.
    /// </summary>
    protected override void OnConnectionLost(BaseEvent e)
    {
        base.Disconnect();

        // After a background delay the whole game is rebuilt through ReinitScene instead of
        // offering a reconnect dialog, since in-memory state may no longer match the server.
        if (GameApp.Instance.InBackgroundDelay)
        {
            SceneManager.LoadScene("ReinitScene");
        }
        else
        {
            ReconnectDialog.Show(ReconnectDialog.ReconnectReason.DISCONNECT);
        }

        // The connection-error event is raised on both branches, after the scene load or the
        // dialog call.
        EventManager.Instance.callEvent(InGameEvent.SFS_CONNECTION_ERROR, null);
    }

    protected override void OnConnection(BaseEvent e)
    {
        // On success login is requested right away, but only if the socket still reports connected
        // when the success handler runs.
        if ((bool)e.Params["success"])
        {
            // Logs the session token issued with the connection.
            Debug.Log(string.Format("Connected - {0}", _sfs.SessionToken));
            EventManager.Instance.callEvent(InGameEvent.SFS_CONNECTION_SUCCESS, null);
            if (IsConnected)
            {
                RequestLogin();
            }
        }
        else
        {
            Debug.Log(string.Format("Connection failed: Code: {0} --- Message: {1}", e.Params["errorCode"], e.Params["errorMessage"]));
            // A failed connection is also closed explicitly so the client does not stay half-open
            // before the error event is raised.
            Disconnect();
            EventManager.Instance.callEvent(InGameEvent.SFS_CONNECTION_ERROR, null);
        }
    }

    /// <summary>
    /// SmartFox events queue up until ProcessEvents is called; without this per-frame call none of
    /// the OnConnection/OnLogin handlers above would ever fire.
    /// </summary>
    void Update()
    {
        // The null check covers frames before the SmartFox client exists.
        if (_sfs != null)
            _sfs.ProcessEvents();
    }
    IEnumerator UpdateProfileCoroutine()
    {
        // Sends the full profile every 3 seconds while connected; UpdateProfile itself skips the
        // send until Globals reports it is initialized.
        while (_sfs.IsConnected)
        {
            UpdateProfile();
            yield return new WaitForSeconds(3);
        }
    }
    /// <summary>
    /// Counts pings sent since the last ping reply. It is shared between PingServerCoroutine, which
    /// increments and checks it, and the PingCommand case of OnExtensionResponse, which zeroes it.
    /// </summary>
    int pingCounter = 0;
    protected IEnumerator PingServerCoroutine()
    {
        // The loop ends on its own once the socket closes, so a reconnect has to start a new
        // coroutine; the counter is not cleared when that happens.
        while (_sfs.IsConnected)
        {
            // SendPing and PingCommand come from the base connection class.
            SendPing();
            pingCounter += 1;
            // Example with no replies: the counter reaches 1, 2 and 3 on the sends at 0s, 10s and
            // 20s. The check after the third wait, at about 30s, sees 3 > 2 and disconnects.
            yield return new WaitForSeconds(10);

            // Three unanswered pings trip this check; the ping reply (OnExtensionResponse) zeroes
            // the counter.
            if (pingCounter > 2)
            {
                // Cleared here so that the loop started after a later login begins counting from
                // zero.
                pingCounter = 0;
                Disconnect();
                ReconnectDialog.Show(ReconnectDialog.ReconnectReason.DISCONNECT);
                EventManager.Instance.callEvent(InGameEvent.SFS_CONNECTION_ERROR, null);
            }
        }
    }

    void OnApplicationQuit()
    {
        Disconnect();
    }

    /// <summary>
    ///  common
    /// </summary>
    public void SetMatchId(long id)
    {
        // Overwrites the id read by SendPvPFinish, RequestStartTime, SendInvalidArrangementRequest
        // and the view-time requests; a LINE_UP push writes the same field.
        _data.MatchID = id;
    }

    public void RequestForceChangeBoosters(int count)
    {
        SFSObject res = _protocol.GetCommonInt32(count);
        // Requests that change economy or account state are recorded in the history before
        // sending.
        AddObjectToHistory(res);
        _sfs.Send(new ExtensionRequest("force_change_boosters", res));
    }

    public void UpdateTutoriaStage(string stage)
    {
        // The stage is sent as a string. The reply raises SFS_TUTORIAL_PROGRESS_UPDATE with the
        // returned string.
        SFSObject res = _protocol.GetUpdateTutorialStage(stage);
        AddObjectToHistory(res);
        _sfs.Send(new ExtensionRequest("update_tutorial_progress", res));
    }

    public void SendAllianceInfoRequest(long allianceId)
    {
        // A successful reply goes to Alliance.ProcessAllianceInfo; a failure raises
        // SFS_ALLIANCE_INFO_RECIEVE_ERROR in RequestFailed.
        _sfs.Send(new ExtensionRequest("get_alliance", _protocol.GetCommonInt64(allianceId)));
    }

    public void SendAllianceAdminUpdate()
    {
        // The payload is taken from the protocol's current alliance data; no argument is passed.
        _sfs.Send(new ExtensionRequest("update_alliance", _protocol.GetShortAlliance()));
    }

    public void SendAllianceUpdateRole(long profileId, selrizo.AllianceRole role)
    {
        // The reply raises SFS_ALLIANCE_MEMBER_UPDATED_EVENT, sharing a branch with join
        // approvals.
        _sfs.Send(new ExtensionRequest("update_alliance_role", _protocol.GetProfileRoleUpdate(profileId, role)));
    }

    public void SendAllianceAdminDisband()
    {
        // The reply raises SFS_ALLIANCE_REMOVED_EVENT with the returned Int64 value.
        _sfs.Send(new ExtensionRequest("disband_alliance", _protocol.GetNullDTO()));
    }

    public void SendApproveJoiningToAlliance(long playerId, selrizo.ReplyToJoin result)
    {
        // Approvals and role changes share one reply branch, which raises the member-updated event
        // with the member info.
        _sfs.Send(new ExtensionRequest("approve_joining_to_alliance", _protocol.GetApproveToAlliance(playerId, result)));
    }

    public void SendAllianceJoin(long allianceId)
    {
        // A failure with MAX_MEMBERS_LIMIT or PLAYER_ALREADY_IN_ALLIANCE raises a UI event in
        // RequestFailed; other failure codes are only logged.
        _sfs.Send(new ExtensionRequest("join_to_alliance", _protocol.GetCommonInt64(allianceId)));
    }

    public void ChangeKickerNumber(int old, int current)
    {
        // Sends both the old and the new shirt number in one message.
        _sfs.Send(new ExtensionRequest("change_kicker_number", _protocol.GetChangeNumberMessage(old, current)));
    }

    public void SendRemoveUserFromAlliance(long playerId)
    {
        // The reply raises SFS_ALLIANCE_MEMBER_REMOVED_EVENT with the evicted id.
        _sfs.Send(new ExtensionRequest("evict_alliance_member", _protocol.GetCommonInt64(playerId)));
    }

    public void SendAllianceLeave()
    {
        // The reply is passed to Alliance.AllianceResponseLeave with no data.
        _sfs.Send(new ExtensionRequest("leave_alliance", _protocol.GetNullDTO()));
    }

    public void SendUpdatedTactics(Library11x11.Tactic tactic)
    {
        _sfs.Send(new ExtensionRequest("update_team_tactics", _protocol.GetCurrentTactics(tactic)));
    }

    public void SendUpdatedTeamRoles(List<Library11x11.Footballer> free_kick, List<Library11x11.Footballer> corner, List<Library11x11.Footballer> penalty)
    {
        // Three separate footballer lists, for free kicks, corners and penalties, go into one
        // payload.
        _sfs.Send(new ExtensionRequest("update_team_roles", _protocol.GetCurrentRoles(free_kick, corner, penalty)));
    }

    public void SendTempSeasonRewardConfirmation()
    {
        _sfs.Send(new ExtensionRequest("temp_season_reward", _protocol.GetNullDTO()));
    }

    public void RequestBuySpecialist(selrizo.SpecialistType type)
    {
        _sfs.Send(new ExtensionRequest("purchase_specialist", _protocol.GetBuySpecialistRequest(type)));
    }

    public void RequestBuyTransfer(int id)
    {
        // The reply raises SFS_TRANSFER_BUY_SUCCESS with the purchase data.
        _sfs.Send(new ExtensionRequest("purchase_transfer", _protocol.GetCommonInt32(id)));
    }

    public void RequestBuild(Mobile11x11.Building building, selrizo.BuildType type = selrizo.BuildType.Build, int positionIndex = -1)
    {
        // The building id comes from building.Parm.Id. positionIndex defaults to -1, the only
        // value RequestUpgradeStadium passes.
        SFSObject res = _protocol.GetBuildRequest(building.Parm.Id, type, positionIndex);
        AddObjectToHistory(res);
        _sfs.Send(new ExtensionRequest("build", res));
    }

    public void RequestUpgradeStadium(Mobile11x11.StadiumUpgradeParm upgrade, selrizo.BuildType type = selrizo.BuildType.Build)
    {
        // Stadium upgrades reuse the build command. Success raises BUILDING_SERVER_APPROVE and
        // SFS_BUILD_RESPONSE; failure raises SFS_BUILD_FAILED.
        SFSObject res = _protocol.GetBuildRequest(upgrade.BuildingId, type, -1);
        AddObjectToHistory(res);
        _sfs.Send(new ExtensionRequest("build", res));
    }

    public void RequestProfileCreation()
    {
        SFSObject res = _protocol.GetCreateProfileRequest();
        AddObjectToHistory(res);
        // The create_profile reply refills _profileInfo the same way a profile push does.
        _sfs.Send(new ExtensionRequest("create_profile", res));
    }

    public void RequestLinkAccounts()
    {
        // Linking reuses the create-profile payload; only the extension name differs, as with
        // get_profile below.
        SFSObject res = _protocol.GetCreateProfileRequest();
        AddObjectToHistory(res);
        _sfs.Send(new ExtensionRequest("link_account", res));
    }

    public void GetProfile()
    {
        // Unlike UpdateProfile, this fetch is recorded in the history.
        SFSObject res = _protocol.GetCreateProfileRequest();
        AddObjectToHistory(res);
        _sfs.Send(new ExtensionRequest("get_profile", res));
    }

    public void UpdateProfile()
    {
        // Sends nothing while Globals is not initialised, so calls made before that are dropped
        // without notice.
        if (Mobile11x11.Globals.Instance.Initialized)
        {
            SFSObject res = _protocol.GetDetailedProfileRequest();
            // update_profile is not recorded in the history, unlike the other profile requests.
            _sfs.Send(new ExtensionRequest("update_profile", res));
        }
    }

    public void CompletePayment(string receiptID)
    {
        // The receipt id travels as a string. Success raises the booster payment change and then
        // SFS_COMPLETE_PAYMENT true; failure raises SFS_COMPLETE_PAYMENT false.
        SFSObject res = _protocol.GetCommonStr(receiptID);
        AddObjectToHistory(res);
        _sfs.Send(new ExtensionRequest("complete_payment", res));
    }

    public void RequestBuyChampionshipMatch()
    {
        // The reply resets the current division's next match time and raises
        // SFS_BUY_CHAMPIONSHIP_MATCH.
        _sfs.Send(new ExtensionRequest("buy_championship_match", _protocol.GetNullDTO()));
    }
    public void RequestPvpLeague()
    {
        // The reply raises SFS_PVP_LEAGUE_RESPONSE. An unsolicited pvp_league push raises
        // SFS_PVP_LEAGUE_CHANGE instead.
        _sfs.Send(new ExtensionRequest("get_pvp_league", _protocol.GetNullDTO()));
    }

    /// <summary>
    /// Set only by RequestBoostTraining and cleared after any tutorial_training or boost_training
    /// reply.
    /// </summary>
    private bool _tryBoostTraining = false;

    /// <summary>
    /// Marks that a boost was attempted so a later response handler can tell it apart from a normal
    /// training result.
    /// </summary>
    public void RequestBoostTraining(Mobile11x11.Player player)
    {
        _tryBoostTraining = true;
        _sfs.Send(new ExtensionRequest("boost_training", _protocol.GetCommonInt32(player.PlayerId)));
    }

    public void RequestUpdateKicker(Mobile11x11.Player _player)
    {
        _sfs.Send(new ExtensionRequest("update_kicker", _protocol.GetUpdateKickerRequest(_player)));
    }

    public void RequestUpdateKickerPosition(List<Mobile11x11.Player> _players)
    {
        // Sends the positions of the whole player list in one save_arrangement request.
        _sfs.Send(new ExtensionRequest("save_arrangement", _protocol.SetUpdateKickerPositionRequest(_players)));
    }

    /// <summary>
    /// Defaults to descending order by points, whereas the three list requests below default to
    /// ascending creation date.
    /// </summary>
    public void GetAllianceRatingList(int page = 1, common.SortOrder sOrder = common.SortOrder.DESC, selrizo.AllianceSortProperty sortProp = selrizo.AllianceSortProperty.points)
    {
        // All alliance list requests ask for pages of 20; empty title and id 0 mean no filter.
        _sfs.Send(new ExtensionRequest("get_alliances", _protocol.GetAllianceListRequest(page, sOrder, sortProp, string.Empty, 0L, 20)));
    }

    public void GetAllianceList(int page, common.SortOrder sOrder = common.SortOrder.ASC, selrizo.AllianceSortProperty sortProp = selrizo.AllianceSortProperty.creation_date)
    {
        _sfs.Send(new ExtensionRequest("get_alliances", _protocol.GetAllianceListRequest(page, sOrder, sortProp, string.Empty, 0L, 20)));
    }

    public void GetAllianceListByTitle(int page, string title, common.SortOrder sOrder = common.SortOrder.ASC, selrizo.AllianceSortProperty sortProp = selrizo.AllianceSortProperty.creation_date)
    {
        _sfs.Send(new ExtensionRequest("get_alliances", _protocol.GetAllianceListRequest(page, sOrder, sortProp, title, 0L, 20)));
    }

    public void GetAllianceListById(int page, long id, common.SortOrder sOrder = common.SortOrder.ASC, selrizo.AllianceSortProperty sortProp = selrizo.AllianceSortProperty.creation_date)
    {
        // For example, GetAllianceListById(2, 57) asks for page 2, filtered by id 57 with an empty
        // title, in pages of 20.
        _sfs.Send(new ExtensionRequest("get_alliances", _protocol.GetAllianceListRequest(page, sOrder, sortProp, string.Empty, id, 20)));
    }

    public void SetCommonInfoRequest(string display_name, selrizo.Tshirt tshirt = null, int country_id = -1, string language = null)
    {
        // A null tshirt, a country id of -1 and a null language are passed to the protocol
        // unchanged.
        _sfs.Send(new ExtensionRequest("update_common_info", _protocol.GetCommonInfo(display_name, tshirt, country_id, language)));
    }
    public void ChangeNameAndCountry(string display_name, int country_id)
    {
        // Uses the same payload as SetCommonInfoRequest with tshirt and language null, but under
        // purchase_nickname; success raises SFS_CHANGE_NAME_OK.
        _sfs.Send(new ExtensionRequest("purchase_nickname", _protocol.GetCommonInfo(display_name, null, country_id, null)));
    }
    //////QUEST
    public void GenerateDailyQuestsRequest()
    {
        // The reply replaces the daily quests and raises QUESTS_RESET.
        _sfs.Send(new ExtensionRequest("generate_daily_quests", _protocol.GetNullDTO()));
    }

    public void RewardQuestRequest(int questId)
    {
        // Sends only the quest id; the response switch has no reward_quest case.
        _sfs.Send(new ExtensionRequest("reward_quest", _protocol.GetCommonInt32(questId)));
    }

    public void BuyQuestRequest()
    {
        // Quest state is marked stale so the UI waits for the server to send the updated quests.
        Mobile11x11.Globals.Instance.State.Quests.QuestsUpdated = false;
        _sfs.Send(new ExtensionRequest("purchase_quest", _protocol.GetNullDTO()));
    }

    public void SaveKit(Mobile11x11.KitInfo kit)
    {
        // A null display name is passed so only the kit, country and language are updated.
        SetCommonInfoRequest(null, kit.GetRequestShirt(), Mobile11x11.Globals.Instance.State.Team.CountryID, Localization.Language.ToString());
    }

    public void UpdateArrangement(int schema_type, List<Library11x11.Positions> positions)
    {
        _sfs.Send(new ExtensionRequest("update_team_arrangement", _protocol.GeArrangement(schema_type, positions)));
    }


    public void SendViewPvPTime(selrizo.pvp.PvPState timeNum)
    {
        Debug.Log("Send view_pvp_time " + timeNum.ToString());
        // Replies to both view_pvp_time and end_view_pvp_time raise PVP_OPPONENT_READY.
        _sfs.Send(new ExtensionRequest("view_pvp_time", _protocol.GetPvPTimeView(_data.MatchID, timeNum)));
    }

    public void SendPvPTournamenJoin(int id)
    {
        _sfs.Send(new ExtensionRequest("pvp_tournaments_join", _protocol.GetPvPTournamenJoinObj(id)));
    }
    public void SendPvPTournamenLeave()
    {
        _sfs.Send(new ExtensionRequest("pvp_tournaments_leave", _protocol.GetPvPTournamenLeaveObj()));
    }
    public void SendPvPTournamenSkipCooldown(int id)
    {
        _sfs.Send(new ExtensionRequest("pvp_tournament_cooldown", _protocol.GetPvPTournamenSkipCooldownObj(id)));
    }
    public void SendPvPTournamenList()
    {
        _sfs.Send(new ExtensionRequest("pvp_tournaments_list", _protocol.GetPvPTournamenListObj()));
    }
    public void SendPvPTournamenSchedule()
    {
        // The schedule request reuses the tournament-list payload under its own command name.
        _sfs.Send(new ExtensionRequest("debug_pvp_tournaments_schedule", _protocol.GetPvPTournamenListObj()));
    }
    public void ConfirmPvPNotification()
    {
        _sfs.Send(new ExtensionRequest("pvp_tournament_reset_backlog", _protocol.GetNullDTO()));
    }
    public void GetPvPTournamentState()
    {
        _sfs.Send(new ExtensionRequest("pvp_tournament_get_state", _protocol.GetNullDTO()));
    }
    public void SendEndViewPvPTime(selrizo.pvp.PvPState timeNum)
    {
        Debug.Log(" SendEndViewPvPTime = " + timeNum.ToString());
        _sfs.Send(new ExtensionRequest("end_view_pvp_time", _protocol.GetPvPTimeView(_data.MatchID, timeNum)));
    }

    public void SendRestoreMatch()
    {
        // The id comes from the restore state, not from _data.MatchID. The reply stores the
        // restore data back into that same state.
        long id = Mobile11x11.Globals.Instance.State.MatchRestore.RestoreMatchID;
        Debug.Log("<color=red> SendRestoreMatch with id = " + id + "</color>");
        _sfs.Send(new ExtensionRequest("restore_pvp_match", _protocol.GetCommonInt64(id)));
    }

    public void SendAppsFlyerData(string conversionData)
    {
        Debug.Log(" SendAppsFlyerData = " + conversionData);
        // The conversion data is sent as a single plain string.
        _sfs.Send(new ExtensionRequest("apps_flyer_ads", _protocol.GetCommonStr(conversionData)));
    }
    /// <summary>
    /// Replies and pushes of the zone's extension: each command's message (under "b") goes to its
    /// handler or is raised as its event. A reply comes under its request's command, and so does a
    /// push that tells other users of the same change; the other pushes are profile, kick, income,
    /// boosters, subscription, quests, quest_stamina_refresh, pvp_league, pvp_season,
    /// pvp_season_end, pvp_prepare_team, pvp_tech_result, pvp_tournament_match, pvp_tournament_start,
    /// alliance_anticipant, alliance_anticipant_removed and alliance_level.
    /// </summary>
    protected override void OnExtensionResponse(BaseEvent e)
    {
        // The base handler runs before the status check, so it also sees failed replies.
        base.OnExtensionResponse(e);
        string cmd = (string)e.Params["cmd"];
        SFSObject p = (SFSObject)e.Params["params"];
        // DecodeResponse reads the status code. A code other than Ok stops here, so none of the
        // branches below receive a failed reply.
        var ret = _protocol.DecodeResponse(p);
        if (ret.Code != common.RequestErrorCode.Ok)
        {
            RequestFailed(cmd, ret);
            return;
        }
        Mobile11x11.GameState state = Mobile11x11.Globals.Instance.State;
        switch (cmd)
        {
            case "profile":
            case "link_account":
            case "create_profile":
            case "get_profile":
                // A profile push and three different replies share this path: each refills
                // _profileInfo in place and raises its Profile.
                _profileInfo.Init(_protocol.UnpackData<selrizo.Profile>(p));
                Raise(InGameEvent.SFS_PROFILE_RECIEVED, _profileInfo.Profile);
                break;
            case PingCommand:
                // Any ping reply resets the missed-ping counter before the server time is taken
                // from it.
                pingCounter = 0;
                var ping = _protocol.UnpackData<common.PingResponse>(p);
                Mobile11x11.Globals.Instance.TimeInfo.SetServerTimeFromPing(ping);
                Raise(InGameEvent.PING_RECIEVED, ping);
                break;
            case "kick": Raise(InGameEvent.SFS_USER_KICKED, _protocol.UnpackData<common.KickEvent>(p)); break;
            // Income is stored on a static field of MainGUI rather than raised as an event.
            case "income": MainGUI.incomeFromAdmin = _protocol.UnpackData<selrizo.Income>(p); break;
            case "update_tutorial_progress": Raise(InGameEvent.SFS_TUTORIAL_PROGRESS_UPDATE, _protocol.UnpackData<common.Str>(p)); break;
            case "purchase_nickname": Raise(InGameEvent.SFS_CHANGE_NAME_OK, null); break;
            case "complete_payment":
                Raise(InGameEvent.SFS_BOOSTER_PAYMENT_CHANGE, _protocol.UnpackData<selrizo.PaymentBoostersChange>(p));
                Raise(InGameEvent.SFS_COMPLETE_PAYMENT, true);
                break;
            case "subscription": Raise(InGameEvent.SFS_SUBSCRIPTION_BOUGHT, _protocol.UnpackData<selrizo.PaymentBoostersChange>(p)); break;
            case "boosters": Raise(InGameEvent.SFS_BOOSTER_CHANGE, _protocol.UnpackData<selrizo.BoostersChange>(p)); break;
            case "exchange_boosters":
                Raise(InGameEvent.SFS_BOOSTER_CHANGE, _protocol.UnpackData<selrizo.BoostersChange>(p));
                Raise(InGameEvent.BOOSTER_EXCHANGE_SUCCESS, null);
                break;
            case "build":
                Raise(InGameEvent.BUILDING_SERVER_APPROVE, null);
                Raise(InGameEvent.SFS_BUILD_RESPONSE, _protocol.UnpackData<selrizo.LevelUpResponse>(p));
                break;
            case "get_building_resource": Raise(InGameEvent.SFS_GET_RESOURCES, _protocol.UnpackData<selrizo.WithdrawBuildingResource>(p)); break;
            case "purchase_specialist": Raise(InGameEvent.SFS_BUY_SPECIALIST, _protocol.UnpackData<selrizo.PurchaseSpecialist>(p)); break;
            case "generate_team": Raise(InGameEvent.SFS_TEAM_GENERATED, _protocol.UnpackData<selrizo.InitialTeam>(p)); break;
            case "update_kickers": Mobile11x11.Globals.Instance.UpdateKickersFromResponse(_protocol.UnpackData<selrizo.InjuryKickersResponse>(p)); break;
            case "refresh_team_stamina": Raise(InGameEvent.SFS_TEAM_STAMINA_REFRESH, null); break;
            case "quest_stamina_refresh": Raise(InGameEvent.SFS_QUEST_STAMINA_REFRESH, null); break;
            case "training": Mobile11x11.Globals.Instance.TrainPlayer(_protocol.UnpackData<selrizo.LevelUpResponse>(p)); break;
            case "tutorial_training":
            case "boost_training":
                var trained = _protocol.UnpackData<selrizo.Kicker>(p);
                // The returned kicker id has to belong to a team member, because List.Find returns
                // null when no element matches.
                TeamPlayer(trained.id).EndTraining(trained, _tryBoostTraining);
                // Cleared after use so that a later tutorial training is not treated as a boost.
                _tryBoostTraining = false;
                break;
            case "sell_kicker": Raise(InGameEvent.SFS_PLAYER_SELL_CONFIRM, _protocol.UnpackData<selrizo.SellKickerResponse>(p)); break;
            case "heal_kicker_injury":
                state.Staff.UpdateHealingsData(_protocol.UnpackData<selrizo.HealInjuryResponse>(p));
                // EndHealing receives the currency and balance captured when the request was sent,
                // not values from the reply.
                _healing.EndHealing(_healingCurrency, _healingBalance);
                break;
            case "mc_start": Mobile11x11.Globals.Instance.MasterclassTrainPlayer(_protocol.UnpackData<selrizo.MasterClassStartResponse>(p)); break;
            // The boost reply carries only the player id, as an Int32.
            case "mc_boost": TeamPlayer(_protocol.UnpackData<common.Int32>(p).value).BoostMasterClassTraining(); break;
            case "mc_result":
                var result = _protocol.UnpackData<selrizo.MasterClassResult>(p);
                TeamPlayer(result.kicker_id).SetMasterClassResult(result);
                break;
            case "mc_complete":
                var completed = _protocol.UnpackData<selrizo.Kicker>(p);
                TeamPlayer(completed.id).EndMasterClassTraining(completed);
                break;
            case "init_transfers":
            case "generate_transfers":
                Raise(InGameEvent.SFS_TRANSFER_GENERATED, _protocol.UnpackData<selrizo.Transfer>(p));
                break;
            case "purchase_transfer": Raise(InGameEvent.SFS_TRANSFER_BUY_SUCCESS, _protocol.UnpackData<selrizo.PurchaseKicker>(p)); break;
            case "generate_championship_schedule":
                state.Championship.Update(_protocol.UnpackData<selrizo.Championship>(p));
                Raise(InGameEvent.SFS_CHAMPIONSHIP_DIVISION_SCHEDULED, null);
                break;
            case "buy_championship_match":
                state.Championship.CurrentDivision.ResetNextMatchTime();
                Raise(InGameEvent.SFS_BUY_CHAMPIONSHIP_MATCH, null);
                break;
            case "complete_championship_tour":
                selrizo.CompleteChampionshipTourResponse tour = _protocol.UnpackData<selrizo.CompleteChampionshipTourResponse>(p);
                // The championship is updated from the tour reply before the reward deltas are
                // credited.
                state.Championship.Update(tour.championship);
                // What the tour paid (after the last, with the season's place prize), as the season reward is credited.
                state.Resources.AddResourceCount(Mobile11x11.eCurrency.E_BOOST, tour.reward.boosters.delta)
                    .AddResourceCount(Mobile11x11.eCurrency.E_MONEY, tour.reward.money.delta)
                    .AddResourceCount(Mobile11x11.eCurrency.E_XP, tour.reward.xp.delta)
                    .AddResourceCount(Mobile11x11.eCurrency.E_MANAGER_XP, tour.reward.manager_xp.delta);
                Raise(InGameEvent.SFS_CHAMPIONSHIP_TOUR_COMPLETED, tour);
                break;
            case "join_pvp":
            case "start_pvp_time":
                // Replies to join_pvp and start_pvp_time and the tournament-match push all go
                // through PvPReadyEvent, which decodes the status again itself.
                PvPReadyEvent(p, Mobile11x11.ePvPMatchType.League);
                break;
            case "pvp_tournament_match": PvPReadyEvent(p, Mobile11x11.ePvPMatchType.Tournament); break;
            case "view_pvp_time":
            case "end_view_pvp_time":
                Raise(InGameEvent.PVP_OPPONENT_READY, null);
                break;
            case "pvp_prepare_team": Raise(InGameEvent.SFS_PVP_PREPARE_TEAM_EVENT, _protocol.UnpackData<common.Int64>(p).value); break;
            case "pvp_tech_result": Raise(InGameEvent.PVP_OPPONENT_TECH_WIN_LOST, _protocol.UnpackData<common.Bool>(p).value); break;
            case "restore_pvp_match": state.MatchRestore.SetRestoreMatch(_protocol.UnpackData<selrizo.pvp.MatchRestore>(p)); break;
            case "season_reward": Raise(InGameEvent.SFS_PVP_SEASON_REWARD_RECEIVED, _protocol.UnpackData<selrizo.pvp.SeasonReward>(p)); break;
            case "get_pvp_league": Raise(InGameEvent.SFS_PVP_LEAGUE_RESPONSE, _protocol.UnpackData<selrizo.pvp.PvPLeague>(p)); break;
            case "pvp_league": Raise(InGameEvent.SFS_PVP_LEAGUE_CHANGE, _protocol.UnpackData<selrizo.pvp.PvPLeague>(p)); break;
            case "pvp_season": Raise(InGameEvent.SFS_PVP_SEASON_ASSIGN, _protocol.UnpackData<selrizo.pvp.PvpSeason>(p)); break;
            case "pvp_season_end": Raise(InGameEvent.SFS_PVP_SEASON_END, null); break;
            case "pvp_tournaments_list": state.PvPTournamentManager.UpdateTournamentListData(_protocol.UnpackData<selrizo.pvp.WaitingPvPTournaments>(p)); break;
            case "pvp_tournaments_join": state.PvPTournamentManager.OnJoinTournament(_protocol.UnpackData<common.Int32>(p).value); break;
            case "pvp_tournaments_leave": state.PvPTournamentManager.OnLeaveTournament(); break;
            case "pvp_tournament_cooldown": state.PvPTournamentManager.OnSkipCooldown(_protocol.UnpackData<common.Int32>(p).value); break;
            case "pvp_tournament_get_state": state.PvPTournamentManager.OnGetPvPTournamentUserState(_protocol.UnpackData<selrizo.pvp.PvPTournamentSchedule>(p)); break;
            case "debug_pvp_tournaments_schedule": state.PvPTournamentManager.UpdateTournamentScheduleData(_protocol.UnpackData<selrizo.pvp.PvPTournamentSchedule>(p)); break;
            case "pvp_tournament_start": state.PvPTournamentManager.OnTournamentStart(_protocol.UnpackData<selrizo.pvp.PvPTournamentSchedule>(p)); break;
            case "chat":
            case "give_ads":
                var message = _protocol.UnpackData<selrizo.ChatMessage>(p);
                // PVP-typed messages go to the PvP event; every other type, alliance ads included,
                // goes to the chat event.
                Raise(message.type == selrizo.ChatMessageType.PVP ? InGameEvent.PVP_MESSAGE_RECIEVED : InGameEvent.CHAT_MESSAGE_RECIEVED, message);
                break;
            case "create_alliance": state.Alliance.InitAlliance(_protocol.UnpackData<selrizo.FullAllianceInfo>(p)); break;
            case "get_alliances": state.Alliance.UpdateAllianceList(_protocol.UnpackData<selrizo.AllianceList>(p)); break;
            case "get_alliance": state.Alliance.ProcessAllianceInfo(_protocol.UnpackData<selrizo.FullAllianceInfo>(p)); break;
            case "join_to_alliance": state.Alliance.AllianceResponseJoinRequest(_protocol.UnpackData<selrizo.JoinToAllianceResponse>(p)); break;
            case "leave_alliance": state.Alliance.AllianceResponseLeave(); break;
            case "update_alliance": Raise(InGameEvent.SFS_ALLIANCE_UPDATED_EVENT, _protocol.UnpackData<selrizo.Alliance>(p)); break;
            case "alliance_level": Raise(InGameEvent.ALLIANCE_LEVEL_UPDATE_EVENT, _protocol.UnpackData<selrizo.Alliance>(p)); break;
            case "disband_alliance": Raise(InGameEvent.SFS_ALLIANCE_REMOVED_EVENT, _protocol.UnpackData<common.Int64>(p).value); break;
            case "approve_joining_to_alliance":
            case "update_alliance_role":
                Raise(InGameEvent.SFS_ALLIANCE_MEMBER_UPDATED_EVENT, _protocol.UnpackData<selrizo.AllianceMemberInfo>(p));
                break;
            case "evict_alliance_member": Raise(InGameEvent.SFS_ALLIANCE_MEMBER_REMOVED_EVENT, _protocol.UnpackData<common.Int64>(p).value); break;
            case "alliance_anticipant": state.Alliance.AddAllianceAnticipant(_protocol.UnpackData<selrizo.AllianceAnticipantInfo>(p)); break;
            case "alliance_anticipant_removed": state.Alliance.RemoveAllianceAnticipant(_protocol.UnpackData<common.Int64>(p).value); break;
            case "purchase_quest": state.Quests.OnPurchaseQuest(_protocol.UnpackData<selrizo.PurchaseQuest>(p)); break;
            case "generate_daily_quests":
                state.Quests.UpdateDailyQuests(_protocol.UnpackData<selrizo.Quests>(p));
                Raise(InGameEvent.QUESTS_RESET, null);
                break;
            case "quests":
                // The quests done by this push are shown, and the quests' screens and badges recount.
                List<Mobile11x11.Quest> done = state.Quests.ActiveDailyQuests.FindAll(q => q.Completed);
                done.AddRange(state.Quests.ActiveAchievementQuests.FindAll(q => q.Completed));
                state.Quests.UpdateAllQuests(_protocol.UnpackData<selrizo.Quests>(p));
                // For example, if daily quest A was already complete and B completes in this push,
                // done holds A and now holds only B, so one QUEST_COMPLETE is raised. This assumes
                // the same Quest objects stay in the lists.
                List<Mobile11x11.Quest> now = state.Quests.ActiveDailyQuests.FindAll(q => q.Completed && !done.Contains(q));
                now.AddRange(state.Quests.ActiveAchievementQuests.FindAll(q => q.Completed && !done.Contains(q)));
                now.ForEach(q => Raise(InGameEvent.QUEST_COMPLETE, q));
                // Raised once after all the completion events, even when nothing new was
                // completed.
                Raise(InGameEvent.QUEST_UPDATE, null);
                break;
        }
    }

    /// <summary>
    /// A refused request: the commands whose callers wait for an answer hear of the failure.
    /// </summary>
    private void RequestFailed(string cmd, SFSProtocolResponse ret)
    {
        // Every failure is logged first. Commands not listed below raise no event, so their
        // callers get no further signal.
        SFSLogError(string.Format("{0} failed: {1} {2}", cmd, ret.Code, ret.Message));
        switch (cmd)
        {
            case "build": Raise(InGameEvent.SFS_BUILD_FAILED, ret); break;
            case "complete_payment": Raise(InGameEvent.SFS_COMPLETE_PAYMENT, false); break;
            case "get_alliance": Raise(InGameEvent.SFS_ALLIANCE_INFO_RECIEVE_ERROR, ret); break;
            case "join_to_alliance":
                // The codes are compared as ints because the alliance errors are a separate enum
                // from RequestErrorCode. Other join errors raise nothing.
                if ((int)ret.Code == (int)selrizo.AllianceError.MAX_MEMBERS_LIMIT)
                    Raise(InGameEvent.UI_MAX_MEMBERS_LIMIT, ret);
                else if ((int)ret.Code == (int)selrizo.AllianceError.PLAYER_ALREADY_IN_ALLIANCE)
                    Raise(InGameEvent.UI_PLAYER_ALREADY_IN_ALLIANCE, ret);
                break;
        }
    }

    /// <summary>
    /// Shorthand for EventManager.Instance.callEvent, used by the response handlers.
    /// </summary>
    private static void Raise(InGameEvent evt, object content)
    {
        EventManager.Instance.callEvent(evt, content);
    }

    private static Mobile11x11.Player TeamPlayer(int id)
    {
        // A linear search of the team list by PlayerId; it returns null when no player matches.
        return Mobile11x11.Globals.Instance.State.Team.TeamList.Find(p => p.PlayerId == id);
    }

    /// <summary>
    /// Handles a server push for a PvP match; typeMatch picks which listener gets a found match,
    /// League or tournament.
    /// </summary>
    private void PvPReadyEvent(SFSObject eparams, Mobile11x11.ePvPMatchType typeMatch)
    {
        selrizo.pvp.PvPTimeOrder param = null;
        // The status is read again from the same object, independently of the check made in
        // OnExtensionResponse.
        var ret = _protocol.DecodeResponse(eparams);

        if (ret.Code == common.RequestErrorCode.Ok)
        {
            // The match order travels as a protobuf payload under key "b"; it is read only when
            // the response code is Ok.
            using (MemoryStream ms = new MemoryStream(eparams.GetByteArray("b").Bytes))
            {
                //Тут меняется объект
                param = new SFSSerializer().Deserialize(ms, param, typeof(selrizo.pvp.PvPTimeOrder)) as selrizo.pvp.PvPTimeOrder;
            }
            Debug.Log(string.Format("<PVP {0} Ready Event>:{1}", typeMatch.ToString(), param.state));
            Debug.Log(string.Format("<PVP {0} MatchID> {1}", typeMatch.ToString(), param.match_id));
            // Whichever side of the pairing is not the local user is stored as the opponent; if
            // both ids matched, the second profile would be taken.
            if (param.first.profile_id != UserData.UserID)
                _privateUserID = param.first.profile_id;
            else
                _privateUserID = param.second.profile_id;

            // Only the ready state assigns a new match id; every other state is forwarded as a
            // time-generation event for the match already in progress.
            switch (param.state)
            {
                case selrizo.pvp.PvPState.LINE_UP:
                    _data.MatchID = param.match_id;
                    Debug.Log(string.Format("<PVP {0} Ready Event>: {1} - {2}", typeMatch.ToString(), param.first.name, param.second.name));
                    //слушать нужно будет и в main menu, и в other scenes, так что тут отдельно
                    if (typeMatch == Mobile11x11.ePvPMatchType.League)
                        EventManager.Instance.callEvent(InGameEvent.PVP_MATCH_WAS_FOUND, param);
                    else
                        Mobile11x11.Globals.Instance.State.PvPTournamentManager.OnPvPMatchEvent(param, true);

                    // Opponent lineup is set after the listeners are notified and after MatchID is
                    // stored.
                    Mobile11x11.Globals.Instance.State.CurrentMatch.SetOpponentTop11();
                    break;
                default:
                    Debug.Log(string.Format("<PVP {0}  Ready Event>[PVP_GENERATE_TIME]", typeMatch.ToString()));
                    // GENERATE_TIME carries the whole PvPTimeOrder, so listeners read the state
                    // from it themselves.
                    EventManager.Instance.callEvent(InGameEvent.GENERATE_TIME, param);
                    break;
            }
        }
        else
        {
            // Logs the failure code and message together with the match type.
            Debug.Log(string.Format("PVP {0} Event>: {1} - {2}", typeMatch.ToString(), ret.Code, ret.Message));
        }
    }
    public static void SFSLog(string str)
    {
        // All three loggers wrap the text in the same colour tag, so these connection messages
        // share one look in the console.
        Debug.Log(str.Colored("#006400"));
    }
    public static void SFSLogWarning(string str)
    {
        Debug.LogWarning(str.Colored("#006400"));
    }
    public static void SFSLogError(string str)
    {
        Debug.LogError(str.Colored("#006400"));
    }

}
