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
        // Stores only the time of day in seconds, so a visit made on an earlier day can compare as
        // later than today's opening.
        PlayerPrefs.SetString("LastVisitTournSection_" + section.ToString(), GlobalTimer.Now.TimeOfDay.TotalSeconds.ToString());
        RemoveSectionFromCheck(section);
    }

    public double GetLastVisitTime(ePvPTournSection section)
    {
        // With no stored visit the default is now, so a section never visited shows no notice.
        return double.Parse(PlayerPrefs.GetString("LastVisitTournSection_" + section.ToString(), GlobalTimer.Now.TimeOfDay.TotalSeconds.ToString()));
    }


    public bool NeedShowNotificationInSection(ePvPTournSection section)
    {
        PvPTournamentSectionParam param = Singleton<Globals>.Instance.Parms.PvPTournamentParams.GetSectionParams(section);
        
        if (param.GetLastOpenTime() > GetLastVisitTime(section) && param.IsItOpen())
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
