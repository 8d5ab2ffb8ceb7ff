/*
 * Builds the alliance dialog's tabs from the player's role when it wakes. Every role gets the
 * profile tab, moderators add requests, and admins or owners add requests, members and settings.
 * Contents are initialised only once alliance info is available, either at once or after a server
 * request, with the content panel hidden behind a preloader meanwhile. The dialog closes itself
 * when the player is kicked, leaves, or has their role changed, since its tab set is fixed at
 * creation.
 */
using Mobile11x11;
using Selravex;
using UnityEngine;

public class AllianceDialog : MainTabsDialog
{
    private AllianceProfileContent _allianceProfileContent;
    private AllianceSettingsContent _allianceSettingsContent;
    private AllianceRequestsContent _allianceRequestsContent;
    private AllianceMembersContent _allianceMembersContent;

    public static void Show()
    {
        SelravexUIRoot.Instance.Mount("alliance_dialog", null);
    }

    protected override void Awake()
    {
        base.Awake();
        AllianceManager allianceManager = Globals.Instance.State.Alliance;

        // Fewer tabs get wider buttons: 350 for the four admin tabs, 600 for the two moderator
        // tabs; other roles keep the base width.
        if (allianceManager.Role == eAllianceRoles.E_ADMIN || allianceManager.Role == eAllianceRoles.E_OWNER)
        {
            TabButtonWidth = 350;
        }
        else if (allianceManager.Role == eAllianceRoles.E_MODERATOR)
        {
            TabButtonWidth = 600;
        }

        CreateDialog();

        _allianceProfileContent = AddTabsContent<AllianceProfileContent>(GlobalVars.AllianceProfileContentPath, "alliance_profile", null);
        if (allianceManager.Role == eAllianceRoles.E_ADMIN || allianceManager.Role == eAllianceRoles.E_OWNER)
        {
            _allianceRequestsContent = AddTabsContent<AllianceRequestsContent>(GlobalVars.AllianceRequestsContentPath, "alliance_requests", null);
            _allianceMembersContent = AddTabsContent<AllianceMembersContent>(GlobalVars.AllianceMembersContentPath, "alliance_members", null);
            _allianceSettingsContent = AddTabsContent<AllianceSettingsContent>(GlobalVars.AllianceSettingsContentPath, "alliance_settings", null);
            _allianceSettingsContent.dialog = this;
        }
        else if (allianceManager.Role == eAllianceRoles.E_MODERATOR)
        {
            _allianceRequestsContent = AddTabsContent<AllianceRequestsContent>(GlobalVars.AllianceRequestsContentPath, "alliance_requests", null);
        }
        
        SetContentPad(12, 12, 12, 18);

        if (!allianceManager.IsInfoRequested)
        {
            // Content stays invisible until OnAllianceInfoReceived sets alpha back to 1.
            dlgScript.ContentPanel.alpha = 0;
            ShowContentPreloader();
            allianceManager.RequestLocalAllianceInfo();
            EventManager.Instance.addEventListener(InGameEvent.SFS_LOCAL_ALLIANCE_INFO_WAS_RECIEVED, OnAllianceInfoReceived);       
        }
        else
        {
            // Info is already present, so initialisation runs right away with a null argument.
            OnAllianceInfoReceived(null);
        }

        EventManager.Instance.addEventListener(new[] { InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, InGameEvent.UI_YOU_LEAVE_ALLIANCE, InGameEvent.SFS_MY_ALLIANCE_ROLE_UPDATED_EVENT }, HideDialog);
	}

    private void AddCounter()
    {
        // Index 1 is the requests tab for both admin and moderator roles, since it is the second
        // tab added.
        var cntr = tabButtons[1].gameObject.AddChild<NotificationCntr>(GlobalVars.NotificationCntrPath);
        cntr.gameObject.AdjustDepth(tabButtons[1].gameObject.CalculateNextDepth(), true);
        // Places the counter near the tab's right edge, e.g. x = 325 for a width of 350.
        cntr.transform.localPosition = new Vector3(TabButtonWidth - 25, 140, 0);
        cntr.Type = NotificationCntr.eCounterType.AllianceRequests;
    }

    private void OnAllianceInfoReceived(ExtentionBehaviour.CallEventArgs args)
    {
        AllianceManager allianceManager = Globals.Instance.State.Alliance;
        // The branches must match those in Awake, because the contents initialised here exist only
        // for those roles. Plain members just get the preloader removed.
        if (allianceManager.Role == eAllianceRoles.E_ADMIN || allianceManager.Role == eAllianceRoles.E_OWNER)
        {
            _allianceSettingsContent.Init();
            _allianceMembersContent.Init();
            _allianceRequestsContent.Init();
            _allianceProfileContent.Init(true);
            AddCounter();
        }
        else if (allianceManager.Role == eAllianceRoles.E_MODERATOR)
	    {
            _allianceProfileContent.Init(true);
            _allianceRequestsContent.Init();
            AddCounter();
	    }
        HideContentPreloader();
        dlgScript.ContentPanel.alpha = 1;
    }

    protected override void OnDestroy()
    {
        // Each HideDialog event is removed one at a time, mirroring the single array registration
        // in Awake.
        EventManager.Instance.removeEventListener(InGameEvent.SFS_LOCAL_ALLIANCE_INFO_WAS_RECIEVED, OnAllianceInfoReceived);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, HideDialog);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_LEAVE_ALLIANCE, HideDialog);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_MY_ALLIANCE_ROLE_UPDATED_EVENT, HideDialog);
        base.OnDestroy();
    }

    private void HideDialog(ExtentionBehaviour.CallEventArgs args)
    {
        DestroyDialogNow(false);
    }
}
