/*
 * Appends a plain-text log of game actions to a file under the external path. Each entry is an
 * action name followed by a snapshot of currencies, manager level and game time. Awake opens the
 * stream and writes a session-start marker, and OnDestroy writes an end marker and closes it.
 * SaveString is the only write path, so every write needs the stream opened in Awake.
 * InGameEventCallBack builds an event entry and sends it through SaveAction.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using Mobile11x11;

public class ActionLogManager : MonoBehaviourSingleton<ActionLogManager>
{

  
    /// <summary>
    /// Opened in Awake and closed in OnDestroy; SaveAction must not be called before Awake has run.
    /// </summary>
    FileStream stream;

    public ActionLogManager() : base(false)
    {
    }

    public string pathToLogFile
    {
        // Resolves to GlobalPaths.ExternalPath followed by "/LastActionsLog.txt".
        get { return GlobalPaths.ExternalPath + "/LastActionsLog.txt"; }
    }

    void Awake()
    {

        // Keeps this object, and the open stream, alive across scene loads, so one stream covers
        // the whole session.
        DontDestroyOnLoad(gameObject);
        Debug.LogWarning("[ActionLogManager] pathToLogFile" + pathToLogFile);
        try
        {
            // Append opens an existing file at its end or creates a new one; the fallback Create
            // truncates any existing file.
            stream = new FileStream(pathToLogFile, FileMode.Append);
        }
        catch { stream = new FileStream(pathToLogFile, FileMode.Create); }

        // A blank line follows the start marker to separate it from the first entry.
        var startSessionLable = "Start session " + System.DateTime.Now.ToString() + "\n \n";
        SaveString(startSessionLable);
    }

    /// <summary>
    /// The type of arg.Content depends on the event. Building upgrade events carry a Building and
    /// player events carry a Player, and every other event logs only its name, such as "PLAYER_SOLD
    /// " plus the short name.
    /// </summary>
    void InGameEventCallBack(ExtentionBehaviour.CallEventArgs arg)
    {
        InGameEvent evt = (InGameEvent)arg.Event;
        string eventData = evt.ToString() + " ";

        switch (evt)
        {
            case InGameEvent.BUILDING_UPGRADE_START:
            case InGameEvent.BUILDING_UPGRADE_END:
            case InGameEvent.BUILDING_UPGRADE_CANCEL:
            case InGameEvent.BUILDING_UPGRADE_END_WITHOUT_COOLDOWN:
                eventData += ((Building)arg.Content).Name;
                break;
            case InGameEvent.PLAYER_TRAINING_START:
            case InGameEvent.PLAYER_TRAINING_END:
            case InGameEvent.PLAYER_TRAINING_CANCEL:
            case InGameEvent.PLAYER_TRAINING_END_WITHOUT_COOLDOWN:
            case InGameEvent.PLAYER_HEALING_END:
            case InGameEvent.PLAYER_SOLD:
            case InGameEvent.PLAYER_BOUGHT:
                eventData += ((Player)arg.Content).GetShortedName();
                break;
        }

        SaveAction(eventData);


    }

    void OnDestroy()
    {
        // Ends the session block with a 50-dash separator line, so consecutive sessions in the
        // appended file stay apart.
        var endSessionLable = "\n End session " + System.DateTime.Now.ToString() + "\n" + new string('-', 50) + "\n";
        SaveString(endSessionLable);
        // Closed only after the end marker is written, so the marker reaches the file.
        stream.Close();
    }

    public void SaveAction(string action)
    {
        SaveString(action + " : " + GetGameInfo());
    }

    void SaveString(string str)
    {
        // Encoding.ASCII replaces any non-ASCII character, such as in player or building names,
        // with '?'.
        byte[] info = Encoding.ASCII.GetBytes(str);
        stream.Write(info, 0, info.Length);
    }

    /// <summary>
    /// Produces "Money = N ; Experience = N ; ... Time = : &lt;time&gt; ; " ending in a newline, so
    /// each SaveAction call yields one line.
    /// </summary>
    public string GetGameInfo()
    {
        string info = string.Empty;

        info += "Money = " + Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MONEY) + " ; ";
        info += "Experience = " + Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_XP) + " ; ";
        info += "Booster = " + Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST) + " ; ";
        info += "ManagerExp = " + Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_MANAGER_XP) + " ; ";
        info += "ManagerLvl = " + Globals.Instance.State.ManagerLevel + " ; ";
        info += "Time = " + string.Format(": {0}", Utils.ToTimeFormat(Globals.Instance.TimeInfo.FullTime, false)) + " ; \n";
        return info;
    }
}
