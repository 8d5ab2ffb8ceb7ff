/*
 * Opens a profile dialog for one alliance and keeps its content hidden behind a preloader until
 * that alliance's info is available. Show mounts the dialog, Awake builds the frame and content,
 * and Init decides whether cached data can be used or a server request is needed. Server replies
 * arrive as events handled by OnAllianceInfoReceived or OnAllianceInfoError. Membership events
 * either close the dialog or rerun Init, and OnDestroy removes every listener Init and
 * OnAllianceInfoReceived can add.
 */
using Mobile11x11;
using Selravex.Utils;
using UnityEngine;

public class AllianceProfileDialog : MainDialog
{
    private AllianceProfileContent _content;
    private long _allianceId;

    public static void Show(long allianceId)
    {
        // If mounting fails and returns null, Init is skipped and nothing is requested or
        // subscribed.
        var dlg = SelravexUIRoot.Instance.Mount<AllianceProfileDialog>("alliance_profile_dialog");
        if (dlg != null)
            dlg.Init(allianceId);
    }

    #region Unity lifecycle

    protected override void Awake()
    {
        base.Awake();

        CreateDialog();

        Title = "alliance_profile_title";
        _content = AddContent<AllianceProfileContent>(GlobalVars.AllianceProfileContentPath);
        SetContentPad(12, 12, 12, 18);
    }

    #endregion

    #region Public methods
    
    /// <summary>
    /// Called from Show and again from ReInit. The player's own alliance uses the cached local info
    /// when it is still valid; any other alliance is always requested from the server.
    /// </summary>
    private void Init(long allianceId)
    {
        var allianceManager = Globals.Instance.State.Alliance;

        if (allianceManager.IsInfoRequested)
        {
            // The cached info is dropped when it was fetched before the most recent passing of the
            // TIME_TO_UPDATE time of day.
            var now = GlobalTimer.Now;
            // Boundary is the latest past occurrence of TIME_TO_UPDATE. For example, with a 04:00
            // update time, at 10:00 it is 04:00 today, and at 02:00 it is 04:00 yesterday.
            var lastUpdateBoundary = now.Date + AllianceManager.TIME_TO_UPDATE;
            if (now.TimeOfDay <= AllianceManager.TIME_TO_UPDATE)
                lastUpdateBoundary = lastUpdateBoundary.AddDays(-1);
            if (allianceManager.Local.LastUpdateTime < lastUpdateBoundary)
            {
                allianceManager.IsInfoRequested = false;
            }
        }
        
        _allianceId = allianceId;
        if (_allianceId == allianceManager.Local.ID)
        {
            if (!allianceManager.IsInfoRequested)
            {
                // Content stays invisible until OnAllianceInfoReceived sets alpha back to 1.
                dlgScript.ContentPanel.alpha = 0f;
                ShowContentPreloader();
                allianceManager.RequestLocalAllianceInfo();

                // This listener is removed again in OnAllianceInfoReceived, so the reply is
                // handled only once.
                EventManager.Instance.addEventListener(InGameEvent.SFS_LOCAL_ALLIANCE_INFO_WAS_RECIEVED, OnAllianceInfoReceived);
            }
            else
                OnAllianceInfoReceived();

            // For the player's own alliance, being kicked, leaving or a role change closes the
            // dialog, since the shown data no longer matches.
            EventManager.Instance.addEventListener(new[] { InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE,
                                                            InGameEvent.UI_YOU_LEAVE_ALLIANCE,
                                                            InGameEvent.SFS_MY_ALLIANCE_ROLE_UPDATED_EVENT }, HideDialog);
        }
        else
        {
            dlgScript.ContentPanel.alpha = 0f;
            ShowContentPreloader();

            EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_INFO_WAS_RECIEVED, OnAllianceInfoReceived);
            EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_INFO_RECIEVE_ERROR, OnAllianceInfoError);

            allianceManager.RequestRemoteAllianceInfo(_allianceId);
        }

        
    }
    
    private void OnAllianceInfoReceived(ExtentionBehaviour.CallEventArgs args = null)
    {
        // Passing whether this is the player's own alliance lets the content choose its layout.
        _content.Init(_allianceId == Globals.Instance.State.Alliance.Local.ID);
        // Both reply listeners are removed because Init registers only one of them, depending on
        // which alliance is shown.
        EventManager.Instance.removeEventListener(InGameEvent.SFS_LOCAL_ALLIANCE_INFO_WAS_RECIEVED, OnAllianceInfoReceived);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_ALLIANCE_INFO_WAS_RECIEVED, OnAllianceInfoReceived);

        HideContentPreloader();
        dlgScript.ContentPanel.alpha = 1f;

        // When viewing another alliance, joining it or waiting for approval triggers ReInit, so
        // the view can switch to the own-alliance layout.
        if (_allianceId != Globals.Instance.State.Alliance.Local.ID)
        {
            EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, ReInit);
            EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WAITING_TO_APPROVE, ReInit);
        }
    }

    private void OnAllianceInfoError(ExtentionBehaviour.CallEventArgs arg)
    {
        // Shows an error message and closes the profile, since no data can be displayed.
        Utils.ShowMessageDialog("error", "alliance_info_error", true, true, true, "ok");
        DestroyDialogNow();
    }

    private void ReInit(ExtentionBehaviour.CallEventArgs args)
    {
        // Rebuilds only when the shown alliance has become the player's own alliance. Events about
        // any other alliance keep the current view and its listeners.
        if (_allianceId != Globals.Instance.State.Alliance.Local.ID)
            return;

        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, ReInit);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAITING_TO_APPROVE, ReInit);
        Init(_allianceId);
    }

    /// <summary>
    /// Removes every listener this dialog may have registered, whichever branch Init took, before
    /// the base teardown.
    /// </summary>
    protected override void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.SFS_LOCAL_ALLIANCE_INFO_WAS_RECIEVED, OnAllianceInfoReceived);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_ALLIANCE_INFO_WAS_RECIEVED, OnAllianceInfoReceived);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, HideDialog);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_LEAVE_ALLIANCE, HideDialog);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_MY_ALLIANCE_ROLE_UPDATED_EVENT, HideDialog);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, ReInit);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAITING_TO_APPROVE, ReInit);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_ALLIANCE_INFO_RECIEVE_ERROR, OnAllianceInfoError);
        base.OnDestroy();
    }

    #endregion

    private void HideDialog(ExtentionBehaviour.CallEventArgs args)
    {
        DestroyDialogNow();
    }
}
