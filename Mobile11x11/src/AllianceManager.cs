/*
 * Keeps the player's own alliance (Local) and the last viewed other alliance (Remote) in step with
 * the server. Outgoing actions are passed to the SFSllxll singleton. Server data comes back
 * through the public response methods or through the four server events subscribed in Init. Each
 * handler updates the models and then raises InGameEvent notifications for the UI. Local.ID is the
 * key shared state: incoming alliance records are routed to Local or Remote by comparing against
 * it, and ResetAllianceInfo zeroes it when the player leaves, is kicked or the alliance is
 * disbanded.
 */
using System;
using System.Collections.Generic;
using selrizo;
using UnityEngine;

public class AllianceManager
{
    public static TimeSpan TIME_TO_UPDATE = new TimeSpan(19, 00, 00);

    public AllianceManager()
    {
        Local              = new AllianceInfo();
        Remote             = new AllianceInfo();
        LastListAlliances  = new List<AllianceInfo>();
        IsInfoRequested    = false;
        // Subscribing in the constructor means the instance handles server member and alliance
        // events from the moment it exists.
        Init();
    }

    public eAllianceRoles Role             { get; set; }
    public AllianceInfo         Local              { get; set; }
    public AllianceInfo         Remote             { get; set; }
    public List<AllianceInfo>   LastListAlliances  { get; set; }
    public bool                 IsInfoRequested    { get; set; }

    public void Init()
    {
        EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_MEMBER_UPDATED_EVENT, MemberUpdated);
        EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_MEMBER_REMOVED_EVENT, MemberRemoved);
        EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_UPDATED_EVENT, AllianceUpdated);
        EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_REMOVED_EVENT, AllianceRemoved);
    }

    /// <summary>
    /// Only the ID and the owner role are set here; the rest of Local stays as it is until a full
    /// info record is processed.
    /// </summary>
    public void InitAlliance(FullAllianceInfo info)
    {
        Local.ID = info.alliance.aliance_id;
        Role = eAllianceRoles.E_OWNER;

        EventManager.Instance.callEvent(InGameEvent.SFS_ALLIANCE_WAS_CREATED, null);
    }

    public void ProcessAllianceInfo(FullAllianceInfo fullInfo)
    {
        // Routing depends on Local.ID: while it is 0 (no alliance), every full record with a
        // nonzero id goes to Remote.
        if (fullInfo.alliance.aliance_id == Local.ID)
        {
            Debug.Log("SFS_LOCAL_ALLIANCE_INFO_WAS_RECIEVED");
            Local.InitFromProtocol(fullInfo);

            EventManager.Instance.callEvent(InGameEvent.SFS_LOCAL_ALLIANCE_INFO_WAS_RECIEVED, null);
            // Set only once local info has arrived, and cleared again by ResetAllianceInfo.
            IsInfoRequested = true;
        }
        else
        {
            Debug.Log("SFS_ALLIANCE_INFO_WAS_RECIEVED");
            Remote.InitFromProtocol(fullInfo);

            EventManager.Instance.callEvent(InGameEvent.SFS_ALLIANCE_INFO_WAS_RECIEVED, null);
        }
    }

    public void InitFromProfile(DetailedProfile profile)
    {
        // A null alliance block and a zero alliance id both leave Local and Role unchanged;
        // neither branch resets anything.
        if (profile.club_info.profile_alliance != null)
        {
            if (profile.club_info.profile_alliance.alliance_id != 0)
            {
                ProfileAlliance info = profile.club_info.profile_alliance;
                Local.ID = info.alliance_id;
                // This flag lets MemberUpdated detect later that the pending request was accepted.
                Local.WaitingForApprove = profile.club_info.profile_alliance.wait_for_approval;
                Debug.Log(string.Format("profile_alliance.alliance_id = {0} waiting for approve{1}", Local.ID, Local.WaitingForApprove));
                Role = CommonUserInfo.RoleServerToLocal(info.role);
                Debug.Log(string.Format("Role = {0}", Role));
            }
            else
            {
                Debug.Log("You are not in Alliance!");
            }
        }
    }

    public void SendAdsMessage(string message)
    {
        SFSllxll.Instance.SendServerAllianceAdMessage(message);
    }
    public void JoinToAlliance(long id)
    {
        SFSllxll.Instance.SendAllianceJoin(id);
    }

    public void LeaveFromAlliance()
    {
        SFSllxll.Instance.SendAllianceLeave();
    }

    public void UpdateLocalAlliance()
    {
        SFSllxll.Instance.SendAllianceAdminUpdate();
    }

    public void DisbandLocalAlliance()
    {
        SFSllxll.Instance.SendAllianceAdminDisband();
    }

    /// <summary>
    /// The reply arrives through ProcessAllianceInfo, which recognizes it as local by matching
    /// Local.ID.
    /// </summary>
    public void RequestLocalAllianceInfo()
    {
        SFSllxll.Instance.SendAllianceInfoRequest(Local.ID);
    }

    public void RequestRemoteAllianceInfo(long id)
    {
        SFSllxll.Instance.SendAllianceInfoRequest(id);
    }

    public void ApproveJoining(long userId, ReplyToJoin result)
    {
        SFSllxll.Instance.SendApproveJoiningToAlliance(userId, result);
    }

    public void RemoveUserFromAlliance(long id)
    {
        SFSllxll.Instance.SendRemoveUserFromAlliance(id);
    }

    public void UpdateRole(long userId, eAllianceRoles role)
    {
        // Local roles without a server equivalent, such as E_ANTICIPANT, are sent as A_MEMEBER by
        // RoleLocalToServer.
        AllianceRole newRole = CommonUserInfo.RoleLocalToServer(role);
        SFSllxll.Instance.SendAllianceUpdateRole(userId, newRole);
    }

    protected virtual void MemberUpdated(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        // Member updates are ignored while no alliance is loaded, that is while Local.ID is not
        // positive.
        if (!Local.IsInited)
            return;

        var memberInfo = callEventArgs.Content as AllianceMemberInfo;

        CommonUserInfo info = Local.Members.Find(ui => ui.PlayerId == memberInfo.player_id);

        // Unknown player: for example, a user waiting in Anticipants is sent as a member, so they
        // are added to Members, removed from Anticipants, and if it is the current user the
        // pending-approval flag is cleared and an acceptance event fires.
        if (info == null)
        {
            info = new CommonUserInfo();
            info.InitFromMemberInfo(memberInfo);

            Local.Members.Add(info);

            if (Local.WaitingForApprove && info.PlayerId == SFSllxll.Instance.UserData.UserID)
            {
                Local.WaitingForApprove = false;
                EventManager.Instance.callEvent(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, null);
            }

            CommonUserInfo anticipant = Local.Anticipants.Find(i => i.PlayerId == memberInfo.player_id);

            if (anticipant != null)
            {
                Local.Anticipants.Remove(anticipant);
                EventManager.Instance.callEvent(InGameEvent.UI_ALLIANCE_ANTICIPANT_REMOVED, anticipant);
            }

            EventManager.Instance.callEvent(InGameEvent.UI_ALLIANCE_MEMBER_ADDED, info);
        }
        else
        {
            // A known member is refreshed in place; if it is the current user, Role is derived
            // again from the server role so the manager's role matches.
            info.InitFromMemberInfo(memberInfo);
            if (info.PlayerId == SFSllxll.Instance.UserData.UserID)
            {
                Role = CommonUserInfo.RoleServerToLocal(memberInfo.role);
                EventManager.Instance.callEvent(InGameEvent.SFS_MY_ALLIANCE_ROLE_UPDATED_EVENT, CommonUserInfo.RoleServerToLocal(memberInfo.role));
            }
        }

        // The general refresh event fires for both new and existing members.
        EventManager.Instance.callEvent(InGameEvent.UI_ALLIANCE_MEBMERS_UPDATE, null);
    }

    protected virtual void MemberRemoved(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        // Content is expected to be a boxed long, since the unboxing cast needs that exact type.
        long memberId = (long)callEventArgs.Content;

        // The current user's removal resets the whole local alliance; any other id is looked up in
        // both lists, because it may be a member or an anticipant.
        if (memberId == SFSllxll.Instance.UserData.UserID)
        {
            ResetAllianceInfo();
            EventManager.Instance.callEvent(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, null);
        }
        else
        {
            CommonUserInfo info = Local.Members.Find(ui => ui.PlayerId == memberId);

            if (info != null)
            {
                Local.Members.Remove(info);
                EventManager.Instance.callEvent(InGameEvent.UI_ALLIANCE_MEMBER_REMOVED, info);
            }

            info = Local.Anticipants.Find(ui => ui.PlayerId == memberId);

            if (info != null)
            {
                Local.Anticipants.Remove(info);
                EventManager.Instance.callEvent(InGameEvent.UI_ALLIANCE_ANTICIPANT_REMOVED, info);
            }
        }
    }

    protected virtual void AllianceUpdated(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        Alliance alliance = callEventArgs.Content as Alliance;

        // Updates for any other alliance are ignored here, and Remote is not touched.
        if (alliance.aliance_id == Local.ID)
        {
            Local.UpdateFromProtocol(alliance);
            EventManager.Instance.callEvent(InGameEvent.UI_ALLIANCE_UPDATED, null);
        }
    }

    protected virtual void AllianceRemoved(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        long allianceId = (long)callEventArgs.Content;

        // Only the disbanding of the player's own alliance triggers a reset.
        if (allianceId == Local.ID)
        {
            ResetAllianceInfo();
            EventManager.Instance.callEvent(InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED, null);
        }
    }

    public void UpdateAllianceList(AllianceList list)
    {
        // Each entry is built with the short init, so its Members and Anticipants lists are empty.
        LastListAlliances.Clear();
        foreach (Alliance a in list.alliances)
        {
            AllianceInfo info = new AllianceInfo();
            info.InitShortFromProtocol(a);
            LastListAlliances.Add(info);
        }

        EventManager.Instance.callEvent(InGameEvent.SFS_ALLIANCE_LIST_WAS_RECIEVED, null);
    }

    public void AllianceResponseJoinRequest(JoinToAllianceResponse resp)
    {
        // Local.ID is set even while approval is pending, so IsInited turns true and MemberUpdated
        // can later see the player's own member record and report acceptance.
        Local.ID = resp.alliace_id;
        Local.WaitingForApprove = resp.need_to_approval;

        if (resp.need_to_approval)
        {
            EventManager.Instance.callEvent(InGameEvent.UI_YOU_WAITING_TO_APPROVE, null);
        }
        else
        {
            EventManager.Instance.callEvent(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, null);
        }
    }

    public void AllianceResponseLeave()
    {
        ResetAllianceInfo();
        EventManager.Instance.callEvent(InGameEvent.UI_YOU_LEAVE_ALLIANCE, null);
    }

    public void AddAllianceAnticipant(AllianceAnticipantInfo anticipant)
    {
        var info = new CommonUserInfo();
        info.InitFromAniticipantInfo(anticipant);

        // A player already listed as an anticipant is not added again and raises no event.
        if (Local.Anticipants.Find(i => i.PlayerId == info.PlayerId) == null)
        {
            Local.Anticipants.Add(info);
            EventManager.Instance.callEvent(InGameEvent.UI_ALLIANCE_ANTICIPANT_ADDED, info);
        }
    }

    public void RemoveAllianceAnticipant(long id)
    {
        // When the current user's anticipant entry is removed, it is handled like a kick: local
        // state is reset and the kicked event fires.
        if (id == SFSllxll.Instance.UserData.UserID)
        {
            ResetAllianceInfo();
            EventManager.Instance.callEvent(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, null);
        }
        else
        {
            CommonUserInfo anticipant = Local.Anticipants.Find(i => i.PlayerId == id);

            if (anticipant != null)
            {
                Local.Anticipants.Remove(anticipant);
                EventManager.Instance.callEvent(InGameEvent.UI_ALLIANCE_ANTICIPANT_REMOVED, anticipant);
            }
        }
    }

    protected void ResetAllianceInfo()
    {
        // Role falls back to member, and Local.Reset zeroes the ID, so MemberUpdated ignores
        // further events until a new ID is set; Remote is left as it is.
        Role = eAllianceRoles.E_MEMBER;
        Local.Reset();
        IsInfoRequested = false;
    }
}
