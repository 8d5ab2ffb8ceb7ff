/*
 * Drives one dialog button for a player, and its behaviour depends on the game state given to
 * Type. In four states (team builder, substitution, world tour, masterclass) the button hides
 * itself. In transfer it shows a buy or sell price. In the player list it offers heal, upgrade,
 * train or boost actions. Awake must build the button before Player is assigned, and Type must be
 * set before Player because the Player setter branches on it. In the player list state, game
 * events and a global timer tick keep the label current through UpdateButton and OnTimerTick.
 */
using UnityEngine;
using Mobile11x11;
using selrizo;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;

public class ActionButton : MonoBehaviour {

	[SerializeField]
	private DialogButtonCreator _creator;
	
	/// <summary>
	/// Created in Awake by _creator; the Player setter, UpdateButton and OnClick all dereference
	/// it, so none of them may run before Awake.
	/// </summary>
	private DialogButton _btn;
	private eGameState _type;

	protected Player _player;
	
	public DialogButton Button {
		get  {
			return _btn;
		}
	}
	
	/// <summary>
	/// Write-only. Any state other than the four listed leaves the object active, so the setter
	/// never re-shows a hidden button.
	/// </summary>
	public eGameState Type {
		set  {
			_type = value;
			switch( _type ) {
			case eGameState.E_TEAM_BUILDER:
			case eGameState.E_TEAM_SUBSTITUTION:
			case eGameState.E_WORLD_TOUR:
				case eGameState.E_MASTERCLASS:
				gameObject.SetActive(false);
				break;
			}
		}
	}
	
	public Player Player {
		get  {
			return _player;
		}
		// In transfer, a TransferSlot is an offer to buy, priced in boosters or money. Any other
		// player is a sale at SellPrice, disabled while injured. In the player list, UpdateButton
		// is subscribed to five events and to the player's skill point changes; OnDestroy undoes
		// all of these.
		set {
			_player = value;
			switch(_type) {
			case eGameState.E_TRANSFER: 
				_btn.Label.Alias = "image_value58";
				_btn.Label.transform.localPosition = new Vector3(0, -4, 0);
				_btn.Type = ButtonType.DialogBlue;
				if( _player is TransferSlot ) {
					TransferSlot tslot = _player as TransferSlot;
					_btn.Label.Format(tslot.PriceType == ResourceType.BOOSTERS ? "booster_icon_big" : "money_icon_big" , tslot.Price);
				} else { 
					_btn.Label.Format("money_icon_big", _player.SellPrice);
					_btn.ButtonEnabled = ! _player.HasInjury;
				}
				break;
			case eGameState.E_PLAYER_LIST: 
				EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_START, UpdateButton);
				EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, UpdateButton);
				EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_CANCEL, UpdateButton);
				EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, UpdateButton);
				EventManager.Instance.addEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, UpdateButton);
				_player.onSkillPointsValueChange += UpdateButton;
				break;
			}
		}
	}

	void Awake() {
		_btn = _creator.CreateButton();
	}
	
	void Start() {
		// Initial refresh for the player list. The player is passed as content so the filter in
		// UpdateButton accepts it.
		if(_type == eGameState.E_PLAYER_LIST) {
			UpdateButton(new CallEventArgs(0, _player, null));
		}

	}

	void OnDestroy() {
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_START, UpdateButton);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, UpdateButton);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_CANCEL, UpdateButton);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, UpdateButton);
		EventManager.Instance.removeEventListener(InGameEvent.MANAGER_XP_COUNT_CHANGE, UpdateButton);
		_player.onSkillPointsValueChange -= UpdateButton;

		// Also drops the tick listener that UpdateButton adds while the player is training.
		Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, OnTimerTick);
	}
	
	public void OnClick () {
		switch( _type ) {
		case eGameState.E_TRANSFER: 
			if( _player is TransferSlot ) {
				Utils.TryBuyPlayer(_player as TransferSlot);
			} else {
				Utils.TrySellPlayer(_player, Globals.Instance.State.Team.TeamList);
			}
			break;
		case eGameState.E_PLAYER_LIST:
			// A ready player is checked in priority order: injury opens the heal dialog, unspent
			// skill points open the profile, otherwise a training attempt is made.
			if( _player.Process == ePlayerProcessType.E_READY ) {
				if(Player.HasInjury) {
					Utils.ShowHealPlayerDialog(Player);
					return;
				}
				if(_player.SkillPoints > 0) {
					// Show player profile if SkillPoints are avaialble
					PlayerProfileDialog.Show(PlayerProfileContent.ProfileType.PlayersList, _player);
				} else 
				// Try train 
				{
					eShopProblems sp;
					// sp receives problem flags when training is refused. While the active
					// tutorial chain is TRAIN, the tutorial request path is used instead of the
					// normal one. The button stays disabled until a later UpdateButton call
					// re-enables it.
					if(Globals.Instance.CkTrainAvailability(_player, out sp)) {
						TutorialChain tut = MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain();
						if(tut != null && tut.Type == eTutorChain.TRAIN) {
							SFSllxll.Instance.TutorialPlayerTrainingRequest(_player);
							Globals.Instance.TutorialTrainPlayer(_player);
						} else {
							MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
							SFSllxll.Instance.PlayerTrainingRequest(_player);
						}
						_btn.ButtonEnabled = false;
					} else {
						// sp is a bit set, checked in this order: manager level first, then coach,
						// and only then the resources dialog, which is handed OnClick as its
						// callback.
						if((sp & eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0) {
							MessageDialog md = Utils.ShowMessageDialog("attention", "low_m_level_train", true, true, true, "ok");
							md.Label.Format(Globals.Instance.GetManagerlevelToTrain(_player));
						} else if((sp & eShopProblems.E_NOT_ENOUGH_COACH) != 0) {
							Utils.ShowProblemDialog(sp);
						} else {
							NotEnoughResourcesDialog.Show(sp, _player, OnClick);
						}
					}

				}
			} else if(_player.Process == ePlayerProcessType.E_TRAINING) {
				// A negative finish cost ends the click without any request; the inner switch only
				// repeats the training check.
				if(_player.FinishProcessCost < 0)
					return;
				switch(_player.Process) {
				case ePlayerProcessType.E_TRAINING: {
					eShopProblems sp;
					if(Globals.Instance.CkTrainAvailabilityByBoost(_player, out sp)) {
						SFSllxll.Instance.RequestBoostTraining(_player);
						_btn.ButtonEnabled = false;
					} else {
						Utils.ShowProblemDialog(sp);
					}
				} break;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Null event content is accepted as matching; content naming another player is ignored.
	/// Priority order: heal (unless training), upgrade, training countdown, training cost. For
	/// example, an injured player in training with skill points shows upgrade.
	/// </summary>
	void UpdateButton(CallEventArgs arg) {
		Player player = (Player)arg.Content;
		if(_player == null || (player != null && player != _player))
			return;
		if(_player.HasInjury && _player.Process != ePlayerProcessType.E_TRAINING) {
			_btn.Type = ButtonType.DialogGreen;
			_btn.ButtonEnabled = true;
			_btn.Label.Alias = "heal";

		} else if(_player.SkillPoints > 0) {
			_btn.Type = ButtonType.DialogGreen;
			_btn.Label.Alias = "increase_player";
			_btn.ButtonEnabled = true;
		} else if(_player.Process == ePlayerProcessType.E_TRAINING) {
			_btn.Type = ButtonType.DialogGreen;
			_btn.ButtonEnabled = true;
			OnTimerTick(null);
			// OnTimerTick is called at once so the label is right before the first tick. Only the
			// final branch removes this subscription.
			Selravex.Utils.GlobalTimer.Instnce.addEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, OnTimerTick);
		} else {
			_btn.Label.Alias = "image_value47";
			_btn.Label.Format("xp_icon_big", Globals.Instance.GetTrainCost(_player.Level, _player.Talent));
			Selravex.Utils.GlobalTimer.Instnce.removeEventListener(Selravex.Utils.GlobalTimer.EVENT_TICK, OnTimerTick);
			eShopProblems sp;
			if(! Globals.Instance.CkTrainAvailability(_player, out sp)) {
				if((sp & eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0) {
					_btn.Label.Format("manager_icon_big", Globals.Instance.GetManagerlevelToTrain(_player));
					_btn.ButtonEnabled = false;
				} else {
					_btn.Type = ButtonType.DialogBlue;
					// When manager level is not the blocker, the button stays enabled if a coach
					// is free or the coach level is below its maximum, so a click reaches the
					// problem dialogs.
					_btn.ButtonEnabled = (Globals.Instance.State.Staff.Coaches.Available >= 1) || (Globals.Instance.State.Staff.Coaches.Level < Globals.Instance.Parms.SpecialistParameters.CoachParams.GetMaxLevel());
				}
				_btn.GetComponent<Collider>().enabled = true;
			} else {
				_btn.ButtonEnabled = true;
				_btn.Type = ButtonType.DialogBlue;
			}
		}
	}
	
	/// <summary>
	/// Rewrites the label only while the player is training, using the remaining ProcessTime and
	/// the boost cost.
	/// </summary>
	public void OnTimerTick(CallEventArgs callEventArgs) {
		if(_player.Process == ePlayerProcessType.E_TRAINING) {
			_btn.Label.Alias = "string_image_value58";

			_btn.Label.Format(Utils.FormatTime((int)_player.ProcessTime, null, "time", true, null, false, 2),"booster_icon_big", _player.FinishProcessCost);
		}
	}
}
