/*
 * Client-side model of one alliance, filled from server protocol records. InitFromProtocol
 * rebuilds the anticipant and member lists from a full record and then copies the header fields
 * through UpdateFromProtocol. InitShortFromProtocol empties both lists and copies only the header,
 * which is enough for list entries. IsInited treats any positive ID as a loaded alliance, so
 * Reset, which puts ID back to zero, marks the model as empty again.
 */
using System;
using System.Collections.Generic;
using selrizo;
using Selravex.Utils;
using UnityEngine;

public class AllianceInfo
{
    public AllianceInfo()
    {
        // Zero keeps IsInited false until a server record or a caller assigns a positive ID.
        ID = 0; 
        Emblem            = new AllianceEmblem();
        Anticipants       = new List<CommonUserInfo>(); 
        Members           = new List<CommonUserInfo>(); 
        AdsInfo           = new Advertisement();
        WaitingForApprove = false;                       
    }

    public long ID                   { get; set; }
    public int CountryID             { get; set; }
    public string Title              { get; set; }
    public string Motto              { get; set; }
    public int MinManagerLevel       { get; set; }
    public bool Approval             { get; set; }
    public AllianceEmblem Emblem     { get; set; }
    public int Level                 { get; set; }
    public int Points                { get; set; }
    public long RatingPlace          { get; set; }
    public int MembersCount          { get; set; }
    public long CreationDate         { get; set; }
    public bool WaitingForApprove    { get; set; }
    public Advertisement AdsInfo     { get; set; }
    public DateTime LastUpdateTime   { get; set; }
    public List<CommonUserInfo> Anticipants {get;set;}
    public List<CommonUserInfo> Members     {get;set;}
    public bool IsInited { get { return ID > 0; } }

    public void InitFromProtocol(FullAllianceInfo fullInfo)
    {
        // Both lists are cleared first, so a repeated full update replaces the entries instead of
        // appending duplicates.
        Anticipants.Clear();
        Members.Clear();
        
        LastUpdateTime = GlobalTimer.Now;

        foreach (AllianceAnticipantInfo anticipant in fullInfo.anticipants)
        {
            CommonUserInfo info = new CommonUserInfo();
            info.InitFromAniticipantInfo(anticipant);
            Anticipants.Add(info);
        }

        foreach (AllianceMemberInfo member in fullInfo.members)
        {
            CommonUserInfo info = new CommonUserInfo();
            info.InitFromMemberInfo(member);
            Members.Add(info);
        }

        UpdateFromProtocol(fullInfo.alliance);
    }

    public void InitShortFromProtocol(Alliance alliance)
    {
        Anticipants.Clear();
        Members.Clear();
        UpdateFromProtocol(alliance);
    }

    public void UpdateFromProtocol(Alliance alliance)
    {
        ID = alliance.aliance_id;
        CountryID = alliance.country_id;
        Title = alliance.alliance_short.title;
        Motto = alliance.alliance_short.motto;
        MinManagerLevel = alliance.alliance_short.min_manager_level;
        Approval = alliance.alliance_short.approval;
        // The existing emblem object is reinitialized here rather than replaced.
        Emblem.Init(alliance.alliance_short.emblem);

        Level = alliance.level;
        RatingPlace = alliance.place;
        Points = alliance.points;
        MembersCount = alliance.members;
        CreationDate = alliance.creation_date;

        // AdsInfo is reused across updates, so its values always reflect the latest header.
        AdsInfo.UpdateFromProfile(alliance.ads);
    }

    /// <summary>
    /// Only the first member with a matching id is changed, and an id that is not in Members is
    /// ignored.
    /// </summary>
    public void UpdateMemberRating(long Id, int newRating)
    {
        foreach (CommonUserInfo info in Members)
        {
            if (info.PlayerId == Id)
            {
                info.Rating = newRating;
                return;
            }
        }
    }

    public CommonUserInfo GetSelf()
    {
        // Returns null when the current user is not in Members, for example after only the short
        // form was loaded or while the user is still an anticipant.
        return Members.Find(a => a.PlayerId == SFSllxll.Instance.UserData.UserID);
    }

    public void Reset()
    {
        ID = 0;
        WaitingForApprove = false;
        // Reset gives Emblem a fresh instance but leaves CountryID, RatingPlace, AdsInfo and
        // LastUpdateTime as they were.
        Emblem = new AllianceEmblem();
        Title = string.Empty;
        Motto = string.Empty;
        MinManagerLevel = 0;
        Approval = false;
        Level = 0;
        Points = 0;
        MembersCount = 0;
        CreationDate = 0;
        Anticipants.Clear();
        Members.Clear();
    }

    public void ResetCurrentRating()
    {
        // Only the overall Rating is zeroed; the today, yesterday and last-season values are kept.
        foreach (var member in Members)
            member.Rating = 0;
    }
}
