/*
 * Static helpers shared across the game client: dialog builders, navigation into game states, time
 * and number formatting, line-up logic, colour checks and NGUI layout tweaks. Most dialog helpers
 * mount the "message_dialog" module on SelravexUIRoot, fill its title and label either by
 * localization alias or as raw text, and attach buttons made by CreateDialogButton. Several entry
 * points reset UIRoot11x11.MountingInProcess before mounting, and the buy and sell helpers check
 * that flag before showing their confirmation dialogs. FormatTime turns a second count into a list
 * of unit values plus an alias suffix such as "_Min_H", driven by the timeMax and timeUnitMax
 * tables. SetupTeamScheme and SchemePower share one two-pass assignment: the best player for each
 * position first, then the weakest remaining player for any position still open.
 */
using Mobile11x11;
using UnityEngine;
using Selravex;
using System.Collections.Generic;
using Library11x11;
using System;
using System.Reflection;
using Selravex.UI;
using selrizo;
using selrizo.pvp;
using UnityEngine.SceneManagement;
using Building = Mobile11x11.Building;
using Perk = Library11x11.Perk;
using Position = Library11x11.Position;

/// <summary>
/// Holds no instance state; the only mutable static state is the ellipsisWidth cache used by
/// ClampTextWithEllipsis.
/// </summary>
public static class Utils
{
    /// <summary>
    /// Unit indices used by FormatTime. The member names double as alias suffixes through
    /// Enum.GetName, so renaming a member changes the localization keys that are looked up.
    /// </summary>
    public enum TimeUnit : int
    {
        Sec = 0,
        Min,
        H,
        D,
        W
    };

    /// <summary>
    /// Thresholds in seconds for each unit boundary: 60 is one minute, 3600 one hour, 86400 one day
    /// and 604800 one week. FormatTime scans this table to find the highest unit a duration
    /// reaches, and its length of 4 caps the unit loop at index 4, which is weeks.
    /// </summary>
    private static readonly int[] timeMax = { 60, 3600, 86400, 604800 };
    /// <summary>
    /// How many of each unit roll over into the next: 60 s, 60 min, 24 h and 7 d. It is consulted
    /// only when a ceiling carry pushes a unit up to this limit, which resets the unit to zero and
    /// passes the carry upward. Weeks have no entry, so they never roll over.
    /// </summary>
    private static readonly int[] timeUnitMax = { 60, 60, 24, 7 };

    public static readonly int SECONDS_IN_A_DAY = 86400;
    
    /// <summary>
    /// Instantiates the building image prefab from GlobalVars as a child of parent and returns its
    /// component.
    /// </summary>
    public static BuildingImage AddBuildingImage(GameObject parent)
    {
        return SelravexUtils.AddChild<BuildingImage>(parent, GlobalVars.BuildingImagePath);
    }

	public static BuildingImageBox AddBuildingImageBox(this GameObject parent)
	{
		return SelravexUtils.AddChild<BuildingImageBox>(parent, GlobalVars.BuildingImageBoxPath);
	}

    /// <summary>
    /// Builds a player hint and returns it configured but not necessarily visible; show only sets
    /// ShowOnRefresh.
    /// </summary>
    public static BaseHint AddPlayerHint(Mobile11x11.Player player, GameObject target, Vector3 localPosition, bool show = true, bool findClippingPanel = false)
    {
        // The hint is parented to the UI root, not to target; SetPosition then places it relative
        // to target at localPosition.
        BaseHint hint = SelravexUtils.AddChild<BaseHint>(SelravexUIRoot.Instance.gameObject, GlobalVars.BaseHintPath);
        hint.SetPosition(target, localPosition, findClippingPanel);
        hint.ShowOnRefresh = show;
        PlayerHintContent hintContent = hint.AddContent<PlayerHintContent>(GlobalVars.PlayerHintContentPath);
        // Hooking UpdateTable to BeforeRefresh makes the content rebuild its table on every
        // refresh, not only when SetData runs.
        hint.BeforeRefresh += hintContent.UpdateTable;
        hintContent.SetData(player);
        return hint;
    }

    /// <summary>
    /// Same layout as the player hint, but the content is a single label shown through the
    /// textAlias localization key.
    /// </summary>
    public static HeaderHint AddHeaderHint(string textAlias, GameObject target, Vector3 localPosition, bool findClippingPanel = false)
    {
        HeaderHint hint = SelravexUtils.AddChild<HeaderHint>(SelravexUIRoot.Instance.gameObject, GlobalVars.HeaderHintPath);
        hint.SetPosition(target, localPosition, findClippingPanel);
        HeaderHintContent hintContent = hint.AddContent<HeaderHintContent>(GlobalVars.HeaderHintContentPath);
        hintContent.Label.Alias = textAlias;
        return hint;
    }

	/// <summary>
	/// Extension on the parent object: adds the progress bar prefab and binds it to the player and
	/// the value type in one step.
	/// </summary>
	public static PlayerProgressBar AddPlayerProgressBar(this GameObject parent, Mobile11x11.Player player, PlayerProgressBar.ValueType type)
	{
		PlayerProgressBar progress = SelravexUtils.AddChild<PlayerProgressBar>(parent, GlobalVars.PlayerProgressBarPath);
		progress.SetData(player, type);
		return progress;
	}

    /// <summary>
    /// Loads the prefab named after the requested button type, so each DialogButton subclass needs
    /// a prefab file of the same name under DialogButtonsPath. The returned component belongs to a
    /// fresh instance that has no parent.
    /// </summary>
    public static T CreateDialogButton<T>() where T : DialogButton
    {
        GameObject obj = (GameObject)GameObject.Instantiate(GlobalLoad.Get<GameObject>(GlobalVars.DialogButtonsPath + typeof(T).Name + ".prefab"));
        return obj.GetComponent<T>();
    }

    /// <summary>
    /// The default button behind every dialog built in this class; it carries the close-click
    /// sound.
    /// </summary>
    public static DialogButton CreateDialogButton()
    {
        DialogButton button = CreateDialogButton<DialogButton>();
        button.Sound = GlobalVars.SoundCloseClick;
        return button;
    }

    /// <summary>
    /// Two-button dialog with placeholder aliases: blue cancel first, green save second.
    /// </summary>
    public static void ShowTestMessageDialog(EventDelegate.Callback onSave)
    {
        DialogButton closeBtn = Utils.CreateDialogButton();
        closeBtn.Type = ButtonType.DialogBlue;
        closeBtn.Label.Alias = "cancel";

        DialogButton saveBtn = Utils.CreateDialogButton();
        saveBtn.Type = ButtonType.DialogGreen;
        saveBtn.Label.Alias = "save";

        // Only save gets a callback; cancel has no handler attached here.
        EventDelegate.Add(saveBtn.Button.onClick, onSave);

        DialogButton[] buttons = { closeBtn, saveBtn };

        MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
        messageDialog.Title = "title_alias";
        messageDialog.Label.Alias = "message_alias";
        messageDialog.AddButtons(buttons);
    }

    /// <summary>
    /// Shows the localized "coming soon" notice under the "attention" title.
    /// </summary>
    public static void ShowComingSoonDialog(bool playOpenSound = true)
    {
        MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
        if (messageDialog != null)
        {
            // openSound is either set to the popup sound or cleared, so the caller decides whether
            // opening is audible.
            messageDialog.openSound = playOpenSound ? GlobalVars.SoundPopupWindow : null;
            messageDialog.Title = "attention";
            messageDialog.Label.Alias = "coming_soon";
        }
    }

    /// <summary>
    /// Routes to the localized or raw-text builder. It returns the dialog so callers can format its
    /// label or change its sound, and it returns null when Mount returned null.
    /// </summary>
    public static MessageDialog ShowMessageDialog(string title, string text, bool ok = false,
                                  bool localized = true, bool playOpenSound = true, string okAlias = "ok", EventDelegate.Callback onOkClick = null)
    {
        if (localized)
            return ShowMessageDialogLocalized(title, text, ok, playOpenSound, okAlias, onOkClick);

        return ShowMessageDialogSimple(title, text, ok, playOpenSound, okAlias, onOkClick);
    }

    /// <summary>
    /// text is used as a localization alias, and title is an alias too; a null or empty title
    /// becomes "attention".
    /// </summary>
    private static MessageDialog ShowMessageDialogLocalized(string title, string alias, bool ok,
                                  bool playOpenSound, string okAlias = "ok", EventDelegate.Callback onOkClick = null)
    {
        MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
        if (messageDialog != null)
        {
            if (string.IsNullOrEmpty(title))
                title = "attention";

            messageDialog.Title = title;
            messageDialog.Label.Type = SelravexUILabel.Types.Localized;
            messageDialog.Label.Alias = alias;

            // The OK button is added only when ok is true; without it this method adds no buttons
            // at all.
            if (ok)
            {
                DialogButton okButton = Utils.CreateDialogButton();
                okButton.Type = ButtonType.DialogGreen;
                okButton.Label.Alias = okAlias;
                EventDelegate.Add(okButton.Button.onClick, onOkClick);

                DialogButton[] buttons = {
                            okButton
                                         };
                messageDialog.AddButtons(buttons);
            }

            // openSound keeps whatever the dialog set unless playOpenSound is false, in which case
            // it is cleared so nothing plays on open.
            if (!playOpenSound)
                messageDialog.openSound = null;
        }
        return messageDialog;
    }

    /// <summary>
    /// Same as the localized builder except that the body is literal text. The title and the OK
    /// label still go through Title and Alias, so both remain aliases.
    /// </summary>
    private static MessageDialog ShowMessageDialogSimple(string title, string text, bool ok,
                                  bool playOpenSound, string okAlias = "ok", EventDelegate.Callback onOkClick = null)
    {
        MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
        if (messageDialog != null)
        {
            if (string.IsNullOrEmpty(title))
                title = "attention";

            messageDialog.Title = title;
            messageDialog.Label.Type = SelravexUILabel.Types.Text;
            messageDialog.Label.text = text;

            if (ok)
            {
                DialogButton okButton = Utils.CreateDialogButton();
                okButton.Type = ButtonType.DialogGreen;
                okButton.Label.Alias = okAlias;

                DialogButton[] buttons = {
                            okButton
                                         };

                EventDelegate.Add(okButton.Button.onClick, onOkClick);
                messageDialog.AddButtons(buttons);
            }

            if (!playOpenSound)
                messageDialog.openSound = null;
        }
        return messageDialog;
    }

    /// <summary>
    /// Fully raw-text variant: the title goes to TitleText and the OK button label is set as
    /// literal text, so none of the three strings is looked up in localization.
    /// </summary>
    public static MessageDialog ShowMessageDialogNotLocalized(string title, string text, bool ok,
                                  bool playOpenSound, string okText, EventDelegate.Callback onOkClick = null)
    {
        MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
        if (messageDialog != null)
        {
            if (string.IsNullOrEmpty(title))
                title = "attention";

            messageDialog.TitleText = title;
            messageDialog.Label.Type = SelravexUILabel.Types.Text;
            messageDialog.Label.text = text;

            if (ok)
            {
                DialogButton okButton = Utils.CreateDialogButton();
                okButton.Type = ButtonType.DialogGreen;
                okButton.Label.Type = SelravexUILabel.Types.Text;
                okButton.Label.text = okText;

                DialogButton[] buttons = {
                            okButton
                                         };
                EventDelegate.Add(okButton.Button.onClick, onOkClick);
                messageDialog.AddButtons(buttons);
            }

            if (!playOpenSound)
                messageDialog.openSound = null;
        }
        return messageDialog;
    }

    /// <summary>
    /// Confirmation with green OK first and blue cancel second. Each action is wrapped in a lambda
    /// only when it is given, so a null action adds no handler to its button.
    /// </summary>
    public static MessageDialog ShowApprovalDialog(string title, string alias, string okAlias, Action okAction,
                                  string cancelAlias = "cancel", Action cancelAction = null)
    {
        MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
        if (messageDialog != null)
        {
            if (string.IsNullOrEmpty(title))
                title = "attention";

            messageDialog.Title = title;
            messageDialog.Label.Type = SelravexUILabel.Types.Localized;
            messageDialog.Label.Alias = alias;

            DialogButton okButton = Utils.CreateDialogButton();
            okButton.Type = ButtonType.DialogGreen;
            okButton.Label.Alias = okAlias;

            if (okAction != null)
                EventDelegate.Add(okButton.Button.onClick, () => okAction());

            DialogButton closeButton = Utils.CreateDialogButton();
            closeButton.Type = ButtonType.DialogBlue;
            closeButton.Label.Alias = cancelAlias;

            if (cancelAction != null)
                EventDelegate.Add(closeButton.Button.onClick, () => cancelAction());

            DialogButton[] buttons = { okButton, closeButton };

            messageDialog.AddButtons(buttons);
        }

        return messageDialog;
    }

    /// <summary>
    /// Does nothing once GameApp reports an error as already shown; that flag is read here but
    /// never set.
    /// </summary>
    public static void ShowServerErrorDialog(string alias, string btnAlias, EventDelegate.Callback onOk, bool close = true)
    {
        if (GameApp.Instance.ErrorShown)
            return;

        // Reset before mounting so that a value left true by an earlier mount does not carry over
        // into this one.
        UIRoot11x11.MountingInProcess = false;

        MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");

        if (messageDialog != null)
        {
            messageDialog.Title = "error";
            messageDialog.Label.Alias = alias;
            messageDialog.openSound = GlobalVars.SoundError;

            DialogButton reconnectBtn = Utils.CreateDialogButton();
            reconnectBtn.Type = ButtonType.DialogGreen;
            reconnectBtn.Label.Alias = btnAlias;
            // close decides whether a click on this button also closes the dialog. The corner
            // close button is hidden below, which leaves this button as the dialog's visible
            // control.
            reconnectBtn.CloseDialogOnClick = close;

            EventDelegate.Add(reconnectBtn.Button.onClick, onOk);
            DialogButton[] buttons = { reconnectBtn };

            messageDialog.AddButtons(buttons);

            messageDialog.ShowCloseButton(false);
        }
        else
        {
            // Fallback when the UI dialog could not be mounted: a native platform dialog with the
            // same localized texts, whose callback invokes onOk.
            PlatformDialog.SetButtonLabel(Localization.Get(btnAlias).String);
            PlatformDialog.Show(Localization.Get("error").String, Localization.Get(alias).String, PlatformDialog.Type.SIMPLE, () => onOk());
        }
    }

    /// <summary>
    /// Opens the transfer market when it is allowed; otherwise it centres the office and explains
    /// which requirement is missing.
    /// </summary>
    public static void GoToTransfer()
    {
        if (Globals.Instance.IsTransferAvailable())
        {
            // The market opens directly only after the TRANSFER_FINISH tutorial chain is done or
            // once scouts have a level above zero; otherwise the player is taken to the office
            // instead.
            if (MonoBehaviourSingleton<TutorialController>.Instance.ChainForType(eTutorChain.TRANSFER_FINISH).Done || Globals.Instance.State.Staff.Scouts.Level > 0)
            {
                GameManager.Instance.SetState(eGameState.E_TRANSFER);
            }
            else
            {
                GoToBuilding(eBuildingType.OFFICE);
            }
        }
        else
        {
            GoToBuilding(eBuildingType.OFFICE);
            // The first unmet transfer dependency supplies the required level for the first format
            // slot, and the office's localized name fills the second.
            Dependency dependency = Globals.Instance.GetFirstProblemDependency(Globals.Instance.Parms.TransferDependencies);
            BuildingParm buildingParm = Globals.Instance.Parms.BuildParameters.Find(b => b.Type == eBuildingType.OFFICE);
            Utils.ShowMessageDialog(string.Empty, "transfer_not_available").Label.Format(dependency.RequiredLevel, Localization.Get(buildingParm.Alias).String);
        }
    }
    /// <summary>
    /// Picks the highest-level building of the given type. On equal levels the first one in the
    /// list wins, because only a strictly higher level replaces the current pick. If no building of
    /// that type exists, null is passed to SelectBuilding.
    /// </summary>
    public static void GoToBuilding(eBuildingType buildingType)
    {
        Building selectedBuilding = null;
        foreach (Building b in Globals.Instance.State.Buildings)
        {
            if (b.Type == buildingType)
            {
                if (selectedBuilding == null)
                {
                    selectedBuilding = b;
                }
                else
                {
                    if (b.Level > selectedBuilding.Level)
                    {
                        selectedBuilding = b;
                    }
                }
            }
        }
        CenterMenu.Instance.SelectBuilding(selectedBuilding, true);
    }
    /// <summary>
    /// Native dialog whose title, text and button are all resolved through Localization; onOk may
    /// be null because the callback checks it.
    /// </summary>
    public static void ShowNativeMessageDialog(string title, string alias, string btnAlias, EventDelegate.Callback onOk)
    {
        PlatformDialog.SetButtonLabel(Localization.Get(btnAlias).String);
        PlatformDialog.Show(Localization.Get(title).String, Localization.Get(alias).String, PlatformDialog.Type.SIMPLE, () =>
            {
                if (onOk != null)
                {
                    onOk();
                }
            });
    }

    /// <summary>
    /// Shows the purchase outcome and clears the pending payment-result flags once it has done so.
    /// </summary>
    public static void ShowPaymentResultDialog(bool paymentCompleted)
    {
        UIRoot11x11.MountingInProcess = false; // because this dialog can be mounted from updated game scene and this flag can be still in true
        if (paymentCompleted == true)
        {
            // When no pack is current but the last saved receipt ID appears in State.ReceiptID,
            // the pack is recovered from the verification pack of the last saved product ID. This
            // lets the subscription branch below still be chosen.
            if (Globals.Instance.PaymentManager.currentPackInfo == null && Globals.Instance.State.ReceiptID.IndexOf(Settings.Instance.LastReceiptID) != -1)
            {
                var vVerificationPack = Globals.Instance.Parms.Products.GetVerificationPack(Settings.Instance.LastProductID);
                if (vVerificationPack != null)
                {
                    Globals.Instance.PaymentManager.currentPackInfo = vVerificationPack.PackInfo;
                }
            }
            if (Globals.Instance.PaymentManager.currentPackInfo != null && Globals.Instance.PaymentManager.currentPackInfo.PackType == ePackType.SUBSCRIPTION)
            {
                SubscriptionBoughtDialog.Show(Globals.Instance.PaymentManager.currentPackInfo);
            }
            else
            {
                // Non-subscription purchases get a generic congratulation dialog kept above other
                // dialogs.
                Utils.ShowMessageDialog("congratulations", "purchase_complete", true, true, true, "continue").AlwaysOnTop = true;
            }
  
            // The VIP level-up check waits for the next DIALOG_CLOSED event; its handler
            // unsubscribes itself so it runs once per subscription made here.
            EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, ShowVipLevelUpDialog);
        }
        else
        {
            Utils.ShowMessageDialog("error", "purchase_error", true, true, true, "continue").AlwaysOnTop = true;
        }

        UIRoot11x11.MountingInProcess = false; // For security reasons. If "purchase_error" or "purchase_complete" return "true".
        // Both flags are cleared whichever branch ran.
        Settings.Instance.ShowPaymentResult = false;
        MainGUI.ShowPaymentResult = false;
    }

    /// <summary>
    /// Unsubscribes before showing, so later DIALOG_CLOSED events, including the closing of the
    /// level-up dialog itself, do not run this handler again.
    /// </summary>
    private static void ShowVipLevelUpDialog(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, ShowVipLevelUpDialog);
        VipLevelUpDialog.ShowIfNeed(Globals.Instance.State.VipRank.Level);
    }

    /// <summary>
    /// Shows a resource grant from an income record and, for one initiator, also applies the grant
    /// locally.
    /// </summary>
    public static void ShowIncomeDialog(Income income)
    {
        UIRoot11x11.MountingInProcess = false; // Added because this dialog can be mounted from updated game scene and this flag can be still in true

        MessageDialog incomeDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
        incomeDialog.AlwaysOnTop = true;
        incomeDialog.Title = "attention";
        incomeDialog.Label.Type = SelravexUILabel.Types.Localized;
        // Shrinks the text to fit inside a fixed 1300 by 200 box instead of growing the dialog.
        incomeDialog.Label.overflowMethod = UILabel.Overflow.ShrinkContent;
        incomeDialog.Label.width = 1300; // not implemented for all the languages (ClampText is not enough)
        incomeDialog.Label.height = 200;

        // initiator picks the text. Only "temp_season_reward" also adds the resources through
        // ApplyRewardFromIncome and calls SendTempSeasonRewardConfirmation.
        switch (income.initiator)
        {
            case "tapjoy":
                incomeDialog.Label.Alias = "offerwall_award";
                break;

            case "temp_season_reward":
                incomeDialog.Label.Alias = "income_from_admin";
                ApplyRewardFromIncome(income);
                SFSllxll.Instance.SendTempSeasonRewardConfirmation();
                break;

            default:
                incomeDialog.Label.Alias = "income_from_admin";
                break;
        }

        // The icon alias is passed as the first format argument; resource types other than
        // boosters, money and XP leave it empty.
        string incomeType = string.Empty;

        switch (income.type)
        {
            case ResourceType.BOOSTERS:
                incomeType = "booster_icon_big";
                break;
            case ResourceType.MONEY:
                incomeType = "money_icon_big";
                break;
            case ResourceType.XP:
                incomeType = "xp_icon_big";
                break;
        }
        // The second format argument is the amount granted, income.currency.delta.
        incomeDialog.Label.Format(incomeType, income.currency.delta);

        DialogButton continueButton = Utils.CreateDialogButton();
        continueButton.Type = ButtonType.DialogGreen;
        continueButton.Label.Alias = "continue";

        DialogButton[] buttons = {
                    continueButton
                                 };
        incomeDialog.AddButtons(buttons);

        UIRoot11x11.MountingInProcess = false; // Added for security. For determine if message_dialog is mounted.
        // Clears MainGUI's pending income reference once the dialog has been built.
        MainGUI.incomeFromAdmin = null;
    }

    /// <summary>
    /// Opens the heal dialog only when the specialist check reports E_NONE. Otherwise the problem
    /// dialog is shown without sound and receives the player, which the doctor and surgeon branches
    /// of ShowProblemDialog cast back to Player.
    /// </summary>
    public static void ShowHealPlayerDialog(Mobile11x11.Player player)
    {
        eShopProblems problem = eShopProblems.E_NONE;
        Globals.Instance.CkPlayerHealAvailabilityBySpec(player, out problem);
        if (problem == eShopProblems.E_NONE)
        {
            HealPlayerDialog.Show(player, false);
        }
        else
        {
            Utils.ShowProblemDialog(problem, playSound: false, param: player);
        }
    }

    /// <summary>
    /// Adds a child label over the icon, one depth above it so it draws on top. It sits at the
    /// icon's right edge (width / 2 + dx) and 8 units up; for example, a 100-wide icon with dx 0
    /// places the label at x 50.
    /// </summary>
    public static SelravexUILabel SetManagerLevelText(SelravexUISprite icon, int level, int fontSize = 50, bool italic = false, int dx = 0)
    {
        SelravexUILabel levelLabel = NGUITools.AddChild<SelravexUILabel>(icon.gameObject);
        levelLabel.name = "ManagerLevel";
        levelLabel.trueTypeFont = GlobalVars.TahomaBoldFont;
        levelLabel.fontSize = fontSize;
        levelLabel.fontStyle = italic ? FontStyle.BoldAndItalic : FontStyle.Bold;
        levelLabel.effectStyle = SelravexUILabel.Effect.Shadow;
        levelLabel.effectDistance = new Vector2(3, 4);
        levelLabel.effectColor = Color.black;
        levelLabel.color = Color.white;
        levelLabel.depth = icon.depth + 1;
        levelLabel.transform.localPosition = new Vector3(icon.width / 2f + dx, 8, 0);
        levelLabel.text = level.ToString();

        return levelLabel;
    }

    /// <summary>
    /// Adds a black label 150 units below parent and dx across, 240 wide. Its final text is mulct
    /// formatted by FormatTime with the "time" alias and showZero, so mulct is read as a number of
    /// seconds.
    /// </summary>
    public static SelravexUILabel SetPvPMulctText(SelravexUILabel parent, long mulct, int fontSize = 50, bool italic = false, int dx = 0)
    {
        SelravexUILabel mulctLabel = NGUITools.AddChild<SelravexUILabel>(parent.gameObject);
        mulctLabel.name = "PvPMulctLabel";
        mulctLabel.trueTypeFont = GlobalVars.TahomaBoldFont;
        mulctLabel.fontSize = fontSize;
        mulctLabel.fontStyle = italic ? FontStyle.BoldAndItalic : FontStyle.Bold;
        mulctLabel.effectStyle = SelravexUILabel.Effect.None;
        mulctLabel.color = Color.black;
        mulctLabel.depth = parent.depth + 1;
        mulctLabel.transform.localPosition = new Vector3(dx, -150, 0);
        mulctLabel.text = mulct.ToString();
        mulctLabel.text = FormatTime(mulct, null, "time", true);
        mulctLabel.width = 240;

        return mulctLabel;
    }

    /// <summary>
    /// Hides every module below the topmost one, except the module named "Debug" and dialogs marked
    /// AlwaysOnTop; modules that have no BaseDialog are hidden too.
    /// </summary>
    public static void DeactivateModules()
    {
        List<SelravexUIModule> modules = SelravexUIRoot.Instance.GetModules();
        // Last module has been mounted and it never should be deactivated.
        for (int i = 0; i < modules.Count - 1; i++)
        {
            BaseDialog dialog = modules[i].GetComponent<BaseDialog>();

            if (modules[i].ModuleName != "Debug")
            {
                if (dialog == null || !dialog.AlwaysOnTop)
                {
                    modules[i].gameObject.SetActive(false);
                }
            }
        }
    }

    // Activates modules to until it found Fullscreen module.
    public static void ActivateModules()
    {
        // Starts at the second-to-last module, since the last is the one on top, and activates
        // each module going down, including the first fullscreen Module11x11 it meets; modules
        // below that one keep their state.
        List<SelravexUIModule> modules = SelravexUIRoot.Instance.GetModules();
        for (int i = modules.Count - 2; i >= 0; i--)
        {
            modules[i].gameObject.SetActive(true);
            if (modules[i] is Module11x11 && (modules[i] as Module11x11).fullscreenModule)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Reuses an existing dialog of type T under the UI root by bringing it to the top, and mounts
    /// moduleName otherwise. GetComponentInChildren skips inactive objects, so a dialog hidden by
    /// DeactivateModules is not found and a new one is mounted.
    /// </summary>
    public static T MoveOnTopOrMount<T>(string moduleName) where T : BaseDialog
    {
        T dialog = SelravexUIRoot.Instance.GetComponentInChildren<T>();
        if (dialog != null)
        {
            dialog.ShowOnTop();
            return dialog;
        }
        else
        {
            return SelravexUIRoot.Instance.Mount<T>(moduleName);
        }
    }

    /// <summary>
    /// Transform position from Parents view to Childs 
    /// </summary>
    /// <param name="source">Parent</param>
    /// <param name="target">Child</param>
    public static Vector3 TransformPoint(Transform source, Transform target, float x, float y, float z = 0)
    {
        // source.TransformPoint moves (x, y, z) from source's local space into world space, and
        // InverseTransformPoint moves that into target's local space. The two transforms need not
        // be parent and child.
        return target.InverseTransformPoint(source.TransformPoint(x, y, z));
    }
  
	/// <summary>
	/// Transform position from Parents view to Childs 
	/// </summary>
	/// <param name="source">Parent</param>
	/// <param name="target">Child</param>
	public static Vector3 TransformPoint(this Transform source, Transform target, Vector3 point)
    {
        // Vector form of the same conversion, callable as an extension on source.
        return target.InverseTransformPoint(source.TransformPoint(point));
    }

    /// <summary>
    /// Zero-padded day, month, four-digit year, hour, minute and second joined by underscores, in
    /// that order.
    /// </summary>
    public static string FormatDateTime(DateTime dateTime)
    {
        string textdate = string.Format("{0:D2}_{1:D2}_{2:D4}_{3:D2}_{4:D2}_{5:D2}",
                dateTime.Day, dateTime.Month, dateTime.Year, dateTime.Hour, dateTime.Minute, dateTime.Second);

        return textdate;
    }

    /// <summary>
    /// mseconds counts milliseconds from the Unix epoch. The DateTime is built with Unspecified
    /// kind and no time-zone conversion, and it is printed as dd.MM.yyyy - HH:mm:ss.
    /// </summary>
    public static string ToDate(double mseconds)
    {
        DateTime originDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        originDate = originDate.AddMilliseconds(mseconds);

        string textdate = string.Format("{0:D2}.{1:D2}.{2:D4} - {3:D2}:{4:D2}:{5:D2}",
                originDate.Day, originDate.Month, originDate.Year, originDate.Hour, originDate.Minute, originDate.Second);

        return textdate;
    }

    /// <summary>
    /// Same epoch conversion as ToDate, returned as a DateTime instead of text.
    /// </summary>
    public static DateTime ToDateTimeMSeconds(double mseconds)
    {
        DateTime originDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        originDate = originDate.AddMilliseconds(mseconds);
        return originDate;
    }

    /// <summary>
    /// Seconds-based counterpart of ToDateTimeMSeconds.
    /// </summary>
    public static DateTime ToDateTimeSeconds(double seconds)
    {
        DateTime originDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        originDate = originDate.AddSeconds(seconds);
        return originDate;
    }

	/// <summary>
	/// Without days, only the hours component (0 to 23) is printed, so 90000 seconds (25 h) shows
	/// as 01:00:00; with days the same value shows as 01:01:00:00.
	/// </summary>
	public static string ToTimeFormat(double seconds, bool days = false)
	{
		TimeSpan time = TimeSpan.FromSeconds(seconds);
		if (!days)
		{
			return string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
		}
		else
		{
			return string.Format("{0:00}:{1:00}:{2:00}:{3:00}", time.Days, time.Hours, time.Minutes, time.Seconds);
		}
	}

    /// <summary>
    /// Value of one unit within the duration. Seconds, minutes and hours are TimeSpan components,
    /// while days are taken modulo 7 because weeks absorb whole seven-day blocks. For example, 10
    /// days gives D 3 and W 1. Unknown indices give 0.
    /// </summary>
    private static int GetTimeUnitValue(TimeSpan time, int index)
    {
        switch (index)
        {
            case (int)TimeUnit.Sec:
                return time.Seconds;
            case (int)TimeUnit.Min:
                return time.Minutes;
            case (int)TimeUnit.H:
                return time.Hours;
            case (int)TimeUnit.D:
                return time.Days % 7;
            case (int)TimeUnit.W:
                return time.Days / 7;
        }
        return 0;
    }

    /// <summary>
    /// The whole duration expressed in the given unit, with its fraction; weeks are TotalDays / 7.
    /// FormatTime floors or ceils this for the topmost unit it shows, so that unit also holds
    /// everything above it.
    /// </summary>
    private static double GetTimeUnitTotalValue(TimeSpan time, int index)
    {
        switch (index)
        {
            case (int)TimeUnit.Sec:
                return time.TotalSeconds;
            case (int)TimeUnit.Min:
                return time.TotalMinutes;
            case (int)TimeUnit.H:
                return time.TotalHours;
            case (int)TimeUnit.D:
                return time.TotalDays;
            case (int)TimeUnit.W:
                return time.TotalDays / 7;
        }
        return 0;
    }

    /// <summary>
    /// Formats seconds as up to maxUnitsCount consecutive units. It resolves the alias aliasPart
    /// plus a suffix of unit names, lowest first (for example "time_Min_H"), and passes the unit
    /// values in the same order as format arguments, followed by any additionalReplacement values.
    /// When a label is given, the label receives the alias and arguments and an empty string is
    /// returned.
    /// </summary>
    public static string FormatTime(long seconds, SelravexUILabel label, string aliasPart, bool showZero = false, object[] additionalReplacement = null,
                                                          bool ceilingTime = false, int maxUnitsCount = 2)
    {
        // Finds the first threshold the duration is below; that index is the highest unit reached.
        // For example, 3725 s is not below 60 or 3600 but is below 86400, so startIndex becomes 2
        // (hours).
        int startIndex;
        for (startIndex = 0; startIndex < timeMax.Length; startIndex++)
        {
            if (seconds < timeMax[startIndex])
                break;
        }
        // Lowest unit to show, chosen so that maxUnitsCount units end at startIndex. For 3725 s
        // with 2 units this is max(0, 2 - 2 + 1) = 1, so minutes and hours are shown.
        int endIndex = Mathf.Max(0, startIndex - maxUnitsCount + 1);

        TimeSpan timeInSeconds = TimeSpan.FromSeconds(seconds);
        int curUnitVal;

        List<object> tmpParam = new List<object>();

        bool carriedOver = false;
        
        // startIndex is reused here as the unit index. Units below endIndex are skipped, and so
        // are units past the window of maxUnitsCount, except that one extra unit is admitted while
        // a carry is pending.
        for (startIndex = 0; startIndex <= timeMax.Length; startIndex++)
        {
            if (endIndex > startIndex)
                continue;

            if (!(endIndex + maxUnitsCount >= startIndex + 1 || (carriedOver && endIndex + maxUnitsCount >= startIndex)))
                continue;

            // A single-unit window shows the whole duration in that unit, rounded up when
            // ceilingTime is set.
            if (maxUnitsCount == 1)
                curUnitVal = (int)(ceilingTime ? Math.Ceiling(GetTimeUnitTotalValue(timeInSeconds, startIndex)) : Math.Floor(GetTimeUnitTotalValue(timeInSeconds, startIndex)));
            else if (tmpParam.Count + 1 == maxUnitsCount)
            {
                // The top unit of the window takes the floored total rather than its component, so
                // nothing above it is lost. For 3725 s, hours get floor(1.03) = 1, while minutes
                // got their component, 2.
                curUnitVal = (int)Math.Floor(GetTimeUnitTotalValue(timeInSeconds, startIndex));
            }
            else
            {
                curUnitVal = GetTimeUnitValue(timeInSeconds, startIndex);
                // With ceilingTime, the first unit shown checks whether any hidden lower units are
                // non-zero, and if so it is bumped by one. For 3725 s the hidden 5 seconds set
                // carriedOver, minutes go from 2 to 3, and the result is 3 min and 1 h.
                if (ceilingTime && tmpParam.Count == 0)
                {
                    int additionalSeconds = 0;
                    for (int abc = 0; abc < startIndex; abc++)
                        additionalSeconds += GetTimeUnitValue(timeInSeconds, abc);
                    if (additionalSeconds > 0)
                        carriedOver = true;
                }
            }

            // Applies the carry. Reaching the unit's limit resets the unit to 0 and keeps the
            // carry for the next one. For example, 86399 s with ceilingTime and 2 units: minutes
            // 59 become 60 and reset to 0, hours 23 become 24 and reset to 0, the carry then
            // admits days, which become 1, and the trims below leave the suffix "_D" with the
            // value 1.
            if (carriedOver)
            {
                ++curUnitVal;
                if (startIndex < timeUnitMax.Length && curUnitVal == timeUnitMax[startIndex])
                    curUnitVal = 0;
                else
                    carriedOver = false;
            }

            tmpParam.Add(curUnitVal);
        }

        // Drops zero units from the top end while keeping at least one value; 5 seconds with two
        // units produces [5, 0], which becomes [5] with the suffix "_Sec".
        while (tmpParam.Count > 1)
        {
            if ((int)tmpParam[tmpParam.Count - 1] == 0)
                tmpParam.RemoveAt(tmpParam.Count - 1);
            else
                break;
        }

        // Drops zero units from the low end and advances endIndex so the suffix still names the
        // right units; with showZero, zeros are kept while only maxUnitsCount values remain. For
        // example, 7200 s produces [0, 2], which becomes [2] with "_H", or stays as "_Min_H" with
        // showZero.
        while (tmpParam.Count > (showZero ? maxUnitsCount : 1))
        {
            if ((int)tmpParam[0] == 0)
            {
                tmpParam.RemoveAt(0);
                ++endIndex;
            }
            else
                break;
        }

        string postfix = string.Empty;
        // One suffix segment per remaining value, named from TimeUnit starting at endIndex.
        for (startIndex = 0; startIndex < tmpParam.Count; startIndex++)
        {
            postfix = postfix + "_" + Enum.GetName(typeof(TimeUnit), endIndex + startIndex);
        }

        // Extra arguments go after the unit values, so the alias's own placeholders for them are
        // numbered past the units.
        if (additionalReplacement != null)
        {
            tmpParam.AddRange(additionalReplacement);
        }

        if (label != null)
        {
            label.Alias = aliasPart + postfix;
            label.Format(tmpParam.ToArray());
            return string.Empty;
        }
        return Localization.Format(aliasPart + postfix, tmpParam.ToArray());
    }

    /// <summary>
    /// The duration as localized text under pFontAlias's aliases: in its two highest units when
    /// trancate is set, else in every unit down to seconds; checkTimeParts drops the units that
    /// are zero (FormatTime's showZero unset).
    /// </summary>
    public static string FormatTime(long seconds, bool checkTimeParts = true, bool trancate = true, string pFontAlias = "time")
    {
        // Untruncated, maxUnitsCount is 5, so endIndex is 0 and every unit from seconds to weeks
        // is computed, with only weeks taking a total. Zeros between non-zero units are kept, and
        // ceiling rounding is never used here.
        return FormatTime(seconds, null, pFontAlias, !checkTimeParts, null, false, trancate ? 2 : timeMax.Length + 1);
    }

	/// <summary>
	/// Hours are not wrapped at 24, unlike ToTimeFormat: 90061 s gives 25 hours, (90061 - 90000) /
	/// 60 = 1 minute and 1 second, so the text is "25:01:01".
	/// </summary>
	public static string FormatTimeDoubleDots(long seconds)
	{
		long hours = seconds / (60 * 60);
		long minutes = (seconds - hours * 60 * 60) / 60;
		long sec = seconds - hours * 60 * 60 - minutes * 60;

		return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, sec);
	}

    /// <summary>
    /// Only values strictly above max switch to floored thousands with a K: 1500000 gives "1500K",
    /// while 1000000 itself prints in full.
    /// </summary>
    public static string FormatNumber(double num, double max = 1000000)
    {
        if (num > max)
        {
            return (Math.Floor(num / 1000.0).ToString() + "K");
        }
        return num.ToString();
    }
    
    /// <summary>
    /// Collects every UIRect under rootObject, inactive ones included, sorts them with
    /// CompareByAnchors, then resets and updates each anchor in that order.
    /// </summary>
    public static void UpdateAnchors(this GameObject rootObject)
    {
        List<UIRect> anchorsList = new List<UIRect>(rootObject.GetComponentsInChildren<UIRect>(true));
        anchorsList.Sort(CompareByAnchors);
        foreach (UIRect anchor in anchorsList)
        {
            anchor.ResetAndUpdateAnchors();
        }
    }

    /// <summary>
    /// Returns 1, which sorts a after b, when a is unanchored while b is anchored, or when any of
    /// a's four anchors targets b. It returns -1 in the mirrored case and 0 otherwise, so unrelated
    /// rects keep no defined order.
    /// </summary>
    private static int CompareByAnchors(UIRect a, UIRect b)
    {
        if ((!a.isAnchored && b.isAnchored) ||
            (a.leftAnchor.target == b.cachedTransform ||
            a.rightAnchor.target == b.cachedTransform ||
            a.topAnchor.target == b.cachedTransform ||
            a.bottomAnchor.target == b.cachedTransform))
        {
            return 1;
        }

        if ((!b.isAnchored && a.isAnchored) ||
            (b.leftAnchor.target == a.cachedTransform ||
            b.rightAnchor.target == a.cachedTransform ||
            b.topAnchor.target == a.cachedTransform ||
            b.bottomAnchor.target == a.cachedTransform))
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Math.Round uses banker's rounding here, so halves go to the even ten: 25 gives 20, 35 gives
    /// 40 and 26 gives 30.
    /// </summary>
    public static int RoundTo10(float value)
    {
        return (int)(Math.Round(value / 10) * 10);
    }

    /// <summary>
    /// Keeps the leading digits significant digits. For x 12345 with 2 digits, Log10 gives 4.09, so
    /// o is 4 and devider is 10^(4-1) = 1000; 12.345 rounds to 12 and the result is 12000. x must
    /// be positive for Log10 to give a magnitude.
    /// </summary>
    public static int RoundToFirstDigits(float x, int digits)
    {
        int o = (int)Math.Log10(x);
        float devider = (float)Math.Pow(10, (o - (digits - 1)));
        float roundedValue = x / devider;
        roundedValue = (float)Math.Round(roundedValue) * devider;
        return (int)roundedValue;
    }

    /// <summary>
    /// Same scaling as RoundToFirstDigits but rounding up: 12345 with 2 digits gives 13000, while
    /// 12000 stays 12000.
    /// </summary>
    public static int RoundUpToFirstDigits(float x, int digits)
    {
        int o = (int)Math.Log10(x);
        float devider = (float)Math.Pow(10, (o - (digits - 1)));
        float roundedValue = x / devider;
        roundedValue = (float)Math.Ceiling(roundedValue) * devider;
        return (int)roundedValue;
    }

    /// <summary>
    /// Same scaling but rounding down: both 12345 and 12999 with 2 digits give 12000.
    /// </summary>
    public static int RoundDownToFirstDigits(float x, int digits)
    {
        int o = (int)Math.Log10(x);
        float devider = (float)Math.Pow(10, (o - (digits - 1)));
        float roundedValue = x / devider;
        roundedValue = (float)Math.Floor(roundedValue) * devider;
        return (int)roundedValue;
    }

    /// <summary>
    /// Attempts a transfer purchase and reports whether the purchase check passed.
    /// </summary>
    public static bool TryBuyPlayer(TransferSlot player)
    {
        eShopProblems problem = eShopProblems.E_NONE;
        if (Globals.Instance.CkTransferPlayer(player, out problem))
        {
            // The result is true once CkTransferPlayer passes, even when MountingInProcess
            // suppresses the confirmation dialog.
            if (!UIRoot11x11.MountingInProcess)
            {
                ConfirmTransferDialog.Show(player);
            }
            return true;
        }
        else
        {
            // Problem flags are checked in priority order: squad space first, then boosters. Any
            // other problem goes to NotEnoughResourcesDialog, whose callback retries the whole
            // purchase.
            if ((problem & eShopProblems.E_NOT_ENOUGH_SPACE_FOR_PLAYER) != 0)
            {
                if (!UIRoot11x11.MountingInProcess)
                {
                    MaxPlayerSlotsDialog.Show();
                }
            }
            else if ((problem & eShopProblems.E_NOT_ENOUGH_BOOSTERS) != 0)
            {
                Utils.ShowProblemDialog(problem);
            }
            else
            {
                NotEnoughResourcesDialog.Show(problem, player, () => TryBuyPlayer(player));
            }
            return false;
        }
    }

	/// <summary>
	/// Blocks the sale when team has fewer than 14 players, or when the player is a goalkeeper and
	/// team holds fewer than 2 goalkeepers. An injured player only logs an error, and the
	/// confirmation is skipped while MountingInProcess is set.
	/// </summary>
	public static void TrySellPlayer(Mobile11x11.Player player, List<Mobile11x11.Player> team)
	{
		if (team.Count < 14)
		{
			MessageDialog dialog = Utils.ShowMessageDialog("error", "players_count_low", true);
			dialog.openSound = GlobalVars.SoundError;
			return;
		}

		if (player.Position == Library11x11.Positions.GK)
		{
			int gkCnt = team.FindAll(item => item.Position == Library11x11.Positions.GK).Count;
			if (gkCnt < 2)
			{
				MessageDialog dialog = Utils.ShowMessageDialog("error", "gk_count_low", true);
				dialog.openSound = GlobalVars.SoundError;
				return;
			}
		}

		if (player.HasInjury)
		{
			Debug.LogError(string.Format("Error - trying to sell injured player ID: {0}", player.PlayerId));
			return;
		}

		if (!UIRoot11x11.MountingInProcess)
		{
			ConfirmSellDialog.Show(player);
		}
	}

	/// <summary>
	/// The price is read once and passed to both the check and RegenerateStamina, so both use the
	/// same amount for the whole TeamList.
	/// </summary>
	public static bool TryRegenTeamStamina()
    {
        eShopProblems problem = eShopProblems.E_NONE;
        int staminaRefreshPrice = Globals.Instance.State.Team.GetNextStaminaRefreshPrice();
        if (Globals.Instance.CkRegenerateByBoost(staminaRefreshPrice, out problem))
        {
            Globals.Instance.RegenerateStamina(Globals.Instance.State.Team.TeamList, staminaRefreshPrice);
            return true;
        }
        Utils.ShowProblemDialog(problem);
        return false;
    }

    /// <summary>
    /// The price is the booster cost of the tour's remaining cooldown. The skip needs that price to
    /// be strictly below the booster count, so an equal count shows the not-enough-boosters dialog.
    /// </summary>
    public static bool TrySkipPvPTournamentCooldown(int tourId)
    {
        int price = Globals.Instance.GetPlayerBoostCost(Globals.Instance.State.PvPTournamentManager.GetCooldownById(tourId));
        if (price < Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_BOOST))
        {
            Globals.Instance.State.PvPTournamentManager.SkipCooldown(tourId);
            return true;
        }
        Utils.ShowProblemDialog(eShopProblems.E_NOT_ENOUGH_BOOSTERS);
        return false;
    }

    /// <summary>
    /// Builds an away variant by changing only the kit colour with the higher grayscale; on a tie
    /// the secondary colour changes. ThirdColor is not copied into the new KitInfo.
    /// </summary>
    public static KitInfo SetGuestKit(KitInfo originalKit)
    {
        Color primaryColor = originalKit.PrimaryColor;
        Color secondaryColor = originalKit.SecondaryColor;
        
        if (primaryColor.grayscale > secondaryColor.grayscale)
        {
            primaryColor = FixShirtColor(primaryColor);
        }
        else
        {
            secondaryColor = FixShirtColor(secondaryColor);
        }

        return new KitInfo()
        {
            PrimaryColor = primaryColor,
            SecondaryColor = secondaryColor,
            Type = originalKit.Type
        };
    }
    /// <summary>
    /// Moves the HSV value by 0.2: above 0.5 it drops, otherwise it rises. For example, v 0.9
    /// becomes 0.7 and v 0.3 becomes 0.5, while hue, saturation and alpha are kept.
    /// </summary>
    private static Color FixShirtColor(Color color)
    {
        float h, s, v;
        Color.RGBToHSV(color, out h, out s, out v);

        if (v > 0.5f)
        {
            v -= 0.2f;
        }
        else
        {
            v += 0.2f;
        }

        Color result = Color.HSVToRGB(h, s, v);
        result.a = color.a;

        return result;
    }

    /// <summary>
    /// Squared Euclidean distance over RGB with alpha ignored: pure red against black gives 1, and
    /// white against black gives 3.
    /// </summary>
    public static float GetColorDistance(Color color1, Color color2)
    {
        Color dif = color1 - color2;
        return dif.r * dif.r + dif.g * dif.g + dif.b * dif.b;
    }

    /// <summary>
    /// A player matches a line when either their Position or their Combination is one of that
    /// line's positions. eAll matches everyone, and filters not listed here match no one.
    /// </summary>
    public static bool CheckPlayerPosition(Mobile11x11.Player player, FilterType filterType)
    {
        switch (filterType)
        {
            case FilterType.eAll:
                return true;
            case FilterType.eGk:
                if (player.Position == Positions.GK)
                    return true;
                break;
            case FilterType.eDefence:
                if (player.Position == Positions.DL || player.Combination == Positions.DL ||
                    player.Position == Positions.DR || player.Combination == Positions.DR ||
                    player.Position == Positions.DC || player.Combination == Positions.DC ||
                    player.Position == Positions.DML || player.Combination == Positions.DML ||
                    player.Position == Positions.DMR || player.Combination == Positions.DMR)
                    return true;
                break;
            case FilterType.eMidfield:
                if (player.Position == Positions.ML || player.Combination == Positions.ML ||
                    player.Position == Positions.MR || player.Combination == Positions.MR ||
                    player.Position == Positions.MC || player.Combination == Positions.MC ||
                    player.Position == Positions.DMC || player.Combination == Positions.DMC ||
                    player.Position == Positions.AML || player.Combination == Positions.AML ||
                    player.Position == Positions.AMR || player.Combination == Positions.AMR ||
                    player.Position == Positions.AMC || player.Combination == Positions.AMC)
                    return true;
                break;
            case FilterType.eAttack:
                if (player.Position == Positions.STC || player.Combination == Positions.STC ||
                    player.Position == Positions.STL || player.Combination == Positions.STL ||
                    player.Position == Positions.STR || player.Combination == Positions.STR)
                    return true;
                break;
        }
        return false;
    }

    /// <summary>
    /// Minimum VIP level for each premium shirt type, rising from 1 to 15; any other kit type needs
    /// 0.
    /// </summary>
    public static int GetRequiredVipByKitType(int kitType)
    {
        if (kitType == (int)eKitTypes.SHIRT_1)
        {
            return 1;
        }
        else if (kitType == (int)eKitTypes.SHIRT_2)
        {
            return 3;
        }
        else if (kitType == (int)eKitTypes.SHIRT_3)
        {
            return 6;
        }
        else if (kitType == (int)eKitTypes.SHIRT_4)
        {
            return 9;
        }
        else if (kitType == (int)eKitTypes.SHIRT_5)
        {
            return 12;
        }
        else if (kitType == (int)eKitTypes.SHIRT_6)
        {
            return 15;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// True only in the "main_gui" scene with no SelravexUIDialog module mounted.
    /// </summary>
    public static bool CheckMainScreen()
    {
        bool isMainScreen = SceneManager.GetActiveScene().name == "main_gui";

        if (isMainScreen)
        {
            List<SelravexUIDialog> modules = SelravexUIRoot.Instance.GetModulesComponent<SelravexUIDialog>();

            if (modules.Count > 0)
            {
                isMainScreen = false;
            }
        }

        return isMainScreen;
    }

    /// <summary>
    /// True only in "main_gui" when exactly one dialog module is mounted and it is a T; zero
    /// dialogs or several dialogs give false.
    /// </summary>
    public static bool CheckMainScreenAndDialog<T>() where T : SelravexUIDialog
    {
        bool isRightScreen = SceneManager.GetActiveScene().name == "main_gui";

        if (isRightScreen)
        {

            List<SelravexUIDialog> modules = SelravexUIRoot.Instance.GetModulesComponent<SelravexUIDialog>();

            if (modules.Count == 1)
            {
                Debug.LogWarning("---------------------" + modules[0].GetType() + "-------------------------");
                if (!(modules[0] is T))
                {
                    isRightScreen = false;
                }
            }
            else
            {
                Debug.LogWarning("---------------------  " + modules.Count + "  -------------------------");
                isRightScreen = false;
            }
        }

        return isRightScreen;
    }

    /// <summary>
    /// Converts local team info into the pvp team structure, copying kit, tactic and every player.
    /// </summary>
    public static selrizo.pvp.Team GetPvPTeamFromInfo(TeamInfo teamInfo, bool fullList)
    {
        selrizo.pvp.Team team = new selrizo.pvp.Team();
        team.name = teamInfo.UIName;
        team.profile_id = 0;
        team.country_id = teamInfo.CountryID;

        //KIT
        team.tshirt = new Tshirt();
        team.tshirt.primary_color = SelravexUtils.ColorToInt(teamInfo.Kit.PrimaryColor);
        team.tshirt.secondary_color = SelravexUtils.ColorToInt(teamInfo.Kit.SecondaryColor);
        team.tshirt.ternary_color = SelravexUtils.ColorToInt(teamInfo.Kit.ThirdColor);
        team.tshirt.type = teamInfo.Kit.Type;

        // TACTIC
        team.strategy = new Strategy();
        team.strategy.attack_style = (int)teamInfo.Tactic.AttackStyle;
        team.strategy.general_tactic = (int)teamInfo.Tactic.GeneralTactic;
        team.strategy.tackling_style = (int)teamInfo.Tactic.TacklingStyle;

        // PLAYERS
        foreach (Mobile11x11.Player player in teamInfo.TeamList)
        {
            var serverPlayer = new selrizo.Kicker();
            serverPlayer.skill = new selrizo.Skill();
            serverPlayer.extra_skill = new selrizo.Skill();

            // Goalkeepers carry the four keeper skills and outfield players the four outfield
            // skills, each with its extra value. Athleticism is copied for both below.
            if (player.Position == Positions.GK)
            {
                serverPlayer.skill.one_on_one = player.getSkill(Library11x11.Skill.ONE_ON_ONE);
                serverPlayer.skill.reaction = player.getSkill(Library11x11.Skill.REACTION);
                serverPlayer.skill.gk_technical = player.getSkill(Library11x11.Skill.GK_TECHNICAL);
                serverPlayer.skill.positioning = player.getSkill(Library11x11.Skill.POSITIONING);

                serverPlayer.extra_skill.one_on_one = player.GetExtraSkill(Library11x11.Skill.ONE_ON_ONE);
                serverPlayer.extra_skill.reaction = player.GetExtraSkill(Library11x11.Skill.REACTION);
                serverPlayer.extra_skill.gk_technical = player.GetExtraSkill(Library11x11.Skill.GK_TECHNICAL);
                serverPlayer.extra_skill.positioning = player.GetExtraSkill(Library11x11.Skill.POSITIONING);
            }
            else
            {
                serverPlayer.skill.tackling = player.getSkill(Library11x11.Skill.TACKLING);
                serverPlayer.skill.passing = player.getSkill(Library11x11.Skill.PASSING);
                serverPlayer.skill.shooting = player.getSkill(Library11x11.Skill.SHOOTING);
                serverPlayer.skill.dribbling = player.getSkill(Library11x11.Skill.DRIBBLING);

                serverPlayer.extra_skill.tackling = player.GetExtraSkill(Library11x11.Skill.TACKLING);
                serverPlayer.extra_skill.passing = player.GetExtraSkill(Library11x11.Skill.PASSING);
                serverPlayer.extra_skill.shooting = player.GetExtraSkill(Library11x11.Skill.SHOOTING);
                serverPlayer.extra_skill.dribbling = player.GetExtraSkill(Library11x11.Skill.DRIBBLING);
            }

            serverPlayer.skill.athleticism = player.getSkill(Library11x11.Skill.ATHLETICISM);
            serverPlayer.extra_skill.athleticism = player.GetExtraSkill(Library11x11.Skill.ATHLETICISM);

            serverPlayer.level = player.Level;
            serverPlayer.first_name_ru = player.FirstNameRus;
            serverPlayer.last_name_ru = player.LastNameRus;
            serverPlayer.first_name_en = player.FirstNameEng;
            serverPlayer.last_name_en = player.LastNameEng;
            serverPlayer.position = (selrizo.Position)player.Position;
            serverPlayer.current_position = (selrizo.Position)player.CurrentPositionOnField;
            serverPlayer.saved_position = (selrizo.Position)player.SavedPosition;
            serverPlayer.default_position = (selrizo.Position)player.DefaultPosition;
            serverPlayer.stamina = (float)player.Stamina;
            serverPlayer.country_id = player.CountryID;
            serverPlayer.number = player.Number;
            serverPlayer.reds = (int)player.RedCards;
            serverPlayer.injury = player.Injury;
            // InjuryEndTime is multiplied by 1000 for injury_update_time.
            serverPlayer.injury_update_time = player.InjuryEndTime * 1000;
            serverPlayer.disqual = (int)player.Disqualification;
            serverPlayer.yellows = 0;
            serverPlayer.price = (long)player.SellPrice;

            // With fullList every player goes to main_kickers; otherwise only players with a field
            // position do, and the rest become reserve_kickers.
            if (fullList || player.CurrentPositionOnField != Positions.NONE)
            {
                team.main_kickers.Add(serverPlayer);
            }
            else
            {
                team.reserve_kickers.Add(serverPlayer);
            }
        }

        return team;
    }

    /// <summary>
    /// Flag test that is true when every bit of schemeNum is also set in pos. For example, pos bits
    /// 0110 with schemeNum 0100 give true, while schemeNum 1100 gives false.
    /// </summary>
    public static bool CheckSchemePosition(this Positions pos, Positions schemeNum)
    {
        return (pos & schemeNum) == (schemeNum);
    }

    /// <summary>
    /// Assigns the team to the positions in scheme and reports whether every position was filled.
    /// When setPlayerPosition is given, it receives each pick instead of the player's
    /// CurrentPositionOnField being set.
    /// </summary>
    public static bool SetupTeamScheme(List<Positions> scheme, Action<Mobile11x11.Player, Positions> setPlayerPosition = null)
    {
        List<Positions> schemeCopy = new List<Positions>(scheme);
        List<Mobile11x11.Player> playersCopy = new List<Mobile11x11.Player>();
        foreach (var player in Globals.Instance.State.Team.TeamList)
        {
            // Every player is cleared from the field, including those that cannot play, before the
            // eligible ones are collected.
            player.CurrentPositionOnField = Positions.NONE;
            if (player.CanBeOnField())
            {
                playersCopy.Add(player);
            }
        }

        // First pass: the best available player for each position. The index only advances when no
        // player is found, because RemoveAt shifts the next position into slot i.
        for (int i = 0; i < schemeCopy.Count;)
        {
            Mobile11x11.Player bestPlayer = Globals.Instance.BestForPosition(schemeCopy[i], playersCopy);
            if (bestPlayer != null)
            {
                if (setPlayerPosition != null)
                {
                    setPlayerPosition(bestPlayer, schemeCopy[i]);
                }
                else
                {
                    bestPlayer.CurrentPositionOnField = schemeCopy[i];
                }
                schemeCopy.RemoveAt(i);
                playersCopy.Remove(bestPlayer);
            }
            else
            {
                i++;
            }
        }

        // Second pass: positions still empty take the weakest remaining player from
        // WorseForPosition, which may return a player where BestForPosition returned none.
        for (int i = 0; i < schemeCopy.Count;)
        {
            Mobile11x11.Player worstPlayer = Globals.Instance.WorseForPosition(schemeCopy[i], playersCopy);
            if (worstPlayer != null)
            {
                if (setPlayerPosition != null)
                {
                    setPlayerPosition(worstPlayer, schemeCopy[i]);
                }
                else
                {
                    worstPlayer.CurrentPositionOnField = schemeCopy[i];
                }
                schemeCopy.RemoveAt(i);
                playersCopy.Remove(worstPlayer);
            }
            else
            {
                i++;
            }
        }

        // Only when positions were set directly: several players on the same central position are
        // spread out with Position.Generate, using a 1-based index and the count. Two DC players,
        // for example, get Generate(DC, 1, 2) and Generate(DC, 2, 2).
        if (setPlayerPosition == null)
        {
            List<Positions> foldPositions = new List<Positions>()
            {
                Positions.STC,
                Positions.AMC,
                Positions.MC,
                Positions.DMC,
                Positions.DC
            };
            foreach (Positions pos in foldPositions)
            {
                var list = Globals.Instance.State.Team.TeamList.FindAll(p => p.CurrentPositionOnField == pos);
                if (list.Count > 1)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].CurrentPositionOnField = Position.Generate(pos, i + 1, list.Count);
                    }
                }
            }
        }

        // True when every position in scheme received a player.
        return schemeCopy.Count == 0;
    }

    /// <summary>
    /// True when exactly validPlayersCount players have a field position and at least one of them
    /// is in goal.
    /// </summary>
    public static bool CheckTeamArrangementValidity(int validPlayersCount)
    {
        bool hasGK = false;
        int validPlayers = 0;
        foreach (Mobile11x11.Player player in Globals.Instance.State.Team.TeamList)
        {
            if (player.CurrentPositionOnField != Positions.NONE)
            {
                validPlayers++;
                if (player.CurrentPositionOnField == Positions.GK)
                {
                    hasGK = true;
                }
            }
        }
        return validPlayers == validPlayersCount && hasGK;
    }

    /// <summary>
    /// Runs the same two-pass pick as SetupTeamScheme on copies and sums getPowerOnPosition,
    /// without changing any player's position, so schemes can be compared before one is applied.
    /// </summary>
    public static int SchemePower(List<Positions> scheme, List<Mobile11x11.Player> players)
    {
        int sumPower = 0;
        List<Positions> schemeCopy = new List<Positions>(scheme);
        List<Mobile11x11.Player> playersCopy = new List<Mobile11x11.Player>(players);

        for (int i = 0; i < schemeCopy.Count;)
        {
            Mobile11x11.Player bestPlayer = Globals.Instance.BestForPosition(schemeCopy[i], playersCopy);
            if (bestPlayer != null)
            {
                sumPower += bestPlayer.getPowerOnPosition(schemeCopy[i]);
                schemeCopy.RemoveAt(i);
                playersCopy.Remove(bestPlayer);
            }
            else
            {
                i++;
            }
        }

        for (int i = 0; i < schemeCopy.Count;)
        {
            Mobile11x11.Player worstPlayer = Globals.Instance.WorseForPosition(schemeCopy[i], playersCopy);
            if (worstPlayer != null)
            {
                sumPower += worstPlayer.getPowerOnPosition(schemeCopy[i]);
                schemeCopy.RemoveAt(i);
                playersCopy.Remove(worstPlayer);
            }
            else
            {
                i++;
            }
        }

        return sumPower;
    }

    /// <summary>
    /// Sums LevelWhisBonuses over players who can play and currently have a field position.
    /// </summary>
    public static int TeamOnFieldSumLevel()
    {
        int result = 0;
        foreach (Mobile11x11.Player player in Globals.Instance.State.Team.TeamList)
        {
            if (player.CanBeOnField() && player.CurrentPositionOnField != Positions.NONE)
            {
                result += player.LevelWhisBonuses;
            }
        }
        return result;
    }

    /// <summary>
    /// Maps the perk by its enum name; Enum.Parse throws ArgumentException when PerkType has no
    /// member with that name.
    /// </summary>
    public static PerkType GetServerPerkType(Perk generatorPerk)
    {
        return (PerkType)Enum.Parse(typeof(PerkType), generatorPerk.ToString());
    }

    public static Perk GetGeneratorPerkType(PerkType serverPerkType)
    {
        return GetGeneratorPerkType(serverPerkType.ToString());
    }

    /// <summary>
    /// Enum.IsDefined matches the name case-sensitively, and unknown names give Perk.NULL instead
    /// of throwing.
    /// </summary>
    public static Perk GetGeneratorPerkType(string perkType)
    {
        if (Enum.IsDefined(typeof(Perk), perkType))
        {
            return (Perk)Enum.Parse(typeof(Perk), perkType);
        }
        else
        {
            return Perk.NULL;
        }
    }

    /// <summary>
    /// Resumes the current tournament if there is one. Otherwise a given country creates a new
    /// tournament and opens it, and with no country the world tour screen opens.
    /// </summary>
    public static void GoToWorldTour(int countryID = -1)
    {
        WTTournamentData wtTournament = Globals.Instance.State.WorldTour.CurrentTournament;
        Debug.Log("GoToWorldTour " + wtTournament);
        if (wtTournament != null)
        {
            GameManager.Instance.SetState(eGameState.E_WT_TOURNMENT);
        }
        else if (countryID != -1)
        {
            WTParmCountry country = Globals.Instance.Parms.WorldTourParms.GetCountry(countryID);
            Globals.Instance.State.WorldTour.CreateTournament(country);
            GameManager.Instance.SetState(eGameState.E_WT_TOURNMENT);
        }
        else
        {
            GameManager.Instance.SetState(eGameState.E_WORLD_TOUR);
        }
    }

    /// <summary>
    /// Quest target types that count as blocked; any other string gives false.
    /// </summary>
    public static bool IsQuestBlockByPvPTour(string targetType)
    {
        return targetType == "WORLD_TOUR"
                || targetType == "PVP"
                || targetType == "NEW_ZEALAND_TOURNAMENT"
                || targetType == "CHAMPIONSHIP";
    }

    /// <summary>
    /// Shows one dialog for the first matching flag, in the order builder, coach, veteran, doctor,
    /// surgeon; anything else goes to AvailabilityDialog with need. For doctor and surgeon, param
    /// is cast to Player, so it must be a Player or null.
    /// </summary>
    public static void ShowProblemDialog(eShopProblems problem, float need = 0, bool playSound = true, object param = null)
    {
        MainDialog dialog = null;
        if ((problem & eShopProblems.E_NOT_ENOUGH_BUILDER) != 0)
        {
            dialog = InsufficientSpecDialog.Show(selrizo.SpecialistType.BUILDER);
        }
        else if ((problem & eShopProblems.E_NOT_ENOUGH_COACH) != 0)
        {
            dialog = InsufficientSpecDialog.Show(selrizo.SpecialistType.COACH);
        }
        else if ((problem & eShopProblems.E_NOT_ENOUGH_VETERAN) != 0)
        {
            dialog = InsufficientSpecDialog.Show(selrizo.SpecialistType.VETERAN);
        }
        else if ((problem & eShopProblems.E_NOT_ENOUGH_DOCTOR) != 0)
        {
            dialog = InsufficientSpecDialog.Show(selrizo.SpecialistType.DOCTOR, (Mobile11x11.Player)param);
        }
        else if ((problem & eShopProblems.E_NOT_ENOUGH_SURGEON) != 0)
        {
            dialog = InsufficientSpecDialog.Show(selrizo.SpecialistType.SURGEON, (Mobile11x11.Player)param);
        }
        else
        {
            dialog = AvailabilityDialog.Show(problem, need);
        }

        // The dialog that was shown is muted when playSound is false.
        if (!playSound)
        {
            dialog.openSound = null;
        }
    }

    /// <summary>
    /// Compares RGB after truncating each channel to two decimals, with alpha ignored. For example,
    /// 0.505 and 0.509 both become 0.50 and match, while 0.499 and 0.501 become 0.49 and 0.50 and
    /// do not.
    /// </summary>
    public static bool EqualsColor(Color a, Color b)
    {
        float rA = (int)(a.r * 100) / 100f;
        float rB = (int)(b.r * 100) / 100f;
        bool rEqual = Mathf.Approximately(rA, rB);

        float gA = (int)(a.g * 100) / 100f;
        float gB = (int)(b.g * 100) / 100f;
        bool gEqual = Mathf.Approximately(gA, gB);

        float bA = (int)(a.b * 100) / 100f;
        float bB = (int)(b.b * 100) / 100f;
        bool bEqual = Mathf.Approximately(bA, bB);

        return rEqual && gEqual && bEqual;
    }

    /// <summary>
    /// Each RGB channel must differ by less than 70/255, about 0.27; alpha is ignored.
    /// </summary>
    public static bool IsCloseColor(Color a, Color b)
    {
        return Mathf.Abs(a.r - b.r) < 70f / 255f
            && Mathf.Abs(a.g - b.g) < 70f / 255f
            && Mathf.Abs(a.b - b.b) < 70f / 255f;
    }

    /// <summary>
    /// True only when both kit colours are close to c.
    /// </summary>
    public static bool IsKitCloseToColor(KitInfo kit, Color c)
    {
        return IsCloseColor(c, kit.PrimaryColor) && IsCloseColor(c, kit.SecondaryColor);
    }

    /// <summary>
    /// True when either kit colour is close to c.
    /// </summary>
    public static bool IsKitHasCloseColor(KitInfo kit, Color c)
    {
        return IsCloseColor(c, kit.PrimaryColor) || IsCloseColor(c, kit.SecondaryColor);
    }

    /// <summary>
    /// Picks a referee kit that stands apart from both teams. Black is used unless either kit is
    /// close to black in both colours; its trim is yellow unless either kit has a yellow-like
    /// colour, in which case the trim is black too. Failing black, plain yellow is used unless a
    /// kit is close to yellow in both colours, and blue is the last resort.
    /// </summary>
    public static void GetRefereeColors(KitInfo playerKit, KitInfo opponentKit, out Color mainColor, out Color decorColor)
    {
        Color yellow = new Color(0.996f, 0.8901f, 0.016f, 1f);
        Color blue = new Color(0.0901f, 0.784f, 0.9333f);

        if (!IsKitCloseToColor(playerKit, Color.black) && !IsKitCloseToColor(opponentKit, Color.black))
        {
            mainColor = Color.black;
            if (!IsKitHasCloseColor(playerKit, yellow) && !IsKitHasCloseColor(opponentKit, yellow))
            {
                decorColor = yellow;
            }
            else
            {
                decorColor = mainColor;
            }
        }
        else if (!IsKitCloseToColor(playerKit, yellow) && !IsKitCloseToColor(opponentKit, yellow))
        {
            mainColor = yellow;
            decorColor = yellow;
        }
        else
        {
            mainColor = blue;
            decorColor = blue;
        }
    }

    /// <summary>
    /// Clears GameManager's manual states, then destroys dialogs from last to first, skipping those
    /// that do not allow auto-destroy unless checkPermission is false. DestroyDialogNow receives
    /// false only for index 0, and ActivateModules then re-enables what remains.
    /// </summary>
    public static void DestroyAllDialogs(bool checkPermission = true)
    {
        GameManager.Instance.ClearManualStates();
        List<BaseDialog> dialogs = SelravexUIRoot.Instance.GetModulesComponent<BaseDialog>();
        for (int i = dialogs.Count - 1; i >= 0; i--)
        {
            if (!checkPermission || dialogs[i].AutoDestroyAllowed)
            {
                dialogs[i].DestroyDialogNow(i > 0);
            }
        }
        ActivateModules();
    }

    /// <summary>
    /// Plays only in the "main_gui" scene and only when no FullscreenDialog is open.
    /// </summary>
    public static void PlayConstructionCompleteSound()
    {
        if (SelravexUIRoot.Instance.GetComponentInChildren<FullscreenDialog>() == null)
        {
            if (SceneManager.GetActiveScene().name.CompareTo("main_gui") == 0)
            {
                MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundConstructionComplete, false);
            }
        }
    }

    /// <summary>
    /// Also plays when a StadiumUpgradeDialog is present, even if a fullscreen dialog is open.
    /// </summary>
    public static void PlaySPConstructionCompleteSound()
    {
        if (SelravexUIRoot.Instance.GetComponentInChildren<FullscreenDialog>() == null || SelravexUIRoot.Instance.GetComponentInChildren<StadiumUpgradeDialog>() != null)
        {
            if (SceneManager.GetActiveScene().name.CompareTo("main_gui") == 0)
            {
                MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundConstructionComplete, false);
            }
        }
    }

	/// <summary>
	/// Also plays when a PlayerListDialog is present, even if a fullscreen dialog is open.
	/// </summary>
	public static void PlayTrainingCompleteSound()
	{
		if (SelravexUIRoot.Instance.GetComponentInChildren<FullscreenDialog>() == null || SelravexUIRoot.Instance.GetComponentInChildren<PlayerListDialog>() != null) 
        {
			if (SceneManager.GetActiveScene ().name.CompareTo ("main_gui") == 0) {
				MonoBehaviourSingleton<SoundManager>.Instance.PlayFX (GlobalVars.SoundTrainingComplete, false);
			}
		}
	}

    /// <summary>
    /// Opens the player list state, where training happens.
    /// </summary>
    public static void GoToTraining()
    {
        GameManager.Instance.SetState(eGameState.E_PLAYER_LIST);
    }

    /// <summary>
    /// Copies the world tour opponent into the current match before switching to the team builder,
    /// passing E_WORLD_TOUR and false to SetState.
    /// </summary>
    public static void StartWTMatch()
    {
        Debug.Log(string.Format("Play tournament match {0} {1}",
                                Globals.Instance.State.WorldTour.OpponentTeam.Name,
                                Globals.Instance.State.WorldTour.OpponentTeam.IsPlayer));
        Globals.Instance.State.CurrentMatch.Opponent = Globals.Instance.State.WorldTour.OpponentTeam;
        GameManager.Instance.SetState(eGameState.E_TEAM_BUILDER, eGameState.E_WORLD_TOUR, false);
    }

    /// <summary>
    /// Replaces the player-name placeholder with the team's real name. name must not be null,
    /// because CompareTo is called on it.
    /// </summary>
    public static string GetNameWithPlayerCheck(string name)
    {
        if (name.CompareTo(Parameters.PLACEHOLDER_FOR_PLAYER_NAME) == 0)
            return Globals.Instance.State.Team.RealName;
        else
            return name;
    }

    /// <summary>
    /// Only "yes" gets a handler, QuitGame; "no" has none attached here, and the corner close
    /// button is hidden.
    /// </summary>
    public static void ShowQuitGameDialog()
    {
        MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
        if (messageDialog != null)
        {
            messageDialog.Title = "quit";
            messageDialog.Label.Alias = "quit_text";
            messageDialog.Label.trueTypeFont = GlobalVars.TahomaBoldFont;
            messageDialog.SetContentPad(102, 102, 110, 110);
            messageDialog.ShowCloseButton(false);

            DialogButton noBtn = Utils.CreateDialogButton();
            noBtn.Type = ButtonType.DialogBlue;
            noBtn.Label.Alias = "no";

            DialogButton yesBtn = Utils.CreateDialogButton();
            yesBtn.Type = ButtonType.DialogRed;
            yesBtn.Label.Alias = "yes";
            EventDelegate.Add(yesBtn.Button.onClick, QuitGame);

            DialogButton[] buttons = { noBtn, yesBtn };
            messageDialog.AddButtons(buttons);
        }
    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Example: 5999 ms gives 5 + 1 = 6 seconds, and 5000 ms also gives 6.
    /// </summary>
    public static long ConvertServerTimeFromMs(long serverTime)
    {
        return serverTime / 1000 + 1; // +1 needed to resolve rounding problems
    }

    /// <summary>
    /// Wraps the string in a rich-text color tag: "5".Colored("red") gives
    /// &lt;color=red&gt;5&lt;/color&gt;.
    /// </summary>
    public static string Colored(this string str, string color)
    {
        return string.Format("<color={0}>{1}</color>", color, str);
    }

    /// <summary>
    /// True in the main screen state when no BaseDialog module is mounted.
    /// </summary>
    public static bool IsBlankMainScreen()
    {
        return GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN && SelravexUIRoot.Instance.GetModuleComponent<BaseDialog>() == null;
    }

    /// <summary>
    /// Per-font cache of the width of "..." as measured by ClampTextWithEllipsis; it is filled on
    /// first use and never cleared.
    /// </summary>
    private static Dictionary<UnityEngine.Object, float> ellipsisWidth = new Dictionary<UnityEngine.Object, float>();

    //This method changes label.text trying to fit it in area defined by label size and add ellipsis at the end if clamping needed.
    public static void ClampTextWithEllipsis(this UILabel label, string text)
    {
        // Loads the label's font settings into NGUIText. The dot appended to the prepared text
        // makes the dot glyph available for measuring the ellipsis later.
        label.UpdateNGUIText();
        NGUIText.Prepare(text + '.'); // Use dot later as length of ellipsis

        int textLength = text.Length;
        int previousChar = 0;
        int lastFittingChar = 0;
        float symbolLength;
        float charWidth;
        float currentWidth = 0f;
        bool clamped = true;
        // Holds one width per character that fits, so its count can serve as a substring length.
        List<float> charsWidth = new List<float>();

        for (int i = 0; i < textLength; i++)
        {
            // A symbol, a multi-character sequence drawn as one image, is measured by its advance;
            // a plain character is measured by its glyph width with kerning from the previous
            // fitting character.
            BMSymbol symbol = NGUIText.useSymbols ? NGUIText.GetSymbol(text, i, textLength) : null;
            if (symbol == null)
            {
                // Get the numeric value of the character
                previousChar = (int)text[i];

                // Retrieves the glyph's character width, advance and any font / symbolsspacing
                charWidth = NGUIText.GetGlyphWidth(previousChar, lastFittingChar);
                // Zero-width glyphs add neither width nor an entry.
                if (charWidth != 0f)
                {
                    symbolLength = (NGUIText.finalSpacingX + charWidth);

                    if (currentWidth + symbolLength <= NGUIText.regionWidth)
                    {
                        charsWidth.Add(symbolLength);
                        currentWidth += symbolLength;
                    }
                    else
                    {
                        // Text won't fit, stop the loop
                        clamped = false;
                        break;
                    }
                }

                lastFittingChar = previousChar;
            }
            else // This is a symbol
            {
                // This line holds the advance of the symbol
                symbolLength = NGUIText.finalSpacingX + (symbol.advance * NGUIText.fontScale);

                if (currentWidth + symbolLength <= NGUIText.regionWidth)
                {
                    charsWidth.Add(symbolLength);
                    // Zeros stand in for the sequence's remaining characters, so the widths list
                    // stays aligned with positions in text.
                    for (int j = 0, sequenceLength = symbol.sequence.Length - 1; j < sequenceLength; j++)
                    {
                        charsWidth.Add(0f);
                    }

                    // We know that this symbol will fit into our line as computed above, so we can skip its characters now
                    // and go straight to the next character. -1 as we will advance once the loop increments.
                    i += symbol.sequence.Length - 1;

                    // Lets just ignore kerning and previousChar altogether for symbols
                    lastFittingChar = 0;

                    currentWidth += symbolLength;
                }
                else
                {
                    // Text won't fit, stop the loop
                    clamped = false;
                    break;
                }
            }
        }

        // Only overflowing text gets an ellipsis; text that fits is assigned unchanged.
        if (!clamped)
        {
            if (!ellipsisWidth.ContainsKey(label.ambigiousFont))
            {
                // The ellipsis width is one dot plus two dots kerned after a dot.
                ellipsisWidth[label.ambigiousFont] = NGUIText.GetGlyphWidth('.', 0) + NGUIText.GetGlyphWidth('.', '.') * 2;
            }
            currentWidth += ellipsisWidth[label.ambigiousFont];

            int charsCount = charsWidth.Count;
            // Removes characters from the end until the text plus the ellipsis fits; with no room
            // at all the result is just "...".
            while (charsCount > 0 && currentWidth > NGUIText.regionWidth)
            {
                currentWidth -= charsWidth[--charsCount];
            }

            label.text = text.Substring(0, charsCount) + "...";
        }
        else
        {
            label.text = text;
        }
    }

    /// <summary>
    /// Empties the first team, substitutes and penalty list, and nulls all four set-piece takers.
    /// </summary>
    public static void Clear(this Order order)
    {
        order.FirstTeam.Clear();
        order.Substitutes.Clear();
        order.RightFreekick = order.LeftFreekick = null;
        order.RightCorner = order.LeftCorner = null;
        order.PenaltyList.Clear();
    }

    /// <summary>
    /// Resolves each role's player IDs to footballers of the order's first team by shirt number.
    /// The first two free-kick and corner entries become the left and right takers, and all penalty
    /// entries replace PenaltyList. Unresolved IDs leave null entries.
    /// </summary>
    public static void OrderFillRoles(this Order order, TeamRoles roles, List<Mobile11x11.Player> players)
    {
        var team = order.FirstTeam;
        Footballer[] roleIds = FillRoleList(roles.free_kick_kicker_ids, players, team);
        Footballer[] cornerIds = FillRoleList(roles.corner_kicker_ids, players, team);
        Footballer[] penaltyIds = FillRoleList(roles.penalty_kicker_ids, players, team);

        order.LeftFreekick = roleIds.GetLeftPlayer();
        order.RightFreekick = roleIds.GetRightPlayer();
        order.LeftCorner = cornerIds.GetLeftPlayer();
        order.RightCorner = cornerIds.GetRightPlayer();

        order.PenaltyList.Clear();
        order.PenaltyList.AddRange(penaltyIds);
    }

    /// <summary>
    /// null for an empty list, otherwise the first entry.
    /// </summary>
    public static Footballer GetLeftPlayer(this IList<Footballer> list)
    {
        return list.Count == 0 ? null : list[0];
    }

    /// <summary>
    /// null when the list has fewer than 2 entries, otherwise the second entry.
    /// </summary>
    public static Footballer GetRightPlayer(this IList<Footballer> list)
    {
        return list.Count < 2 ? null : list[1];
    }

    /// <summary>
    /// The result has one slot per role ID, in the same order. A slot stays null when the ID is not
    /// in playersList or when no footballer has that player's number.
    /// </summary>
    private static Footballer[] FillRoleList(List<int> roleIds, List<Mobile11x11.Player> playersList, List<Footballer> orderFootballersList)
    {
        Footballer[] footballers = new Footballer[roleIds.Count];
        for (int i = 0; i < roleIds.Count; ++i)
        {
            long playerId = roleIds[i];
            Mobile11x11.Player player = playersList.Find(p => p.PlayerId == playerId);
            if (player != null)
            {
                footballers[i] = orderFootballersList.Find(ft => ft.Number == player.Number);
            }
        }
        return footballers;
    }

    /// <summary>
    /// With N names in eTourStage and stage value v, returns N - v - 2; for example, N 6 and v 2
    /// give 2.
    /// </summary>
    public static int GetStageToInt(eTourStage stage)
    {
        int count = Enum.GetNames(typeof(eTourStage)).Length;
        return count - (int)stage - 2;
    }

    /// <summary>
    /// Opens the offerwall only when the READ_PHONE_STATE permission is granted; otherwise a native
    /// dialog explains the denial.
    /// </summary>
    public static void ShowTapjoy()
    {
        bool permission = PermissionsManager.Current.CheckPermission("android.permission.READ_PHONE_STATE");
        if (permission)
        {
            MonoBehaviourSingleton<AdsController>.Instance.ShowTapjoyOfferwall();
        }
        else
        {
            Utils.ShowNativeMessageDialog("attention", "permission_explanation_read_phone_state_denied", "ok", null);
        }
    }

    /// <summary>
    /// Builds a KitInfo through its Init from the pvp shirt.
    /// </summary>
    public static KitInfo ShirtToKitInfo(Tshirt shirt)
    {
        KitInfo ki = new KitInfo();
        ki.Init(shirt);
        return ki;
    }

    /// <summary>
    /// Only final, eights, semi and quarter are mapped; any other stage gives E_UNDEFINED.
    /// </summary>
    public static eTourStage StageToTourStage(Stage stage)
    {
        switch (stage)
        {
            case Stage.FINAL:
                return eTourStage.E_FINAL;
            case Stage.EIGHTS:
                return eTourStage.E_EIGHTS;
            case Stage.SEMI:
                return eTourStage.E_SEMI;
            case Stage.QUARTER:
                return eTourStage.E_QUATER;
            default:
                return eTourStage.E_UNDEFINED;
        }
    }

    /// <summary>
    /// A player in a tournament that has not started goes to the tours list; otherwise the schedule
    /// opens.
    /// </summary>
    public static void ShowPvPTournament()
    {
        if (Globals.Instance.State.PvPTournamentManager.IsInTournament && !Globals.Instance.State.PvPTournamentManager.TourIsStarted)
        {
            GameManager.Instance.SetState(eGameState.E_PVP_TOURS_LIST);
        }
        else
        {
            GameManager.Instance.SetState(eGameState.E_PVP_TOURNMENT_SCHEDULE);
        }
    }

    /// <summary>
    /// Fills the substitution limit message with MaxSubstCount.
    /// </summary>
    public static void ShowSubstLimitDialog()
    {
        MessageDialog messageDialog = Utils.ShowMessageDialog(string.Empty, "substitution_limit");
        messageDialog.Label.Format(Globals.Instance.Parms.MaxSubstCount);
    }

    /// <summary>
    /// Centre of the circle on which the chord From-To subtends AngleSector degrees. The
    /// perpendicular (From.y - To.y, To.x - From.x) has the chord's length and is divided by 2
    /// tan(angle / 2). For example, From (0,0), To (2,0) and 90 degrees give offset (0,1), so the
    /// centre is (1,0) - (0,1) = (1,-1), which is at distance √2 from both points.
    /// </summary>
    public static Vector3 Center(Vector3 From, Vector3 To, float AngleSector)
    {
        // distance between the points
        Vector3 vDistance = new Vector3(From.y - To.y, To.x - From.x) / (2.0f * Mathf.Tan(AngleSector * Mathf.Deg2Rad * 0.5f));
        return (((To + From) * 0.5f) - vDistance);
    }

    /// <summary>
    /// Unlisted resource types fall back to boosters, since currencyType starts as E_BOOST.
    /// </summary>
    public static void ApplyRewardFromIncome(Income income)
    {
        eCurrency currencyType = eCurrency.E_BOOST;
        switch (income.type)
        {
            case ResourceType.BOOSTERS:
                currencyType = eCurrency.E_BOOST;
                break;
            case ResourceType.MONEY:
                currencyType = eCurrency.E_MONEY;
                break;
            case ResourceType.XP:
                currencyType = eCurrency.E_XP;
                break;
        }
        Globals.Instance.State.Resources.AddResourceCount(currencyType, income.currency.delta);
    }
}
