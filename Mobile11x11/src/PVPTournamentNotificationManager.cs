using Mobile11x11;
using Selravex.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Keeps the set of open tournament sections the player has not visited since they opened. Its
/// count drives the badge event.
/// </summary>
class PVPTournamentNotificationManager : Singleton<PVPTournamentNotificationManager>
{

    private List<ePvPTournSection> OpenSectionsToCheck;

    public int CountOpenSectionToNotification
    {
        get { return OpenSectionsToCheck.Count; }
    }


	public PVPTournamentNotificationManager()
	{
        OpenSectionsToCheck = new List<ePvPTournSection>();
    }


    /// <summary>
    /// Drops sections that no longer need a notice, then always raises the event so listeners get
    /// the current count, even when nothing changed.
    /// </summary>
    protected void ChecNotification()
    {
        if (OpenSectionsToCheck.Count > 0)
        {
            List<ePvPTournSection> removedSections = new List<ePvPTournSection>();
            foreach (ePvPTournSection one in OpenSectionsToCheck)
            {
                if (!NeedShowNotificationInSection(one))
                {
                    removedSections.Add(one);
                }
            }

            OpenSectionsToCheck.RemoveAll(a => removedSections.Contains(a));
        }

        EventManager.Instance.callEvent(InGameEvent.PVP_TOURNAMENTS_SECTION_OPEN, CountOpenSectionToNotification);
    }

    public void UpdateLastTimeVisit(ePvPTournSection section)
    {
        // Stores the date and time in seconds, so a visit made on an earlier day stays earlier than
        // today's opening.
        PlayerPrefs.SetString("LastVisitTournSection_" + section.ToString(), new TimeSpan(GlobalTimer.Now.Ticks).TotalSeconds.ToString());
        RemoveSectionFromCheck(section);
    }

    public double GetLastVisitTime(ePvPTournSection section)
    {
        // Seconds from today's midnight, negative for a visit on an earlier day. With no stored visit
        // the default is now, so a section never visited shows no notice.
        return double.Parse(PlayerPrefs.GetString("LastVisitTournSection_" + section.ToString(), new TimeSpan(GlobalTimer.Now.Ticks).TotalSeconds.ToString())) - new TimeSpan(GlobalTimer.Now.Date.Ticks).TotalSeconds;
    }


    public bool NeedShowNotificationInSection(ePvPTournSection section)
    {
        PvPTournamentSectionParam param = Singleton<Globals>.Instance.Parms.PvPTournamentParams.GetSectionParams(section);
        
        // The last opening counts from StartDelayFromZero; the visit from midnight.
        if (param.GetLastOpenTime() + param.StartDelayFromZero > GetLastVisitTime(section) && param.IsItOpen())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Duplicates are ignored, so each section is counted at most once.
    /// </summary>
    public void AddSectionToCheck(ePvPTournSection section)
    {
        if (!OpenSectionsToCheck.Contains(section))
        {
            OpenSectionsToCheck.Add(section);
            ChecNotification();
        }

    }

    public void RemoveSectionFromCheck(ePvPTournSection section)
    {
        if (OpenSectionsToCheck.Contains(section))
        {
            OpenSectionsToCheck.Remove(section);
            ChecNotification();
        }
        else
        {
            MonoBehaviour.print("OpenSectionsToCheck not Contains section = " + section.ToString());
        }
    }
  
}
