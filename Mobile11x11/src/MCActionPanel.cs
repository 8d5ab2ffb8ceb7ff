/*
 * Drives one training panel for a single master-class type, from picking a player through paying,
 * waiting and collecting the result. Init must run first: it stores the type and the dictionary
 * shared by all panels, creates the player slot and the action button, and fills in the title,
 * image and description. If a building requirement is unmet, the panel stays blocked until a
 * building-upgrade event clears it. The panel then moves through event listeners: the
 * training-start event calls StartTrain, which follows a global timer tick. Position and perk
 * panels then wait for a result event, while talent panels go straight to the end event.
 * OnTrainEnd empties the slot and listens for the start event again, so every panel can be reused.
 */
using selrizo;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class MCActionPanel : MonoBehaviour
{
    [SerializeField]
    private SelravexUISprite _background;

    [SerializeField]
    private SelravexUILabel _titleLabel;

    [SerializeField]
    private UITexture _image;

    [SerializeField]
    private UIWidget _playerContainer;

    [SerializeField]
    private SelravexUILabel _descriptionLabel;

    [SerializeField]
    private DialogButtonCreator _buttonCreator;

    [SerializeField]
    private SelravexUISprite _blockSprite;

    [SerializeField]
    private SelravexUILabel _blockLabel;

    /// <summary>
    /// The training type this panel serves. Every panel receives the same master-class events, and
    /// each handler compares the event player's type with this value so it only acts on its own
    /// training.
    /// </summary>
    private MasterClassType _mcType;

    private MasterClassPlayer _mcPlayer;

    private DialogButton _button;

    /// <summary>
    /// Owned by MasterClassContent and holding every panel, this one included. It is read only when
    /// a player is clicked, so it lists all three panels by then.
    /// </summary>
    private System.Collections.Generic.Dictionary<MasterClassType, MCActionPanel> _actionsPanels;

    /// <summary>
    /// The setter assigns the player and goes straight into the training state. It is used for
    /// players who are already training when the screen opens. It needs Init to have run first,
    /// because _mcPlayer is created there.
    /// </summary>
    public Player TrainingPlayer
    {
        get
        {
            return _mcPlayer.Player;
        }
        set
        {
            _mcPlayer.Player = value;
            StartTrain();
        }
    }

    /// <summary>
    /// Setting the width resizes the background, then refreshes anchors on this object so anchored
    /// children follow the new width.
    /// </summary>
    public int Width
    {
        get
        {
            return _background.width;
        }
        set
        {
            _background.width = value;
            Utils.UpdateAnchors(gameObject);
        }
    }

    public void Init(MasterClassType type, System.Collections.Generic.Dictionary<MasterClassType, MCActionPanel> actionsPanels)
    {
        _mcType = type;
        _actionsPanels = actionsPanels;
        _mcPlayer = SelravexUtils.AddChild<MasterClassPlayer>(_playerContainer.gameObject, GlobalVars.MasterClassPlayerPath);
        EventDelegate.Add(_mcPlayer.Button.onClick, OnPlayerClick);
        EventDelegate.Add(_mcPlayer.CancelButton.onClick, OnRemovePlayer);
        SelravexUtils.AdjustDepth(_mcPlayer.gameObject, 1, true);
        _button = _buttonCreator.CreateButton();
        // The button stays disabled until OnSelectPlayer sets a player and a price.
        _button.ButtonEnabled = false;
        // A type not listed here leaves the title, image and description as the prefab set them.
        switch (_mcType)
        {
        case MasterClassType.POSITION_TRAINING:
            _titleLabel.Alias = "mc_tactics_header";
            _image.mainTexture = GlobalLoad.Get<Texture>(GlobalVars.MasterClassTexturesPath + "tactics.png");
            _descriptionLabel.Alias = "mc_tactics_description";
            break;
        case MasterClassType.PERK_TRAINING:
            _titleLabel.Alias = "mc_ball_header";
            _image.mainTexture = GlobalLoad.Get<Texture>(GlobalVars.MasterClassTexturesPath + "ball.png");
            _descriptionLabel.Alias = "mc_ball_description";
            break;
        case MasterClassType.TALENT_TRAINING:
            _titleLabel.Alias = "mc_individual_header";
            _image.mainTexture = GlobalLoad.Get<Texture>(GlobalVars.MasterClassTexturesPath + "individual.png");
            _descriptionLabel.Alias = "mc_individual_description";
            break;
        }
        // A null result means every dependency of this training type is met. Otherwise the first
        // unmet one names the building and level to show.
        Mobile11x11.Dependency firstProblemDependency = Singleton<Globals>.Instance.GetFirstProblemDependency(Singleton<Globals>.Instance.Parms.MasterClassParms.TrainingParms[_mcType].Dependencies);
        if (firstProblemDependency != null)
        {
            _button.gameObject.SetActive(false);
            _blockSprite.gameObject.SetActive(true);
            // Finds the building definition with the same type as the unmet dependency, so its
            // localized name and the required level can fill the block label.
            BuildingParm buildingParm = Singleton<Globals>.Instance.Parms.BuildParameters.Find((BuildingParm b) => b.Type == firstProblemDependency.Type);
            _blockLabel.Format(Localization.Get(buildingParm.Alias).String, firstProblemDependency.RequiredLevel);
            _mcPlayer.Enabled = false;
            // Listens for upgrades only while the panel is blocked. OnBuildingUpgrade removes this
            // listener once nothing is missing.
            EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, OnBuildingUpgrade);
        }
        EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_START, OnTrainStart);
    }

    /// <summary>
    /// Runs the same dependency check again after each upgrade. If two buildings are required and
    /// only one is upgraded, the second one is still returned and the panel stays blocked and
    /// subscribed.
    /// </summary>
    private void OnBuildingUpgrade(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        Mobile11x11.Dependency firstProblemDependency = Singleton<Globals>.Instance.GetFirstProblemDependency(Singleton<Globals>.Instance.Parms.MasterClassParms.TrainingParms[_mcType].Dependencies);
        if (firstProblemDependency == null)
        {
            _button.gameObject.SetActive(true);
            _blockSprite.gameObject.SetActive(false);
            _mcPlayer.Enabled = true;
            EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, OnBuildingUpgrade);
        }
    }

    /// <summary>
    /// Builds the list of players offered for selection. It leaves out anyone already placed in any
    /// panel, including this one, anyone injured, and anyone the training parameters mark as not
    /// available for this type.
    /// </summary>
    private void OnPlayerClick()
    {
        PlayerList playerList = new PlayerList();
        foreach (Player player in Singleton<Globals>.Instance.State.Team.TeamList)
        {
            bool inTraining = false;
            foreach (MCActionPanel panel in _actionsPanels.Values)
            {
                if (panel.TrainingPlayer == player)
                {
                    inTraining = true;
                    break;
                }
            }
            if (!(inTraining || player.HasInjury || !Singleton<Globals>.Instance.Parms.MasterClassParms.IsTrainAvailable(_mcType, player)))
            {
                playerList.Add(player);
            }
        }
        ChoosePlayerDialog.Show(playerList, OnSelectPlayer, _mcType);
    }

    /// <summary>
    /// Shows the chosen player and puts this type's price for that player on the button, which
    /// enables it.
    /// </summary>
    private void OnSelectPlayer(Player player)
    {
        _mcPlayer.Player = player;
        _button.Label.Alias = "image_value58";
        _button.Label.Format("union_points", Singleton<Globals>.Instance.Parms.MasterClassParms.GetTrainPrice(_mcType, player));
        _button.ButtonEnabled = true;
    }

    private void OnRemovePlayer()
    {
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
        _button.Label.Alias = "action_train";
        _button.ButtonEnabled = false;
    }

    /// <summary>
    /// The parameter defaults to null, so StartTrain can call this directly as well as through the
    /// timer tick. While time remains, it shows the time left and the cost to skip. Once time is
    /// up, it stops listening and switches to the finish label.
    /// </summary>
    private void UpdateTimer(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        if (_mcPlayer.Player.MasterClassTrainTime <= 0f)
        {
            Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateTimer);
            _button.Label.Alias = "finish_now";
            _button.ButtonEnabled = true;
            _button.PlaySoundOnClick = false;
        }
        else
        {
            // The float time is truncated before formatting, so 125.7 seconds is shown as 125.
            _button.Label.Format(Utils.FormatTime((int)_mcPlayer.Player.MasterClassTrainTime), "booster_icon_big", _mcPlayer.Player.FinishMasterClassTrainCost);
            _button.PlaySoundOnClick = true;
        }
    }

    /// <summary>
    /// Picks one of three actions from the player's state. With no active training, it checks
    /// whether training can start. With time left, it tries to skip the wait. With time up, it
    /// collects the result in the way that depends on the type.
    /// </summary>
    public void OnTrainButtonClick()
    {
        eShopProblems problem = eShopProblems.E_NONE;
        int cost = 0;
        if (!_mcPlayer.Player.MasterClassTrainActive)
        {
            Singleton<Globals>.Instance.CkMasterClassAvailability(_mcPlayer.Player, _mcType, out problem, out cost);
            if (problem == eShopProblems.E_NONE)
            {
                ConfirmMCDialog.Show(_mcPlayer.Player, _mcType);
            }
            else if ((problem & eShopProblems.E_NOT_ENOUGH_VETERAN) != 0)
            {
                Utils.ShowProblemDialog(problem);
            }
            else
            {
                NotEnoughResourcesDialog notEnoughResourcesDialog = NotEnoughResourcesDialog.Show(eCurrency.E_UNION_POINTS, cost, "not_enough_resources_union_points_mc_text", OnTrainButtonClick);
                notEnoughResourcesDialog.openSound = null;
            }
            // No training is active yet, so the button is left enabled. Confirming in the dialog
            // leads to the training-start event.
            return;
        }
        if (_mcPlayer.Player.MasterClassTrainTime > 0f)
        {
            Singleton<Globals>.Instance.CkMasterClassSkipAvailability(_mcPlayer.Player, out problem);
            if (problem == eShopProblems.E_NONE)
            {
                SFSllxll.Instance.MasterClassBoostTrainingRequest(_mcPlayer.Player);
            }
            else
            {
                Utils.ShowProblemDialog(problem);
                // Returning here keeps the button enabled after a failed skip, so the player can
                // try again.
                return;
            }
        }
        else
        {
            switch (_mcType)
            {
            case MasterClassType.POSITION_TRAINING:
                // If the position results are not loaded yet, this shows the loader and requests
                // them. OnTrainResult then opens the dialog when they arrive.
                if (_mcPlayer.Player.MasterClassPositions == null)
                {
                    Preloader.Instance.Show(string.Empty);
                    SFSllxll.Instance.MasterClassTrainingResultRequest(_mcPlayer.Player);
                    break;
                }
                EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, OnPlayerCombinationDialogClose);
                EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_END, OnTrainEnd);
                PlayerCombinationDialog.Show(_mcPlayer.Player);
                break;
            case MasterClassType.TALENT_TRAINING:
                // The talent is added locally and the results dialog opens before the completion
                // request is sent. The end listener added in StartTrain then resets the panel.
                _mcPlayer.Player.AddTalent();
                MasterClassResultsDialog.Show(_mcPlayer.Player);
                SFSllxll.Instance.MasterClassTrainingCompleteRequest(_mcPlayer.Player);
                break;
            default:
                if (_mcPlayer.Player.MasterClassPerks == null)
                {
                    Preloader.Instance.Show(string.Empty);
                    SFSllxll.Instance.MasterClassTrainingResultRequest(_mcPlayer.Player);
                    break;
                }
                EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, OnChoosePerkDialogClose);
                EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_END, OnTrainEnd);
                ChoosePerkDialog.Show(_mcPlayer.Player);
                break;
            }
        }
        // Reached after a skip request or any finish path. The button stays disabled until a
        // dialog-close handler, the timer reaching zero, or a new training enables it again.
        _button.ButtonEnabled = false;
    }

    /// <summary>
    /// Runs once per open dialog, because it unsubscribes itself. The button is enabled again only
    /// if the dialog closed with no combination chosen, so the result can be opened again.
    /// </summary>
    private void OnPlayerCombinationDialogClose(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, OnPlayerCombinationDialogClose);
        if (_mcPlayer.Player != null && _mcPlayer.Player.Combination == Library11x11.Positions.NONE)
        {
            _button.ButtonEnabled = true;
        }
    }

    /// <summary>
    /// Runs once per open dialog, because it unsubscribes itself. If perks are still waiting to be
    /// chosen, the button is enabled again so the player can reopen the choice.
    /// </summary>
    private void OnChoosePerkDialogClose(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        EventManager.Instance.removeEventListener(InGameEvent.DIALOG_CLOSED, OnChoosePerkDialogClose);
        if (_mcPlayer.Player != null && _mcPlayer.Player.MasterClassPerks != null)
        {
            _button.ButtonEnabled = true;
        }
    }

    /// <summary>
    /// The event content is cast to Player. The training starts only if that player's type matches
    /// this panel.
    /// </summary>
    private void OnTrainStart(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        Player player = callEventArgs.Content as Player;
        if (player.MasterClassType == _mcType)
        {
            StartTrain();
        }
    }

    /// <summary>
    /// Locks the slot by hiding cancel and turning off its collider, then starts following the
    /// timer. The START listener is removed, so later starts of the same type are ignored until
    /// OnTrainEnd adds it back.
    /// </summary>
    private void StartTrain()
    {
        _mcPlayer.CancelButton.gameObject.SetActive(false);
        _mcPlayer.GetComponent<Collider>().enabled = false;
        _button.Label.Alias = "string_image_value58";
        _button.PlaySoundOnClick = true;
        Selravex.Utils.GlobalTimer.Instnce.addEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateTimer);
        // Updating at once shows the correct label before the first tick.
        UpdateTimer();
        _button.ButtonEnabled = true;
        // Position and perk results must come from the server before they can be shown. Talent
        // training needs no such result and only waits for the end event.
        if (_mcType != MasterClassType.TALENT_TRAINING)
        {
            EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_RESULT, OnTrainResult);
        }
        else
        {
            EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_END, OnTrainEnd);
        }
        EventManager.Instance.removeEventListener(InGameEvent.MASTER_CLASS_TRAINING_START, OnTrainStart);
    }

    /// <summary>
    /// Once this panel's result has arrived, it hides the loader, opens the choice dialog for the
    /// type, and replaces its result listener with the end listener.
    /// </summary>
    private void OnTrainResult(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        Player player = callEventArgs.Content as Player;
        if (player.MasterClassType == _mcType)
        {
            Preloader.Instance.Hide();
            switch (_mcType)
            {
            case MasterClassType.POSITION_TRAINING:
                EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, OnPlayerCombinationDialogClose);
                PlayerCombinationDialog.Show(_mcPlayer.Player);
                break;
            case MasterClassType.PERK_TRAINING:
                EventManager.Instance.addEventListener(InGameEvent.DIALOG_CLOSED, OnChoosePerkDialogClose);
                ChoosePerkDialog.Show(_mcPlayer.Player);
                break;
            }
            EventManager.Instance.removeEventListener(InGameEvent.MASTER_CLASS_TRAINING_RESULT, OnTrainResult);
            EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_END, OnTrainEnd);
        }
    }

    /// <summary>
    /// Clears the slot, which brings back the empty placeholder and hides cancel through the slot's
    /// redraw. It also makes the slot clickable again, resets the button, and goes back to waiting
    /// for a start event.
    /// </summary>
    private void OnTrainEnd(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        Player player = callEventArgs.Content as Player;
        if (player.MasterClassType == _mcType)
        {
            _mcPlayer.Player = null;
            _mcPlayer.GetComponent<Collider>().enabled = true;
            _button.Label.Alias = "action_train";
            _button.ButtonEnabled = false;
            _button.PlaySoundOnClick = true;
            EventManager.Instance.removeEventListener(InGameEvent.MASTER_CLASS_TRAINING_END, OnTrainEnd);
            EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_START, OnTrainStart);
        }
    }

    /// <summary>
    /// Removes every listener this panel may have added, whatever state it is in, and resets the
    /// shared player-dialog filter to show all players.
    /// </summary>
    private void OnDestroy()
    {
        Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, UpdateTimer);
        EventManager.Instance.removeEventListener(InGameEvent.MASTER_CLASS_TRAINING_START, OnTrainStart);
        EventManager.Instance.removeEventListener(InGameEvent.MASTER_CLASS_TRAINING_RESULT, OnTrainResult);
        EventManager.Instance.removeEventListener(InGameEvent.MASTER_CLASS_TRAINING_END, OnTrainEnd);
        EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, OnBuildingUpgrade);
        ChoosePlayerDialog.FilterType = FilterType.eAll;
    }
}
