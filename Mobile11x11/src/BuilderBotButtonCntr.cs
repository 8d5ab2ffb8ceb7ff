/*
 * Drives the team builder's bottom button row, showing, hiding and enabling buttons by game mode
 * and by whether the current lineup is valid. Awake creates every button, and then BuilderType
 * must be assigned: its setter hides the buttons that mode does not use, may start the PvP
 * countdown, and subscribes TeamChanged to team-data events. TeamChanged re-checks player count
 * and goalkeeper on each change and updates the buttons to match. Start and timer clicks run
 * CheckOutOfPosition, then CheckStamina, then CheckComplete; the first two may stop at a
 * confirmation dialog whose continue button calls the next step. OnTimerTick, fed by GlobalTimer,
 * counts down to the PvP start and switches to the waiting button at zero.
 */
using System;
using System.Collections;
using UnityEngine;
using Mobile11x11;
using Selravex;
using Selravex.Utils;

/// <summary>Список кнопок разных диалогов конструктора в зависимости от участия в разных режимах игры.</summary>
public class BuilderBotButtonCntr : MonoBehaviour
{
	/// <summary>
	/// Builder content whose Field, Tactics and RolesContent are queried for validity and change
	/// state, and which carries out the save, ready, search and block actions.
	/// </summary>
	[SerializeField] private BuilderContent _builder;
	
	/// <summary>
	/// Each creator is used once in Awake to build the matching DialogButton below; after that the
	/// buttons are reached only through those fields.
	/// </summary>
	[SerializeField] private DialogButtonCreator _autoBtnCreator;
	[SerializeField] private DialogButtonCreator _cancelBtnCreator;
	[SerializeField] private DialogButtonCreator _saveBtnCreator;
	[SerializeField] private DialogButtonCreator _savedBtnCreator;
	[SerializeField] private DialogButtonCreator _statBtnCreator;
	/// <summary>Блокированная версия кнопки для режима матчей ПВЕ и ПВП.</summary>
	[SerializeField] private DialogButtonCreator _startPVEBtnCreator;
	/// <summary>Прочие режимы.</summary>
	[SerializeField] private DialogButtonCreator _readySubstBtnCreator;
	/// <summary>Поиск матча для ПВП.</summary>
	[SerializeField] private DialogButtonCreator _searchBtnCreator;
	/// <summary>Ожидание соперника.</summary>
	[SerializeField] private DialogButtonCreator _waitingBtnCreator;
	/// <summary>Таймер после нажатия на кнопку ГОТОВО.</summary>
	[SerializeField] private DialogButtonCreator _timerBtnCreator;

	/// <summary>
	/// These are null until Awake runs. The BuilderType setter dereferences them, so it must not be
	/// assigned before Awake.
	/// </summary>
	private DialogButton _autoBtn;
	private DialogButton _cancelBtn;
	private DialogButton _saveBtn;
	private DialogButton _savedBtn;
	private DialogButton _statBtn;
	/// <summary>Прочие режимы.</summary>
	private DialogButton _readySubstBtn;
	/// <summary>ПВЕ и ПВП.</summary>
	private DialogButton _startPVEBtn;
	private DialogButton _searchBtn;
	private DialogButton _waitingBtn;
	private DialogButton _timerBtn;

	/// <summary>
	/// Set to true only by PVPMatchRestore when the order was already sent. In PvP modes it makes
	/// TeamChanged keep the timer button visible but disabled, whatever the lineup.
	/// </summary>
	private bool readyToPvP;

	/// <summary>
	/// Holds the enum default until the setter runs. TeamChanged and CheckComplete switch on it and
	/// do nothing for states they don't list.
	/// </summary>
	private eGameState _builderType;
	/// <summary>Вызывается из PVE- и PVP-диалогов и обрабатывает вид конструктора.</summary>
	public eGameState BuilderType
	{
		set
		{
			_builderType = value;

			// Each branch only hides buttons; any button a branch does not mention keeps the
			// active state it was created with, e.g. tactics mode leaves the auto and saved
			// buttons as created.
			switch (_builderType)
			{
				//обычный конструктор из чгн
				case eGameState.E_TEAM_TACTICS:
					_cancelBtn.gameObject.SetActive(false);
					_saveBtn.gameObject.SetActive(false);

					_statBtn.gameObject.SetActive(false);
					_readySubstBtn.gameObject.SetActive(false);
					_startPVEBtn.gameObject.SetActive(false);
					_searchBtn.gameObject.SetActive(false);
					_waitingBtn.gameObject.SetActive(false);

					_timerBtn.gameObject.SetActive(false);
					break;

				//конструктор замен
				case eGameState.E_TEAM_SUBSTITUTION:
					_autoBtn.gameObject.SetActive(false);
					_saveBtn.gameObject.SetActive(false);
					_savedBtn.gameObject.SetActive(false);
					_statBtn.gameObject.SetActive(false);
					_startPVEBtn.gameObject.SetActive(false);
					_searchBtn.gameObject.SetActive(false);
					_waitingBtn.gameObject.SetActive(false);
					// Substitutions during a PvP league or tournament match use the countdown
					// timer button instead of the ready button; every other match type hides the
					// timer.
					if (Singleton<Globals>.Instance.State.CurrentMatch.Type != eMatchType.PVP_LEAGUE && Singleton<Globals>.Instance.State.CurrentMatch.Type != eMatchType.PVP_TOURNAMENT)
					{
						_timerBtn.gameObject.SetActive(false);
					}
					else
					{
						_readySubstBtn.gameObject.SetActive(false);
						// StartTimer ticks once right away, so the label shows the remaining time
						// before the first GlobalTimer event.
						StartTimer();
					}
					break;

				case eGameState.E_WORLD_TOUR:
				case eGameState.E_CHAMPIONSHIP:
					_cancelBtn.gameObject.SetActive(false);
					_saveBtn.gameObject.SetActive(false);
					_savedBtn.gameObject.SetActive(false);

					_statBtn.gameObject.SetActive(false);
					_readySubstBtn.gameObject.SetActive(false);
					_searchBtn.gameObject.SetActive(false);
					_waitingBtn.gameObject.SetActive(false);

					_timerBtn.gameObject.SetActive(false);
					break;

				case eGameState.E_PVP_LEAGUE:
					_cancelBtn.gameObject.SetActive(false);
					_saveBtn.gameObject.SetActive(false);
					_savedBtn.gameObject.SetActive(false);

					_statBtn.gameObject.SetActive(false);
					_readySubstBtn.gameObject.SetActive(false);
					_startPVEBtn.gameObject.SetActive(false);
					_waitingBtn.gameObject.SetActive(false);
					_timerBtn.gameObject.SetActive(false);
					break;

				case eGameState.E_PVP_TOURNMENT:
					_cancelBtn.gameObject.SetActive(false);
					_saveBtn.gameObject.SetActive(false);
					_savedBtn.gameObject.SetActive(false);

					_statBtn.gameObject.SetActive(false);
					_readySubstBtn.gameObject.SetActive(false);
					_startPVEBtn.gameObject.SetActive(false);
					_searchBtn.gameObject.SetActive(false);
					_waitingBtn.gameObject.SetActive(false);
					StartTimer();
					break;
			}

			// The subscription is made here rather than in Awake, so TeamChanged runs only once
			// the mode is known. The setter does not call TeamChanged itself, so count-dependent
			// buttons are updated on the next team event.
			EventManager.Instance.addEventListener(InGameEvent.TEAM_DATA_CHANGED, TeamChanged);
		}
	}

	private void Awake()
	{
		_autoBtn = _autoBtnCreator.CreateButton();
		_cancelBtn = _cancelBtnCreator.CreateButton();
		_saveBtn = _saveBtnCreator.CreateButton();
		_savedBtn = _savedBtnCreator.CreateButton();
		_statBtn = _statBtnCreator.CreateButton();
		_readySubstBtn = _readySubstBtnCreator.CreateButton();
		_startPVEBtn = _startPVEBtnCreator.CreateButton();
		_searchBtn = _searchBtnCreator.CreateButton();
		_waitingBtn = _waitingBtnCreator.CreateButton();
		_timerBtn = _timerBtnCreator.CreateButton();

		_autoBtn.Sound = GlobalVars.SoundBuilderAuto;
		_savedBtn.ButtonEnabled = false;
		_statBtn.ButtonEnabled = false;
		// The stat button looks disabled but keeps its collider on, so taps still reach
		// OnStatClick and show the not-full message.
		_statBtn.GetComponent<Collider>().enabled = true;
		_waitingBtn.ButtonEnabled = false;
		// Adds a shirt in the team kit to the stat label, with its number hidden, to the left of
		// the text. For a label 200 wide, x = -100 - 33 = -133. Its depth is then raised by 10.
		ShirtCell shirt = _statBtn.Label.gameObject.AddChild<ShirtCell>(GlobalVars.ShirtCellPath);
		shirt.Align = CellDataAlign.Center;
		shirt.UpdateAlign();
		shirt.KitInfo = Singleton<Globals>.Instance.State.Team.Kit;
		shirt.Num.gameObject.SetActive(false);
		shirt.transform.localPosition = new Vector3(-_statBtn.Label.width * 0.5f - 33f, 0f);
		shirt.gameObject.AdjustDepth(10, true);
	}

	private void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.TEAM_DATA_CHANGED, TeamChanged);
		GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
	}

	/// <summary>Вызывается при каждом изменении команды и обрабатывает вид конструктора в зависимости от формации, вратаря и прочего.</summary>
	private void TeamChanged(ExtentionBehaviour.CallEventArgs arg = null)
	{
		// Every mode branch checks player count first. With too few players, the stat button shows
		// "count/required", e.g. 9 players gives "9/" followed by FieldInScheme.ValidPlayersCount.
		// With enough players but no valid goalkeeper, the action button is disabled but its
		// collider stays on, so a click shows the goalkeeper message.
		switch (_builderType)
		{
			case eGameState.E_TEAM_TACTICS:
				if (!_builder.Field.IsCountValid())
				{
					_savedBtn.gameObject.SetActive(false);
					_saveBtn.gameObject.SetActive(false);
					_statBtn.gameObject.SetActive(true);
					_statBtn.Label.text = _builder.Field.CountPlayers + "/" + FieldInScheme.ValidPlayersCount;
				}
				else
				{
					_statBtn.gameObject.SetActive(false);
					if (!_builder.Field.IsGKValid())
					{
						_savedBtn.gameObject.SetActive(false);
						_saveBtn.gameObject.SetActive(true);
						_saveBtn.ButtonEnabled = false;
						_saveBtn.GetComponent<Collider>().enabled = true;
					}
					else
					{
						_saveBtn.ButtonEnabled = true;
						// With a full, valid lineup, the saved indicator shows when tactics, roles
						// and field are all unchanged; the save button shows as soon as any of
						// them has changed.
						bool changes = _builder.Tactics.IsChanged() || _builder.RolesContent.IsChanged() || _builder.Field.IsChanged();
						_savedBtn.gameObject.SetActive(!changes);
						_saveBtn.gameObject.SetActive(changes);
					}
				}
				break;

			case eGameState.E_WORLD_TOUR:
			case eGameState.E_CHAMPIONSHIP:
				if (!_builder.Field.IsCountValid())
				{
					_startPVEBtn.gameObject.SetActive(false);
					_statBtn.gameObject.SetActive(true);
					_statBtn.Label.text = _builder.Field.CountPlayers + "/" + FieldInScheme.ValidPlayersCount;
				}
				else
				{
					_startPVEBtn.gameObject.SetActive(true);
					_statBtn.gameObject.SetActive(false);
					if (!_builder.Field.IsGKValid())
					{
						_startPVEBtn.ButtonEnabled = false;
						_startPVEBtn.GetComponent<Collider>().enabled = true;
					}
					else
					{
						_startPVEBtn.ButtonEnabled = true;
					}
				}
				break;

			case eGameState.E_PVP_LEAGUE:
			case eGameState.E_PVP_TOURNMENT:
				if (readyToPvP)
				{
					_timerBtn.gameObject.SetActive(true);
					_timerBtn.ButtonEnabled = false;
				}
				else
				{
					// While the search or waiting button is up, lineup edits leave the buttons
					// alone, so that state stays on screen.
					if (_searchBtn.gameObject.activeSelf || _waitingBtn.gameObject.activeSelf)
					{
						return;
					}

					if (!_builder.Field.IsCountValid())
					{
						_timerBtn.gameObject.SetActive(false);
						_statBtn.gameObject.SetActive(true);
						_statBtn.Label.text = _builder.Field.CountPlayers + "/" + FieldInScheme.ValidPlayersCount;
					}
					else
					{
						_timerBtn.gameObject.SetActive(true);
						_statBtn.gameObject.SetActive(false);
						if (!_builder.Field.IsGKValid())
						{
							_timerBtn.ButtonEnabled = false;
							_timerBtn.GetComponent<Collider>().enabled = true;
						}
						else
						{
							_timerBtn.ButtonEnabled = true;
						}
					}
				}
				break;

			case eGameState.E_TEAM_SUBSTITUTION:
				// Undo is enabled only while the substitutes history has at least one entry.
				_cancelBtn.ButtonEnabled = Singleton<SubstitutesHistory>.Instance.HistoryCount > 0;
				DialogButton btn = null;
				// Against world-tour or championship opponents the ready button is the action
				// button; otherwise the timer button is, unless the waiting button is already up,
				// in which case nothing changes.
				if (Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Type == eMatchType.WORLD_TOUR || Singleton<Globals>.Instance.State.CurrentMatch.Opponent.Type == eMatchType.CHAMPIONSHIP)
				{
					btn = _readySubstBtn;
				}
				else
				{
					if (_waitingBtn.gameObject.activeSelf)
					{
						return;
					}
					btn = _timerBtn;
				}

				if (!_builder.Field.IsCountValid())
				{
					btn.gameObject.SetActive(false);
					_statBtn.gameObject.SetActive(true);
					_statBtn.Label.text = _builder.Field.CountPlayers + "/" + FieldInScheme.ValidPlayersCount;
				}
				else
				{
					btn.gameObject.SetActive(true);
					_statBtn.gameObject.SetActive(false);
					if (!_builder.Field.IsGKValid())
					{
						btn.ButtonEnabled = false;
						btn.GetComponent<Collider>().enabled = true;
					}
					else
					{
						btn.ButtonEnabled = true;
					}
				}
				break;
		}
	}

	public void OnAutoClick()
	{
		_builder.Field.OnAuto();
	}

	/// <summary>Сохранение текущей команды.</summary>
	public void OnSaveClick()
	{
		// Saves only when the goalkeeper is valid, then swaps the save button for the saved
		// indicator.
		if (_builder.Field.IsGKValid())
		{
			_builder.OnSave();
			_savedBtn.gameObject.SetActive(true);
			_saveBtn.gameObject.SetActive(false);
		}
		else
		{
			ShowNotGKMessage();
		}
	}

	public void OnStatClick()
	{
		ShowNotFullMessage();
	}

	public void OnStartPVEClick()
	{
		if (_builder.Field.IsGKValid())
		{
			// While a TutorialDialog module exists, the out-of-position and stamina dialogs are
			// skipped and CheckComplete runs directly.
			if (SelravexUIRoot.Instance.GetModuleComponent<TutorialDialog>() == null)
			{
				CheckOutOfPosition();
			}
			else
			{
				CheckComplete();
			}
		}
		else
		{
			ShowNotGKMessage();
		}
	}

	public void OnCancelClick()
	{
		_builder.Field.OnCancel();
	}

	public void OnReadySubstClick()
	{
		if (_builder.Field.IsGKValid())
		{
			_builder.OnReadyClick();
			_builder.Field.OnReady();
			_builder.Tactics.OnSave();
		}
		else
		{
			ShowNotGKMessage();
		}
	}

	public void OnSearchClick()
	{
		// Search needs a full lineup and then a valid goalkeeper. It saves tactics and roles
		// before searching, then shows waiting until SearchCancel or PVPMatchRecived changes it.
		if (!_builder.Field.IsCountValid())
		{
			ShowNotFullMessage();
		}
		else
		{
			if (!_builder.Field.IsGKValid())
			{
				ShowNotGKMessage();
				return;
			}

			_builder.Tactics.OnSave();
			_builder.SaveRoles();
			_builder.StartOpponentSearch();
			_searchBtn.gameObject.SetActive(false);
			_waitingBtn.gameObject.SetActive(true);
		}
	}

	public void OnTimerBtnClick()
	{
		if (!_builder.Field.IsGKValid())
		{
			ShowNotGKMessage();
			return;
		}

		// Substitutions skip the out-of-position and stamina dialogs.
		if (_builderType != eGameState.E_TEAM_SUBSTITUTION)
		{
			CheckOutOfPosition();
		}
		else
		{
			CheckComplete();
		}
	}

	public void OnTimerTick(ExtentionBehaviour.CallEventArgs arg)
	{
		// Seconds left = PvPStartTime - current time; e.g. start 1000 and now 970 gives 30, which
		// is written into the timer label.
		long leftTime = Singleton<Globals>.Instance.TimeInfo.PvPStartTime - GlobalTimer.GetTime;
		_timerBtn.Label.Format(leftTime);
		// In a tournament, once the time left drops to ForceIntoBuilderTimeSec or below, the back
		// and close buttons are hidden, except in substitution mode.
		if (Singleton<Globals>.Instance.State.PvPTournamentManager.IsInTournament 
			&& leftTime <= Singleton<Globals>.Instance.State.PvPTournamentManager.GetCurrentTourParams().ToursParams.ForceIntoBuilderTimeSec)
		{
			if (_builderType != eGameState.E_TEAM_SUBSTITUTION)
			{
				_builder.SetActiveBackCloseButtons(false);
			}
		}
			
		if (leftTime <= 0)
		{
			// OnReadyTimeout is called only if the timer button or its collider is still enabled.
			// CheckComplete, and PVPMatchRestore with sendOrder, turn the button off beforehand.
			if (_timerBtn.ButtonEnabled || _timerBtn.GetComponent<Collider>().enabled)
			{
				_builder.OnReadyTimeout();
			}
			_statBtn.gameObject.SetActive(false);
			_timerBtn.gameObject.SetActive(false);
			_waitingBtn.gameObject.SetActive(true);
			// Unsubscribes so ticks stop after expiry; OnDestroy also removes this handler.
			GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
		}
	}

	public void ShowNotFullMessage()
	{
		// Both message helpers clear MountingInProcess before showing their dialog.
		UIRoot11x11.MountingInProcess = false;
		Utils.ShowMessageDialog(string.Empty, "not_full_txt", true, true, true);
	}

	public void ShowNotGKMessage()
	{
		UIRoot11x11.MountingInProcess = false;
		Utils.ShowMessageDialog(string.Empty, "gk_empty_txt", true, true, true);
	}

	private void CheckOutOfPosition()
	{
		// The cancel button gets no handler here; only the continue button moves on, to
		// CheckStamina.
		if (_builder.Field.IsOutOfPosition)
		{
			var dlg = Utils.ShowMessageDialog(string.Empty, "out_of_position_txt", false, true, true);
			dlg.openSound = GlobalVars.SoundDialogOpen;
			dlg.Label.fontSize = 50;
			dlg.Label.spacingY = 20;
			dlg.Label.width = 1600;
			dlg.ContentPadLeft = 50;
			dlg.ContentPadRight = 50;

			var cancelBtn = Utils.CreateDialogButton();
			cancelBtn.Type = ButtonType.DialogBlue;
			cancelBtn.Label.Alias = "cancel";

			var nextBtn = Utils.CreateDialogButton();
			nextBtn.Type = ButtonType.DialogGreen;
			nextBtn.Label.Alias = "continue";
			nextBtn.PlaySoundOnClick = false;
			EventDelegate.Add(nextBtn.Button.onClick, () => { CheckStamina(); });

			dlg.AddButtons(cancelBtn, nextBtn);
		}
		else
		{
			CheckStamina();
		}
	}

	private void CheckStamina()
	{
		// A result of 1 shows the low-stamina text and 2 the very-low text; any other value goes
		// straight to CheckComplete. The regen button confirms a refresh through RegenPanel at the
		// team's next refresh price, and play continues to CheckComplete.
		int regenMode = _builder.Field.CheckStamina();
		if (regenMode == 1 || regenMode == 2)
		{
			var regenButton = Utils.CreateDialogButton();
			regenButton.Type = ButtonType.DialogGreen;
			regenButton.Label.Alias = "image_value58";
			regenButton.Label.Format("booster_icon_big", Singleton<Globals>.Instance.State.Team.GetNextStaminaRefreshPrice());
			EventDelegate.Add(regenButton.Button.onClick, () => { _builder.RegenPanel.RegenConfirmedBtnClick(); });

			var playButton = Utils.CreateDialogButton();
			playButton.Type = ButtonType.DialogBlue;
			playButton.Label.Alias = "play";
			playButton.PlaySoundOnClick = false;
			EventDelegate.Add(playButton.Button.onClick, () => { CheckComplete(); });

			var dlg = Utils.ShowMessageDialog(string.Empty, regenMode == 1 ? "low_stamina_txt" : "very_low_stamina_txt", false, true, true);
			dlg.Label.fontSize = 50;
			dlg.Label.spacingY = 14;
			dlg.Label.width = 1600;
			dlg.Label.ChangeFontForBoldTag = true;
			dlg.ContentPadLeft = 50;
			dlg.ContentPadRight = 50;
			// The dialog text is formatted with the second entry of the stamina regeneration
			// borders.
			dlg.Label.Format(Singleton<Globals>.Instance.Parms.StaminaRegeneration.Borders[1]);

			dlg.AddButtons(regenButton, playButton);
		}
		else
		{
			CheckComplete();
		}
	}

	private void CheckComplete()
	{
		// PvE modes start the match. PvP modes lock the timer and auto buttons and the builder,
		// then mark ready. Substitution marks the field ready and disables the timer button.
		switch (_builderType)
		{
			case eGameState.E_WORLD_TOUR:
			case eGameState.E_CHAMPIONSHIP:
				_builder.OnStartPVE();
				break;

			case eGameState.E_PVP_LEAGUE:
			case eGameState.E_PVP_TOURNMENT:
				_timerBtn.ButtonEnabled = false;
				_autoBtn.ButtonEnabled = false;
				_builder.BlockChanges();
				_timerBtn.Label.Alias = "waiting_countdown";
				// Redraws the remaining time at once under the new waiting_countdown label.
				OnTimerTick(null);
				_builder.OnReadyClick();
				break;

			case eGameState.E_TEAM_SUBSTITUTION:
				_builder.OnReadyClick();
				_builder.Field.OnReady();
				_timerBtn.ButtonEnabled = false;
				break;
		}
	}

	public void SearchCancel()
	{
		_searchBtn.gameObject.SetActive(true);
		_waitingBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// When a match is found, waiting gives way to the timer. TeamChanged sets whether the timer is
	/// enabled for the current lineup, and then the countdown starts.
	/// </summary>
	public void PVPMatchRecived()
	{
		_waitingBtn.gameObject.SetActive(false);
		_timerBtn.gameObject.SetActive(true);
		TeamChanged();
		StartTimer();
	}

	/// <summary>
	/// With sendOrder true, the lineup was already sent: the same locks as CheckComplete's PvP
	/// branch are applied and readyToPvP is set. Otherwise TeamChanged evaluates the lineup as
	/// usual. In both cases the countdown restarts.
	/// </summary>
	public void PVPMatchRestore(bool sendOrder)
	{
		_searchBtn.gameObject.SetActive(false);
		_timerBtn.gameObject.SetActive(true);
		if (sendOrder)
		{
			_autoBtn.ButtonEnabled = false;
			_timerBtn.ButtonEnabled = false;
			_timerBtn.Label.Alias = "waiting_countdown";
			readyToPvP = true;
			// The block is deferred through a coroutine, so this component must be active when
			// this runs.
			StartCoroutine(BlockBuilderChanges());
		}
		else
		{
			TeamChanged();
		}
		StartTimer();
	}

	/// <summary>
	/// Ticks once immediately so the label is correct at once, then subscribes to GlobalTimer
	/// ticks.
	/// </summary>
	public void StartTimer()
	{
		OnTimerTick(null);
		GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
	}

	private IEnumerator BlockBuilderChanges() //Враппер для выключения_dragarea - после блокировки конструктора
	{
		// Waits until the end of the current frame before calling BlockChanges.
		yield return new WaitForEndOfFrame();
		_builder.BlockChanges();
	}
}
