/*
 * Builds and drives the player profile panel: the Player setter lays out the avatar, position,
 * talent, perks, level, a row of skill bars with plus buttons, the rarity badge and the buttons
 * for the chosen ProfileType. Skill points are spent on _playerCopy, so plus clicks, cancel and
 * save move values between _playerCopy and _player, and _save marks that spending is pending.
 * SetupActionBtn, UpdateTime and OnActionClick share one priority order (injury unless saving,
 * then training, then saving, otherwise train), so the label, the countdown and the click handler
 * agree. Game events and the global tick call back into the panel until OnDestroy removes the
 * listeners, and Type must be set before Player because the setter reads it.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Library11x11;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;
using selrizo;
using Skill = Library11x11.Skill;

public class PlayerProfileContent : MonoBehaviour
{
    private const int skillsTablePlusPadX = 4;

    public enum ProfileType
    {
        PlayersList,
        Transfer,
        Builder,
        Opponent
    }

    [NonSerialized]
    public PlayerProfileDialog Dialog;

    [SerializeField]
    private UITable _table;

    private PlayerProfileAvatar _avatar;

    private PlayerPosition _position;

    private PlayerTalent _talent;
	
	private PlayerPerks _perks;
	
	private PlayerLevel _level;

    [SerializeField]
    private DialogButtonCreator _actionBtnCreator;

    [SerializeField]
    private DialogButtonCreator _cancelSkillsBtnCreator;

    [SerializeField]
    private DialogButtonCreator _sellOrBuyBtnCreator;

    [SerializeField]
    private SelravexUILabel _actionLbl;

    [SerializeField]
    private SelravexUILabel _priceLbl;

    [SerializeField]
    private SelravexUILabel _rarityLbl;

    [SerializeField]
    private SelravexUISprite _rarityBack;

    [SerializeField]
    private SelravexUILabel _addLvlRarityLbl;

    [SerializeField]
    private SelravexUILabel _addLvlPerkLbl;

    [SerializeField]
    private SelravexUILabel _skillPointsCount;

    private List<UIButton> skillPlusButtons;

    private List<PlayerProgressBar> _skillProgressBars;

    private DialogButton _actionBtn;

    private DialogButton _cancelSkillsBtn;

    private DialogButton _sellOrBuyBtn;

    /// <summary>
    /// True while there are skill points to spend or spent points not yet saved. It is set by the
    /// Player setter when the copy starts with points and by TrainEnd, and cleared only by
    /// OnSaveClick; while it is set, an injury no longer takes over the action button.
    /// </summary>
    private bool _save;

    /// <summary>
    /// Guards the tick subscription, so SetupActionBtn, which runs many times, adds UpdateTime to
    /// GlobalTimer at most once until UpdateTime removes itself.
    /// </summary>
    private bool _timerActive;

    [SerializeField]
    private GameObject _botLines;

    [NonSerialized]
    public ProfileType Type;

    /// <summary>
    /// Working copy that plus clicks change. Its skills and points reach _player only in
    /// OnSaveClick, and OnCancelSkillsClick resets it from _player.
    /// </summary>
    private Player _playerCopy;

    private Player _player;

    /// <summary>
    /// Skill rows for outfield players, in table order. Each entry becomes one progress bar with a
    /// plus button, and OnPlusClick maps the bar's type back to a Skill.
    /// </summary>
    private static readonly PlayerProgressBar.ValueType[] types = new PlayerProgressBar.ValueType[5]
    {
        PlayerProgressBar.ValueType.Tackling,
        PlayerProgressBar.ValueType.Passing,
        PlayerProgressBar.ValueType.Athleticism,
        PlayerProgressBar.ValueType.Shooting,
        PlayerProgressBar.ValueType.Technical
    };

    /// <summary>
    /// Used instead of types when the primary position is GK. Athleticism is in both lists and maps
    /// to the same skill.
    /// </summary>
    private static readonly PlayerProgressBar.ValueType[] gk_types = new PlayerProgressBar.ValueType[5]
    {
        PlayerProgressBar.ValueType.Reaction,
        PlayerProgressBar.ValueType.OneOnOne,
        PlayerProgressBar.ValueType.Athleticism,
        PlayerProgressBar.ValueType.Positioning,
        PlayerProgressBar.ValueType.GkTechnical
    };

    /// <summary>
    /// The buttons are made here, before the Player setter runs, because the setter sets their
    /// labels and states. Cancel starts hidden until a point is spent.
    /// </summary>
    private void Awake()
    {
        _actionBtn = _actionBtnCreator.CreateButton();
        _cancelSkillsBtn = _cancelSkillsBtnCreator.CreateButton();
        _cancelSkillsBtn.gameObject.SetActive(false);
        _sellOrBuyBtn = _sellOrBuyBtnCreator.CreateButton();
    }

    public Player Player
    {
        get
        {
            return _player;
        }
        set
        {
            // Each assignment replaces both references and adds a new set of child widgets, bars
            // and plus buttons.
            _player = value;
            _playerCopy = new Player(_player);
            // A player who already has unspent points opens in save mode, so the action button
            // shows save instead of train.
            if (_playerCopy.SkillPoints > 0)
            {
                _save = true;
            }
            _avatar = gameObject.AddChild<PlayerProfileAvatar>(GlobalVars.PlayerProfileAvatarPath);
            _avatar.transform.localPosition = new Vector3(-555f, 222f);
            _avatar.Player = _player;
            _position = gameObject.AddChild<PlayerPosition>(GlobalVars.PlayerPositionBigPath);
            _position.transform.localPosition = new Vector3(296f, 546f);
            _position.Player = _player;
            _position.gameObject.AdjustDepth(5);
            _talent = gameObject.AddChild<PlayerTalent>(GlobalVars.PlayerTalentBigPath);
            _talent.transform.localPosition = new Vector3(299f, 417f);
            _talent.Player = _player;
            _talent.gameObject.AdjustDepth(5);
			
			_perks = _botLines.AddChild<PlayerPerks>(GlobalVars.PlayerPerksPath);
			UIGrid grid = _perks.GetComponent<UIGrid>();
			grid.pivot = UIWidget.Pivot.Center;
			_perks.transform.localPosition = new Vector3(253f, 160f);
			_perks.Type = PlayerPerks.eType.BIG;
			_perks.Player = _player;
			_perks.gameObject.AdjustDepth(5);
			
			_level = _botLines.AddChild<PlayerLevel>(GlobalVars.PlayerLevelPath);
			_level.transform.localPosition = new Vector3(248f, 24f);
            _level.Player = _player;
			_level.hintCreator.enabled = true;
			_level.gameObject.AdjustDepth(5);
			
            if (skillPlusButtons == null)
            {
                skillPlusButtons = new List<UIButton>();
            }
            if (_skillProgressBars == null)
            {
                _skillProgressBars = new List<PlayerProgressBar>();
            }
            UIButton plusButton = null;
            PlayerProgressBar playerProgressBar;
            // Goalkeepers get the gk_types rows and everyone else gets the outfield rows, chosen
            // from the copy's primary position.
            Library11x11.Positions primaryPosition = Library11x11.Position.GetPrimaryPosition(_playerCopy.Position);
            PlayerProgressBar.ValueType[] valueTypes = ((primaryPosition == Library11x11.Positions.GK) ? gk_types : types);
            foreach (PlayerProgressBar.ValueType type in valueTypes)
            {
                playerProgressBar = _table.gameObject.AddPlayerProgressBar(_playerCopy, type);
                playerProgressBar.Width = ((Type != ProfileType.Opponent) ? 800 : 780);
                _skillProgressBars.Add(playerProgressBar);
                // The plus button is a child of its bar, which OnPlusClick relies on to find the
                // bar through transform.parent.
                plusButton = playerProgressBar.gameObject.AddChild<UIButton>(GlobalVars.PlusButtonPath);
                // The x position is the bar width plus half the sprite width plus 4 minus 5. For
                // an 800 bar and a 40-wide sprite that is 800 + 20 + 4 - 5 = 819.
                plusButton.transform.localPosition = new Vector3((float)((int)playerProgressBar.Width + plusButton.GetComponent<SelravexUISprite>().width / 2 + 4 - 5), 0f);
                UIEventListener.Get(plusButton.gameObject).onClick += OnPlusClick;
                skillPlusButtons.Add(plusButton);
            }
            // Anchors are refreshed and the table repositioned only after all rows exist, so the
            // new bars are laid out together.
            _table.gameObject.UpdateAnchors();
            _table.Reposition();
            // The heading follows the original player's points: "player_skill_points" when any are
            // unspent, "player_skills" otherwise.
            if (_player.SkillPoints > 0)
            {
                _skillPointsCount.Alias = "player_skill_points";
            }
            else
            {
                _skillPointsCount.Alias = "player_skills";
            }
            SkillButtonsUpdate();
            SetupRarity();
            // An extra perk level badge is added only when the bonus is positive; otherwise its
            // label is hidden.
            if (_player.AdditionalLevelForPerk > 0)
            {
                PlayerLevel lvl = _addLvlPerkLbl.gameObject.AddChild<PlayerLevel>(GlobalVars.PlayerLevelPath);
                lvl.transform.localPosition = new Vector3(32f, 0f);
                lvl.Lvl = _player.AdditionalLevelForPerk;
                lvl.hintCreator.Alias = "tip_player_perks_bonus";
                lvl.hintCreator.enabled = true;
                lvl.gameObject.AdjustDepth(5);
            }
            else
            {
                _addLvlPerkLbl.gameObject.SetActive(false);
            }
            switch (Type)
            {
                // Shows the buy price in boosters or money depending on PriceType and hides the
                // action button and label. The cast expects the player passed in to be a
                // TransferSlot.
                case ProfileType.Transfer:
                {
                    _sellOrBuyBtn.Label.Alias = "buy";
                    TransferSlot transferSlot = _player as TransferSlot;
                    _priceLbl.Format(transferSlot.PriceType == ResourceType.BOOSTERS ? "booster_icon_big" : "money_icon_big", transferSlot.Price);
                    _actionBtn.gameObject.SetActive(false);
                    _actionLbl.gameObject.SetActive(false);
                    break;
                }
                // Owned players can be sold only when uninjured. The action button and event
                // listeners are set up only for PlayersList and Builder.
                case ProfileType.PlayersList:
                    _sellOrBuyBtn.Label.Alias = "sell";
                    _sellOrBuyBtn.ButtonEnabled = !Player.HasInjury;
                    _priceLbl.Format("money_icon_big", _player.SellPrice);
                    SetupActionBtn();
                    SetupListeners();
                    break;
                // Builder shows the sell price but keeps the sell button disabled, and HealEnd
                // keeps it off for Builder as well.
                case ProfileType.Builder:
                    _sellOrBuyBtn.Label.Alias = "sell";
                    _sellOrBuyBtn.ButtonEnabled = false;
                    _priceLbl.Format("money_icon_big", _player.SellPrice);
                    SetupActionBtn();
                    SetupListeners();
                    break;
                // Opponent profiles hide both buttons and register no listeners.
                case ProfileType.Opponent:
                    _actionBtn.gameObject.SetActive(false);
                    _sellOrBuyBtn.gameObject.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Looks up the rarity by id and localizes its alias in lower case. A non-regular rarity gets
    /// bold text, a back sprite named from the id (id 3 gives "rarity_back_3"), a white label and a
    /// level badge showing AdditionalLevelForRarity. A regular rarity only hides the bonus label.
    /// </summary>
    private void SetupRarity()
    {
        PlayerRarity playerRarityById = Globals.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);
        string text = Localization.Get(playerRarityById.Alias).String.ToLower();
        if (playerRarityById.Rarity != eRarity.REGULAR)
        {
            text = "[b]" + text + "[/b]";
            _rarityBack.gameObject.SetActive(true);
            _rarityBack.spriteName = "rarity_back_" + _player.RarityId;
            _rarityLbl.color = Color.white;
            PlayerLevel lvl = _addLvlRarityLbl.gameObject.AddChild<PlayerLevel>(GlobalVars.PlayerLevelPath);
            lvl.transform.localPosition = new Vector3(32f, 0f);
            lvl.Lvl = _player.AdditionalLevelForRarity;
            lvl.hintCreator.Alias = "tip_player_rarity_bonus";
            lvl.hintCreator.enabled = true;
            lvl.gameObject.AdjustDepth(5);
        }
        else
        {
            _addLvlRarityLbl.gameObject.SetActive(false);
        }
        _rarityLbl.text = text;
    }

    /// <summary>
    /// Sets the action button by a fixed priority: an injury (skipped while _save), then a running
    /// training, then a pending save, then plain training. It is also the MANAGER_XP_COUNT_CHANGE
    /// handler, which is why it takes an optional event argument.
    /// </summary>
    private void SetupActionBtn(ExtentionBehaviour.CallEventArgs callEventArgs = null)
    {
        if (_player.HasInjury && !_save)
        {
            _actionLbl.gameObject.SetActive(true);
            _actionLbl.Alias = "injury_time";
            _actionBtn.Label.Alias = "heal";
            _actionBtn.Type = ButtonType.DialogGreen;
            _actionBtn.ButtonEnabled = Type != ProfileType.Opponent;
            // Fills the countdown at once instead of waiting for the first tick, then subscribes
            // once.
            UpdateTime(null);
            if (!_timerActive)
            {
                _timerActive = true;
                GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdateTime);
            }
        }
        else if (_player.Process == ePlayerProcessType.E_TRAINING)
        {
            _actionLbl.gameObject.SetActive(true);
            _actionLbl.Alias = "action_finish_train";
            _actionBtn.Type = ButtonType.DialogGreen;
            _actionBtn.ButtonEnabled = true;
            _actionBtn.Label.Alias = "string_image_value58";
            UpdateTime(null);
            if (!_timerActive)
            {
                _timerActive = true;
                GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdateTime);
            }
        }
        else if (_save)
        {
            _actionLbl.gameObject.SetActive(false);
            // While the copy still holds points, save stays disabled. Once the last point is spent
            // it turns green, becomes enabled and the tutorial arrow is requested.
            if (_playerCopy.SkillPoints > 0)
            {
                _actionBtn.Label.Alias = "save";
                _actionBtn.ButtonEnabled = false;
            }
            else
            {
                _actionBtn.Label.Alias = "save";
                _actionBtn.Type = ButtonType.DialogGreen;
                _actionBtn.ButtonEnabled = true;
                EventManager.Instance.callEvent(InGameEvent.TUTORIAL_SHOW_ARROW);
            }
        }
        else
        {
            _actionLbl.gameObject.SetActive(true);
            _actionLbl.Alias = "action_train";
            _actionBtn.Label.Alias = "image_value47";
            _actionBtn.Type = ButtonType.DialogBlue;
            // Shows the XP cost from GetTrainCost for the player's level and talent.
            _actionBtn.Label.Format("xp_icon_big", Globals.Instance.GetTrainCost(_player.Level, (int)_player.Talent));
            Mobile11x11.eShopProblems p;
            // When training is unavailable for lack of manager level, the label shows the required
            // manager level and the button is disabled, but its Collider is switched back on;
            // OnTrainClick has a branch for this same problem. Any other shortfall leaves the
            // button enabled, so OnTrainClick can open the matching dialog.
            if (!Globals.Instance.CkTrainAvailability(_player, out p))
            {
                if ((p & Mobile11x11.eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0)
                {
                    _actionBtn.Label.Format("manager_icon_big", Globals.Instance.GetManagerlevelToTrain(_player));
                    _actionBtn.ButtonEnabled = false;
                    _actionBtn.GetComponent<Collider>().enabled = true;
                }
                else
                {
                    _actionBtn.ButtonEnabled = true;
                }
            }
            else
            {
                _actionBtn.ButtonEnabled = true;
            }
        }
    }

    private void SetupCancelSkillsButton()
    {
        // Cancel is shown once the copy holds fewer points than the player, meaning at least one
        // point was spent and not saved. A player with 3 and a copy with 1 shows it; equal counts
        // hide it.
        bool active = _player.SkillPoints > _playerCopy.SkillPoints;
        _cancelSkillsBtn.gameObject.SetActive(active);
    }

    /// <summary>
    /// Only PlayersList and Builder profiles call this, and OnDestroy removes the same six
    /// listeners.
    /// </summary>
    private void SetupListeners()
    {
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_START, TrainStart);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, TrainEnd);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, HealEnd);
        EventManager.Instance.addEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, SetupActionBtn);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_SOLD, OnPlayerSold);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_SELL_REQUESTED, OnPlayerSellRequested);
    }

    /// <summary>
    /// Opponents have their plus buttons hidden. For everyone else the buttons are enabled only
    /// while the copy has points, and the counter shows the copy's remaining points.
    /// </summary>
    private void SkillButtonsUpdate()
    {
        foreach (UIButton skillPlusButton in skillPlusButtons)
        {
            if (Type != ProfileType.Opponent)
            {
                skillPlusButton.isEnabled = _playerCopy.SkillPoints > 0;
            }
            else
            {
                skillPlusButton.gameObject.SetActive(false);
            }
        }
        _skillPointsCount.Format(_playerCopy.SkillPoints.ToString());
    }
	
	private void OnPlusClick(GameObject go)
    {
        // Ignores clicks once no points are left.
        if (_playerCopy.SkillPoints <= 0)
        {
            return;
        }

        // Each click made before the skills-adjustment tutorial step is finished reports a
        // tutorial step as done.
        if (!MonoBehaviourSingleton<TutorialController>.Instance.IsAfterSkillsAdjustment())
        {
            EventManager.Instance.callEvent(InGameEvent.TUTORIAL_STEP_DONE);
        }

        // The clicked button is a child of its bar, and the bar's Type picks the skill; Technical
        // maps to DRIBBLING.
        PlayerProgressBar progressBar = go.transform.parent.GetComponent<PlayerProgressBar>();
        switch (progressBar.Type)
        {
            case PlayerProgressBar.ValueType.Tackling:
                _playerCopy.setSkill(Skill.TACKLING, _playerCopy.getSkill(Skill.TACKLING) + 1);
                break;
            case PlayerProgressBar.ValueType.Passing:
                _playerCopy.setSkill(Skill.PASSING, _playerCopy.getSkill(Skill.PASSING) + 1);
                break;
            case PlayerProgressBar.ValueType.Athleticism:
                _playerCopy.setSkill(Skill.ATHLETICISM, _playerCopy.getSkill(Skill.ATHLETICISM) + 1);
                break;
            case PlayerProgressBar.ValueType.Shooting:
                _playerCopy.setSkill(Skill.SHOOTING, _playerCopy.getSkill(Skill.SHOOTING) + 1);
                break;
            case PlayerProgressBar.ValueType.Technical:
                _playerCopy.setSkill(Skill.DRIBBLING, _playerCopy.getSkill(Skill.DRIBBLING) + 1);
                break;
            case PlayerProgressBar.ValueType.OneOnOne:
                _playerCopy.setSkill(Skill.ONE_ON_ONE, _playerCopy.getSkill(Skill.ONE_ON_ONE) + 1);
                break;
            case PlayerProgressBar.ValueType.Reaction:
                _playerCopy.setSkill(Skill.REACTION, _playerCopy.getSkill(Skill.REACTION) + 1);
                break;
            case PlayerProgressBar.ValueType.GkTechnical:
                _playerCopy.setSkill(Skill.GK_TECHNICAL, _playerCopy.getSkill(Skill.GK_TECHNICAL) + 1);
                break;
            case PlayerProgressBar.ValueType.Positioning:
                _playerCopy.setSkill(Skill.POSITIONING, _playerCopy.getSkill(Skill.POSITIONING) + 1);
                break;
        }
        // Spends one point on the copy; SkillPoints is an ObscuredInt, hence the casts. The calls
        // that follow refresh this bar, the plus buttons and the cancel button, and they enable
        // save once the points reach zero.
        Player player = _playerCopy;
        player.SkillPoints = (ObscuredInt)((int)player.SkillPoints - 1);
        progressBar.UpdateData();
        SkillButtonsUpdate();
        SetupCancelSkillsButton();
        SetupActionBtn();
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
    }

    private void OnDestroy()
    {
        // Removes every listener the panel could have added, including ones a Transfer or Opponent
        // panel never registered.
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateTime);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_START, TrainStart);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, TrainEnd);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, HealEnd);
        EventManager.Instance.removeEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, SetupActionBtn);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SOLD, OnPlayerSold);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SELL_REQUESTED, OnPlayerSellRequested);
    }

    /// <summary>
    /// Tick handler that follows the same priority as SetupActionBtn. An injury shows the clock
    /// with the time left (blank at zero or below), and training shows the remaining time and the
    /// booster cost to finish. Any other state unsubscribes and clears _timerActive, so a later
    /// SetupActionBtn can subscribe again.
    /// </summary>
    private void UpdateTime(ExtentionBehaviour.CallEventArgs arg)
    {
        if (_player.HasInjury && !_save)
        {
            _actionLbl.Format("clock_icon", (_player.InjuryTimeLeft <= 0) ? string.Empty : Utils.FormatTime((int)_player.InjuryTimeLeft));
        }
        else if (_player.Process == ePlayerProcessType.E_TRAINING)
        {
            _actionBtn.Label.Format(Utils.FormatTime((int)_player.ProcessTime), "booster_icon_big", _player.FinishProcessCost);
        }
        else
        {
            _timerActive = false;
            GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateTime);
        }
    }

    private void TrainStart(ExtentionBehaviour.CallEventArgs arg)
    {
        // The event carries its player in Content, and only events for this profile's player are
        // handled.
        if (arg.Content == _player)
        {
            SetupActionBtn();
        }
    }

    /// <summary>
    /// When training ends, the copy takes the player's point count and the panel enters save mode.
    /// Every bar in the table is refreshed, the heading switches to the points heading and the sell
    /// price is read again.
    /// </summary>
    private void TrainEnd(ExtentionBehaviour.CallEventArgs arg)
    {
        if (arg.Content == _player)
        {
            _save = true;
            _playerCopy.SkillPoints = _player.SkillPoints;
            SetupActionBtn();
            List<Transform> childList = _table.GetChildList();
            foreach (Transform item in childList)
            {
                item.GetComponent<PlayerProgressBar>().UpdateData();
            }
            _skillPointsCount.Alias = "player_skill_points";
            SkillButtonsUpdate();
            _priceLbl.Format("money_icon_big", _player.SellPrice);
        }
    }

    private void HealEnd(ExtentionBehaviour.CallEventArgs arg)
    {
        if (arg.Content == _player)
        {
            SetupActionBtn();
            if (_sellOrBuyBtn != null)
            {
                // Selling is enabled again only when the injury is gone and the profile is not a
                // Builder one.
                _sellOrBuyBtn.ButtonEnabled = !_player.HasInjury && Type != ProfileType.Builder;
            }
        }
    }

    /// <summary>
    /// Any PLAYER_SOLD event closes the dialog, whichever player it carries.
    /// </summary>
    private void OnPlayerSold(ExtentionBehaviour.CallEventArgs args)
    {
        Dialog.DestroyDialog();
    }

    private void OnPlayerSellRequested(ExtentionBehaviour.CallEventArgs args)
    {
        // Disables sell as soon as a sale is requested.
        _sellOrBuyBtn.ButtonEnabled = false;
    }

    /// <summary>
    /// When training is available, sends the request and disables the button until an event
    /// refreshes it. Otherwise the problems are checked in order: low manager level shows a message
    /// with the needed level, a missing coach shows the problem dialog, and anything else opens
    /// NotEnoughResourcesDialog with OnTrainClick as its callback.
    /// </summary>
    public void OnTrainClick()
    {
        Mobile11x11.eShopProblems p;
        if (Globals.Instance.CkTrainAvailability(_player, out p))
        {
            MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
            SFSllxll.Instance.PlayerTrainingRequest(_player);
            _actionBtn.ButtonEnabled = false;
        }
        else if ((p & Mobile11x11.eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0)
        {
            MessageDialog messageDialog = Utils.ShowMessageDialog("attention", "low_m_level_train");
            messageDialog.Label.Format(Globals.Instance.GetManagerlevelToTrain(_player));
        }
        else if ((p & Mobile11x11.eShopProblems.E_NOT_ENOUGH_COACH) != 0)
        {
            Utils.ShowProblemDialog(p, 0f, true);
        }
        else
        {
            NotEnoughResourcesDialog.Show(p, _player, OnTrainClick);
        }
    }

    /// <summary>
    /// A negative FinishProcessCost stops here. Only a running training can be finished, and only
    /// after CkTrainAvailabilityByBoost passes; the button then stays disabled until an event
    /// refreshes it.
    /// </summary>
    public void OnTrainFinishClick()
    {
        if (_player.FinishProcessCost < 0)
        {
            return;
        }
        Mobile11x11.eShopProblems p;
        switch (_player.Process)
        {
            case ePlayerProcessType.E_TRAINING:
            {
                if (Globals.Instance.CkTrainAvailabilityByBoost(_player, out p))
                {
                    SFSllxll.Instance.RequestBoostTraining(_player);
                    _actionBtn.ButtonEnabled = false;
                }
                else
                {
                    Utils.ShowProblemDialog(p, 0f, true);
                }
                break;
            }
        }
    }

    private void OnHealClick()
    {
        Utils.ShowHealPlayerDialog(_player);
    }

    /// <summary>
    /// Dispatches in the same order as SetupActionBtn, so a click matches what the button shows.
    /// </summary>
    public void OnActionClick()
    {
        if (_player.HasInjury && !_save)
        {
            OnHealClick();
        }
        else if (_player.Process == ePlayerProcessType.E_TRAINING)
        {
            OnTrainFinishClick();
        }
        else if (_save)
        {
            OnSaveClick();
        }
        else
        {
            OnTrainClick();
        }
    }

    /// <summary>
    /// Resets the copy's points and skills from _player, then refreshes everything through
    /// UpdateSkills; _save is left unchanged.
    /// </summary>
    public void OnCancelSkillsClick()
    {
        _playerCopy.SkillPoints = _player.SkillPoints;
        _playerCopy.CopySkills(_player);
        UpdateSkills();
        EventManager.Instance.callEvent(InGameEvent.TUTORIAL_STEP_CANCEL);
    }

    /// <summary>
    /// Refreshes the plus buttons, bars, cancel button and action button from the copy's current
    /// values.
    /// </summary>
    private void UpdateSkills()
    {
        SkillButtonsUpdate();
        UpdateProgressBars();
        SetupCancelSkillsButton();
        SetupActionBtn();
    }

    /// <summary>
    /// Builder and Opponent profiles do nothing here.
    /// </summary>
    public void OnSellOrBuyClick()
    {
        switch (Type)
        {
            case ProfileType.Transfer:
                Utils.TryBuyPlayer(_player as TransferSlot);
                break;
            case ProfileType.PlayersList:
                Utils.TrySellPlayer(_player, Globals.Instance.State.Team.TeamList);
                break;
        }
    }

    /// <summary>
    /// Writes the copy's skills and points into _player, sends the update request and leaves save
    /// mode, so UpdateSkills turns the action button back to train, heal or finish. During the
    /// skills tutorial it also closes the dialog and reports the step as done.
    /// </summary>
    private void OnSaveClick()
    {
        _player.CopySkills(_playerCopy);
        _player.SkillPoints = _playerCopy.SkillPoints;
        SFSllxll.Instance.RequestUpdateKicker(_player);
        _save = false;
        UpdateSkills();
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
        EventManager.Instance.callEvent(InGameEvent.PLAYER_SKILLS_SAVED, _player);
        if (MonoBehaviourSingleton<TutorialController>.Instance.IsAfterSkillsAdjustment())
        {
            Dialog.DestroyDialog();
            EventManager.Instance.callEvent(InGameEvent.TUTORIAL_STEP_DONE);
        }
        _skillPointsCount.Alias = "player_skills";
    }

    private void UpdateProgressBars()
    {
        foreach (PlayerProgressBar skillProgressBar in _skillProgressBars)
        {
            skillProgressBar.UpdateData();
        }
    }
}
