/*
 * Drives a football lineup builder. It makes one shirt per grid cell, places shirts into position
 * zones according to the builder mode, and keeps statistics, substitution history and stored
 * player positions in step with what is on the field. Awake builds the defence, midfield and
 * attack position lists. Start then calls SetupPlayersOnField, which places shirts, snapshots the
 * zones with ResetInitial and recomputes labels with UpdateStatistic. BuilderType chooses which
 * Player position field is read and written, so it must be set before Start. Auto, cancel, save
 * and ready actions refill the zones or write positions back to players and global state.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Mobile11x11;
using Library11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class FieldInScheme : ExtentionBehaviour
{
    /// <summary>
    /// Static, so every instance shares it. FieldFull and IsCountValid compare against it. The
    /// BuilderType setter resets it to Globals.PLAYERS_ON_FIELD_MAX for every mode except
    /// substitution, so in substitution mode it keeps whatever value it already had.
    /// </summary>
    public static int ValidPlayersCount = Globals.PLAYERS_ON_FIELD_MAX;
	
	[SerializeField]
	private SubstStat _substStatistics;
	[SerializeField]
	private BuilderGridContent _grid;
	[SerializeField]
	private GameObject _schemeInfo;
    [SerializeField]
    private SelravexUILabel _schemeLabel;
    [SerializeField]
    private SelravexUILabel _top11Label;
    [SerializeField]
    private GameObject _top11Info;
    [SerializeField]
    private SelravexUILabel _top11Player;
    [SerializeField]
    private SelravexUILabel _top11Opponent;
    [SerializeField]
    private List<BuilderShirt> _shirts = new List<BuilderShirt>();
    [NonSerialized]
    public BuilderContent Content;

    /// <summary>
    /// This count and the fields up to _isOutOfPosition are zeroed and recomputed from scratch on
    /// each UpdateStatistic call.
    /// </summary>
    private int _countPlayers;
    private int _levels;
    private int _defense, _midfield, _attack;
    private bool _isOutOfPosition;

    /// <summary>
    /// Used only by UpdateStatistic to sort zones into the defence-midfield-attack figure. A
    /// position in none of the three lists, such as GK, counts toward the player total but not
    /// toward the scheme label.
    /// </summary>
    private List<Positions> _defencePositions;
    private List<Positions> _midfieldPositions;
    private List<Positions> _attackPositions;
    /// <summary>
    /// Zones are visited in list order. That order fixes the order of GetShirtsOnField, which
    /// OnAuto compares index by index.
    /// </summary>
    public List<FieldZone> FieldsZone;
    
    // Schem for change detect
    public Dictionary<Positions, List<BuilderShirt>> initialField;
    
    /// <summary>
    /// SetupPlayersOnField reads this when Start runs, so it must be set before Start to choose the
    /// right position source.
    /// </summary>
    private eGameState _builderType;
    #region Properties

    public GameObject SchemeInfo { get { return _schemeInfo; } }
    public int CountPlayers { get { return _countPlayers; } }
    public bool IsOutOfPosition { get { return _isOutOfPosition; } }
    /// <summary>
    /// Requires exact equality, whereas IsCountValid accepts any count at or above
    /// ValidPlayersCount.
    /// </summary>
    public bool FieldFull { get { return (_countPlayers == ValidPlayersCount); } }
    public eGameState BuilderType {
        get {
            return _builderType; 
        }
        // Any mode other than substitution resets both the shared player limit and the old
        // substitution count held in SubstitutesHistory.
        set {
            _builderType = value;
            if(_builderType != eGameState.E_TEAM_SUBSTITUTION) {
                FieldInScheme.ValidPlayersCount = Globals.PLAYERS_ON_FIELD_MAX;
                SubstitutesHistory.OldSubstCount = 0;
            }
        }
    }
    #endregion



    /// <summary>
    /// The three lists must exist before Start, because Start ends in UpdateStatistic, which reads
    /// them.
    /// </summary>
    void Awake()
    {
        _defencePositions = new List<Positions>();
        _defencePositions.Add(Positions.DR);
        _defencePositions.Add(Positions.DL);
        _defencePositions.Add(Positions.DMR);
        _defencePositions.Add(Positions.DML);
        _defencePositions.Add(Positions.DC);

        _midfieldPositions = new List<Positions>();
        _midfieldPositions.Add(Positions.MR);
        _midfieldPositions.Add(Positions.ML);
        _midfieldPositions.Add(Positions.MC);
        _midfieldPositions.Add(Positions.DMC);
        _midfieldPositions.Add(Positions.AMC);
        _midfieldPositions.Add(Positions.AMR);
        _midfieldPositions.Add(Positions.AML);

        _attackPositions = new List<Positions>();
        _attackPositions.Add(Positions.STR);
        _attackPositions.Add(Positions.STL);
        _attackPositions.Add(Positions.STC);

        initialField = new Dictionary<Positions, List<BuilderShirt>>();
    }

    /// <summary>
    /// The listeners added here are removed in OnDestroy. The field is built once, here.
    /// </summary>
    void Start()
    {
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END,   OnTrainEnd);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_SOLD,           PlayerSolded);

        SetupPlayersOnField();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END,   OnTrainEnd);
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_SOLD,           PlayerSolded);
    }

    private void OnTrainEnd(CallEventArgs callEventArgs)
    {
        UpdateStatistic();
    }

    /// <summary>
    /// Linear search that returns the first zone with that position, or null when none matches.
    /// </summary>
    public FieldZone GetZone(Positions pos)
    {
        foreach (FieldZone item in FieldsZone)
        {
            if (item.PositionZone == pos) return item;
        }
        return null;
    }

    /// <summary>
    /// Collects zones that are free and whose position name is not "Gk". It picks one through
    /// SelravexRandom with the list count as the bound, and returns null when no zone qualifies.
    /// </summary>
    public FieldZone GetFreeZone()
    {
        List<FieldZone> freeZonelist = new List<FieldZone>();

        foreach (FieldZone item in FieldsZone)
        {
            if (item.IsFree && item.PositionZone.ToString() != "Gk")
            {
                freeZonelist.Add(item);
            }
        }

        if (freeZonelist.Count > 0) return freeZonelist[(int)new SelravexRandom().randomInt((uint)freeZonelist.Count)];
        return null;
    }

    /// <summary>
    /// Only empties each zone's shirt list. Shirt CurrentField references and active states are
    /// left as they are, so callers reset or overwrite them afterwards.
    /// </summary>
    public void FreeAllZones()
    {
        foreach (FieldZone item in FieldsZone) item.ShirtObjects.Clear();
    }

	/// <summary>
	/// Example: four shirts in defence zones, four in midfield zones, two in attack zones and one
	/// in GK give 11 players and a scheme label of "4-4-2". The level sum goes into both top-11
	/// labels, and schemePower is only logged.
	/// </summary>
	public void UpdateStatistic()
    {
        _countPlayers   = 0;
        _levels         = 0;
        _defense        = 0;
        _midfield       = 0;
        _attack         = 0;
        _isOutOfPosition       = false;
        int schemePower  = 0;

        foreach (FieldZone zone in FieldsZone)
        {
            foreach (BuilderShirt shirt in zone.ShirtObjects)
            {
                // A single out-of-position shirt sets the flag for the whole lineup.
                if (shirt.IsOutOfPosition) _isOutOfPosition = true;
                _levels += shirt.Player.LevelWhisBonuses;
                schemePower += shirt.Player.getPowerOnPosition(zone.PositionZone);
                _countPlayers++;
            }
            // Adds the zone's full shirt count, so a zone holding two shirts adds 2 to its line.
            if (_defencePositions.Contains(zone.PositionZone)) _defense  += zone.ShirtObjects.Count;
            if (_midfieldPositions.Contains(zone.PositionZone)) _midfield += zone.ShirtObjects.Count;
            if (_attackPositions.Contains(zone.PositionZone)) _attack  += zone.ShirtObjects.Count;
        }

        _schemeLabel.text       = _defense + "-" + _midfield + "-" + _attack;
        _top11Label.text        = _levels.ToString();
        _top11Player.text       = _levels.ToString();

        // The substitution counter is refreshed only in substitution mode.
        if(_builderType == eGameState.E_TEAM_SUBSTITUTION) {
            _substStatistics.SetSubstCount(SubstitutesHistory.Instance.SubstCount);
        }

        Debug.Log("Scheme Power " + schemePower);

        Content.RolesContent.CheckRoles();
			
        // Fired last, so listeners see the updated counts, labels and role checks.
        EventManager.Instance.callEvent(InGameEvent.TEAM_DATA_CHANGED, null);
    }

    /// <summary>
    /// Does nothing outside substitution mode. Otherwise it records the swap of remove for add in
    /// SubstitutesHistory and then refreshes both avatars' substitution markers from that history.
    /// </summary>
    public void AddToHistory(BuilderShirt add, BuilderShirt remove) {
        if(BuilderType == eGameState.E_TEAM_SUBSTITUTION) {
            SubstitutesHistory.Instance.Swap(add.Player, remove.Player);
            add.Avatar.SubstType = SubstitutesHistory.Instance.GetSubstType(add.Player);
            remove.Avatar.SubstType = SubstitutesHistory.Instance.GetSubstType(remove.Player);
        }
    }

    /// <summary>
    /// Like AddToHistory, but for a single player coming on without a swap partner.
    /// </summary>
    public void AddToField(BuilderShirt add) {
        if(BuilderType == eGameState.E_TEAM_SUBSTITUTION) {
            SubstitutesHistory.Instance.Add(add.Player);
            add.Avatar.SubstType = SubstitutesHistory.Instance.GetSubstType(add.Player);
        }        
    }

    /// <summary>
    /// Like AddToField, but records a player going off.
    /// </summary>
    public void RemoveFromField(BuilderShirt remove) {
        if(BuilderType == eGameState.E_TEAM_SUBSTITUTION) {
            SubstitutesHistory.Instance.Remove(remove.Player);
            remove.Avatar.SubstType = SubstitutesHistory.Instance.GetSubstType(remove.Player);
        }
    }

    public void RefreshPlayersOnField()
    {
        SetupFromKikers();
    }

    /// <summary>
    /// Creates a shirt for each grid cell and links cell and shirt both ways. Each shirt's position
    /// comes from SavedPosition in tactics mode, CurrentPositionOnField in substitution mode, and
    /// DefaultPosition otherwise.
    /// </summary>
    void SetupPlayersOnField()
    {
        foreach (var cell in _grid.Grid.Cells)
        {
            var shirt = BuilderShirt.Create(this);
            shirt.Player    = cell.Player;
            // Example: player number 7 at position MC gives "007.Player_MC"; D3 pads the number to
            // three digits.
            shirt.name = string.Format("{0:D3}.Player_{1}", shirt.Player.Number, shirt.Player.Position);
            _shirts.Add(shirt);
            cell.ShirtInteraction.Shirt = shirt;
            cell.ShirtInteraction.Field = this;
            shirt.Cell = cell;

            var pos = new Positions();
            switch (_builderType)
            {
                case eGameState.E_TEAM_TACTICS:
                    pos = shirt.Player.SavedPosition;
                    break;
                case eGameState.E_TEAM_SUBSTITUTION:
                    pos = shirt.Player.CurrentPositionOnField;
                    break;
                default:
                    pos = shirt.Player.DefaultPosition;
                    break;
            }
           
    
            // Check Pos not null
            if (!MonoBehaviourSingleton<TutorialController>.Instance.IsWorldTour() && pos != Positions.NONE && shirt.Player.CanBeOnField())
            {
                // Reached only outside the world tour tutorial, when the chosen position is not
                // NONE and the player CanBeOnField. Otherwise the shirt stays inactive and remains
                // in its cell.
                shirt.gameObject.SetActive(true);
                // Zones are keyed by primary position, so the stored position is mapped through
                // Position.GetPrimaryPosition first.
                FieldZone zone = GetZone(Position.GetPrimaryPosition(pos));
                  shirt.CurrentField = zone;
                zone.AddShirtFromSave(shirt, _builderType);
            }
            else
            {
                shirt.gameObject.SetActive(false);
            }

            // A positive SubstOut forces the OUT marker whatever the history says.
            if(shirt.Player.SubstOut > 0) {
                shirt.Avatar.SubstType = PlayerAvatar.eSubstType.OUT;
            } else {
                shirt.Avatar.SubstType = SubstitutesHistory.Instance.GetSubstType(shirt.Player);
            }

            shirt.Cell.UpdateUI();
        }

        if(_builderType == eGameState.E_TEAM_SUBSTITUTION) {
            // Runs only after every shirt has been placed and marked.
            SubstitutesHistory.Instance.Init();

            // Finds the first benched, draggable DL shirt and tags it for the tutorial hand. It
            // then drops the on-field DL starter's stamina to Borders[1] - 1, which makes
            // CheckStamina report at least 1. If either shirt is missing, two tutorial steps are
            // marked done so the chain can advance.
            if(MonoBehaviourSingleton<TutorialController>.Instance.IsSubstitution()) {
                BuilderShirt first = null;
                foreach (BuilderShirt shirt in _shirts) {
                    if(shirt.CurrentField == null && shirt.CanStartDrag() && shirt.Player.Position == Positions.DL) {
                        first = shirt;
                        shirt.Cell.Avatar.tag = "TutorialHand1";
                        break;
                    }
                }
                if(first == null) {
                    TutorialController.Instance.GetCurrentChain().CurrentStepDone();
                    TutorialController.Instance.GetCurrentChain().CurrentStepDone();
                } else {
                    first = null;
                    foreach (BuilderShirt shirt in _shirts) {
                        if(shirt.CurrentField != null && shirt.CurrentField.PositionZone == Positions.DL) {
                            shirt.Player.Stamina = Globals.Instance.Parms.StaminaRegeneration.Borders[1] - 1;
                            shirt.Avatar.Stamina.tag = "TutorialStamina";
                            shirt.Avatar.tag = "TutorialHand2";
                            EventManager.Instance.callEvent(InGameEvent.PLAYER_STAMINA_CHANGED, shirt.Player);
                            first = shirt;
                            break;
                        }
                    }
                    if(first == null) {
                        TutorialController.Instance.GetCurrentChain().CurrentStepDone();
                        TutorialController.Instance.GetCurrentChain().CurrentStepDone();
                    }
                }
            }
        }

        // For the world-tour initial-position tutorial, tags the DL zone and the shirt of the best
        // available DL player from the team list.
        if(_builderType == eGameState.E_WORLD_TOUR && TutorialController.Instance.IsInitPosition()) {
            foreach (FieldZone zone in FieldsZone) {
                if(zone.PositionZone == Positions.DL) {
                    zone.tag = "TutorialHand2";
                    break;
                }
            }

            Player bestOnPos = Globals.Instance.BestForPosition(Positions.DL, Globals.Instance.State.Team.TeamList);

            foreach (BuilderShirt shirt in _shirts) {
                if(bestOnPos == shirt.Player) {
                    shirt.Cell.Avatar.tag = "TutorialHand1";
                    break;
                }
            }
        }

        // Outside the world-tour tutorial and outside substitution mode, the field is refilled
        // from the team list when fewer than ValidPlayersCount players are counted.
        if(BuilderType != eGameState.E_WORLD_TOUR || !TutorialController.Instance.IsWorldTour()) {
            if (_countPlayers < FieldInScheme.ValidPlayersCount && _builderType != eGameState.E_TEAM_SUBSTITUTION)
            {
                SetupFromKikers();
            }
        }


        
        // The snapshot is taken after placement, so IsChanged compares later edits against the
        // lineup as loaded.
        ResetInitial();
        UpdateStatistic();

        StartCoroutine(StartTutor());
    }
    
   


    /// <summary>
    /// Tactics mode reads SavedPosition. Every other mode, substitution included, reads
    /// DefaultPosition.
    /// </summary>
    private Positions GetPositionByBuilderType(Player player)
    {
        if (_builderType == eGameState.E_TEAM_TACTICS) return player.SavedPosition;
        else return player.DefaultPosition;
    }

    /// <summary>
    /// Tactics mode writes SavedPosition. Substitution mode writes nothing. Other modes write
    /// DefaultPosition, and SavedPosition too when saveToTeam is true. A player who cannot be on
    /// the field is logged but still written.
    /// </summary>
    private void SetPositionByBuilderType(Player player, Positions pos, bool saveToTeam = false)
    {
        if (_builderType == eGameState.E_TEAM_TACTICS)
        {
            player.SavedPosition = pos;
        } else
        {
            if (_builderType != eGameState.E_TEAM_SUBSTITUTION)
            {
                if (!player.CanBeOnField())
                {
                    Debug.LogError("Trying to set pos with CanBeOnField");
                }
                player.DefaultPosition = pos;
                if (saveToTeam)
                    player.SavedPosition = pos;
            }
        }
    }

    /// <summary>
    /// Clears every team player's CurrentPositionOnField, then gathers those who CanBeOnField and
    /// have a position for this mode. More than 11 is logged but all are still placed, after the
    /// zones are emptied.
    /// </summary>
    void SetupFromKikers()
    {
        List<Player> kickers = new List<Player>();

        foreach (Player player in  Globals.Instance.State.Team.TeamList)
        {
            player.CurrentPositionOnField = Positions.NONE;
            if (player.CanBeOnField() && GetPositionByBuilderType(player) != Positions.NONE)
            {
                kickers.Add(player);
            } 
        }
        if (kickers.Count > 11) Debug.LogError("Players Count > 11");
        FreeAllZones();

        foreach (Player player in kickers)
        {
            AddPlayerOnField(player, GetPositionByBuilderType(player));
        }
    }
    
    /// <summary>
    /// Waits one frame at a time while UIRoot11x11.MountingInProcess is true. It then fires at most
    /// one tutorial trigger, chosen by mode; world tour fires only while the tutorial reports
    /// IsWorldTour.
    /// </summary>
    IEnumerator StartTutor()
    {
        while (UIRoot11x11.MountingInProcess) yield return null;


        if (_builderType == eGameState.E_PVP_LEAGUE)
        {
            TutorialController.Instance.OnTrigger(eTutorTrigger.PVP_BUILDER);
        }
        else if (_builderType == eGameState.E_TEAM_SUBSTITUTION)
        {
            TutorialController.Instance.OnTrigger(eTutorTrigger.SUBSTITUTION);
        }
        else if (_builderType == eGameState.E_WORLD_TOUR && TutorialController.Instance.IsWorldTour())
        {
            TutorialController.Instance.OnTrigger(eTutorTrigger.WT_BUILDER);
        }
    }

    public bool IsCountValid()
    {
        return _countPlayers >= FieldInScheme.ValidPlayersCount;
    }

    /// <summary>
    /// True when the GK zone holds at least one shirt.
    /// </summary>
    public bool IsGKValid()
    {
        return !GetZone(Positions.GK).IsFree;
    }


    /// <summary>
    /// Finds the lowest stamina on the field, starting from 100. With borders of 30 and 60, for
    /// example, a lowest stamina of 45 returns 1, 20 returns 2 and 70 returns -1. An empty field
    /// returns -1 whenever Borders[1] is at most 100.
    /// </summary>
    public int CheckStamina()
    {
        int stamina = 100;
        foreach (FieldZone zone in FieldsZone)
        {
            foreach (BuilderShirt shirt in zone.ShirtObjects)
                stamina = Mathf.Min(stamina, shirt.Player.Stamina);
        }

        if (stamina < Globals.Instance.Parms.StaminaRegeneration.Borders[1])
        {
            if (stamina < Globals.Instance.Parms.StaminaRegeneration.Borders[0]) return 2;
            else return 1;
        }

        return -1;
    }

    /// <summary>
    /// Unlike SaveSchem, it ignores mode and fullness. It writes both DefaultPosition and
    /// SavedPosition from each shirt's zone, and NONE for benched shirts.
    /// </summary>
    public void OnSave()
    {
        List<Positions> defSchem = new List<Positions>();
        foreach (BuilderShirt shirt in _shirts)
        {
            if (shirt.CurrentField != null)
            {
                shirt.Player.DefaultPosition = shirt.CurrentField.PositionZone;
                shirt.Player.SavedPosition   = shirt.CurrentField.PositionZone;
                defSchem.Add(shirt.CurrentField.PositionZone);
            }
            else
            {
                shirt.Player.DefaultPosition = Positions.NONE;
                shirt.Player.SavedPosition   = Positions.NONE;
            }
        }

        // Each scheme gets its own copy, so later changes to one list do not alter the other.
        Globals.Instance.State.DefaultScheme = new List<Positions>(defSchem);
        Globals.Instance.State.SchemeSecondary = new List<Positions>(defSchem);

        // Reset initial
        ResetInitial();
    }

    /// <summary>
    /// The match type is always recorded. Positions are written only when the field is full, and
    /// through SetPositionByBuilderType, so substitution mode writes none.
    /// </summary>
    public void SaveOnBackClick()
    {
        Globals.Instance.State.SavedMatchType = _builderType;

        if (FieldFull)
        {
            foreach (BuilderShirt shirt in _shirts)
            {
                if (shirt.CurrentField != null)
                {
                    SetPositionByBuilderType(shirt.Player, shirt.CurrentField.PositionZone);
                }
                else
                {
                    SetPositionByBuilderType(shirt.Player, Positions.NONE);
                }
            }
        }
    }

    /// <summary>
    /// Takes the on-field shirts in zone order before and after the auto setup and compares their
    /// players index by index. The "not full" dialog appears only when the auto setup changed
    /// nothing and the field still lacks ValidPlayersCount players.
    /// </summary>
    public void OnAuto()
    {
        List<BuilderShirt> oldLineUp = GetShirtsOnField();

        SetupForAutoScheme();
        
        List<BuilderShirt> newLineUp = GetShirtsOnField();
        
        bool sameLineUp = true;
        if (oldLineUp.Count == newLineUp.Count) {
            for (int i = 0; i < oldLineUp.Count; i++) {
                if(oldLineUp[i].Player != newLineUp[i].Player) {
                    sameLineUp = false;
                    break;
                }
            }
        } else sameLineUp = false;

        if(sameLineUp) {
            if(newLineUp.Count != FieldInScheme.ValidPlayersCount) {
                var messageDialog = Utils.ShowMessageDialog(string.Empty, "auto_not_full_txt", false, true, true, "ok");
                // Clearing openSound opens the dialog without a sound.
                messageDialog.openSound = null;
            }
        }

        Content.RolesContent.SetupPlayers();
    }

    /// <summary>
    /// Saves first, because the dialogs closed afterwards hold the builder. SaveSchem skips saving
    /// in substitution mode or when the field is not full.
    /// </summary>
    public void OnReady()
    {
        SaveSchem();

        if(_builderType == eGameState.E_TEAM_SUBSTITUTION) {
            MatchStatisticDialog matchStatistic = SelravexUIRoot.Instance.GetModuleComponent<MatchStatisticDialog>();
            if(matchStatistic != null) {
                matchStatistic.OnContinueClickAndDestroyNow();
            }
        }

        MainDialog mainDialog = SelravexUIRoot.Instance.GetModuleComponent<MainDialog>();
        if(mainDialog != null) {
            mainDialog.DestroyDialogNow(false);
        }
        Content.CloseDialog();
    }

    /// <summary>
    /// Empties the zones and takes each starter's position at the start of substitutions from
    /// SubstitutesHistory, which resets it. Each starter is then put back on the field, and every
    /// other shirt is sent to its cell.
    /// </summary>
    public void OnCancel()
    {
        FreeAllZones();
        
        var subst = SubstitutesHistory.Instance.GetInitialAndReset();
            
        // Ставим обратно игроков, на ноое место и возвращаем из запаса
        foreach (var pair in subst)
        {
            BuilderShirt shirt = _shirts.Find(s => s.Player == pair.Key);
            // An injured starter stays gone off, as SubstitutesHistory.Init left him, so a reserve
            // can still come on for him.
            if (shirt.Player.NotAllowedOnFieldByInjury)
            {
                SubstitutesHistory.Instance.Remove(shirt.Player);
                continue;
            }
            shirt.Cell.UpdateUI();
            // Clearing LastField keeps a restored shirt from carrying a previous zone.
            shirt.LastField = null;

            Positions startPosition = pair.Value;
            // The restored position is written back to the player, so CurrentPositionOnField again
            // matches the zone.
            shirt.Player.CurrentPositionOnField = startPosition;

            shirt.gameObject.SetActive(true);
            FieldZone zone = GetZone(Position.GetPrimaryPosition(startPosition));
            shirt.CurrentField = zone;
            zone.AddShirtFromSave(shirt, _builderType);
        }

        foreach (BuilderShirt shirt in _shirts) {
            // Shirts that are not starters and are not already in their cell are animated back to
            // it.
            if(!subst.ContainsKey(shirt.Player) && shirt.CurrentShirtState != BuilderShirt.ShirtState.InCell) {
                shirt.CurrentShirtState = BuilderShirt.ShirtState.MoveToCell;
            }

            if(shirt.Player.SubstOut > 0) {
                shirt.Avatar.SubstType = PlayerAvatar.eSubstType.OUT;
            } else {
                // OUT stays only for players with a positive SubstOut; every other marker goes
                // back to NONE.
                shirt.Avatar.SubstType = PlayerAvatar.eSubstType.NONE;
            }
        }

        UpdateStatistic();
    }

    /// <summary>
    /// Sends every shirt back toward its cell with no zone. The SchemesCombination then refills the
    /// field from SchemeSecondary in tactics mode, or DefaultScheme otherwise, calling
    /// AddPlayerOnField for each placement.
    /// </summary>
    private void SetupForScheme()
    {
        FreeAllZones();
        foreach (BuilderShirt shirt in _shirts)
        {
            shirt.CurrentField = shirt.LastField = null;
            shirt.IsOutOfPosition = false;
            if (shirt.CurrentShirtState != BuilderShirt.ShirtState.InCell) shirt.CurrentShirtState = BuilderShirt.ShirtState.MoveToCell;
        }
        if (_builderType == eGameState.E_TEAM_TACTICS)
        {
            Globals.Instance.State.SchemesCombination.SetupTeamScheme(Globals.Instance.State.SchemeSecondary, AddPlayerOnField);
        } else
        {
            Globals.Instance.State.SchemesCombination.SetupTeamScheme(Globals.Instance.State.DefaultScheme, AddPlayerOnField);
        }
        UpdateStatistic();

    }

    /// <summary>
    /// Same reset as SetupForScheme, but the SchemesCombination picks the lineup itself through
    /// AutoSetupTeamScheme.
    /// </summary>
    private void SetupForAutoScheme()
    {
        FreeAllZones();
        foreach (BuilderShirt shirt in _shirts)
        {
            shirt.CurrentField = shirt.LastField = null;
            shirt.IsOutOfPosition = false;
            if (shirt.CurrentShirtState != BuilderShirt.ShirtState.InCell) shirt.CurrentShirtState = BuilderShirt.ShirtState.MoveToCell;
        }

        Globals.Instance.State.SchemesCombination.AutoSetupTeamScheme(AddPlayerOnField);
        UpdateStatistic();
    }

    /// <summary>
    /// Callback with a (Player, Positions) signature, used by SetupFromKikers and the scheme
    /// setups. It places the shirt through AddShirtFromAuto, whereas loading and cancelling use
    /// AddShirtFromSave.
    /// </summary>
    private void AddPlayerOnField(Player player, Positions position)
    {
        BuilderShirt shirt = _shirts.Find(s => s.Player == player);
        shirt.gameObject.SetActive(true);
        FieldZone zone = GetZone(Position.GetPrimaryPosition(position));
        shirt.CurrentField = zone;
        zone.AddShirtFromAuto(shirt);
        shirt.Cell.UpdateUI();
    }

    /// <summary>
    /// Moves each placed shirt to the slot its zone gives it and refreshes its name label; benched
    /// shirts are not touched.
    /// </summary>
    public void UpdateShirtsPosition()
    {
        foreach (BuilderShirt shirt in _shirts)
        {
            if (shirt.CurrentField != null)
            {
                shirt.transform.position = shirt.CurrentField.GetPositionForShirt(shirt);
                shirt.UpdateLastName();
            }
        }
    }

    /// <summary>
    /// The first pass takes a shirt whose natural Position or Combination equals pos. Failing that,
    /// a non-GK slot takes any non-GK shirt, so a GK slot is filled only by a direct match. The
    /// chosen shirt is removed before returning, so later calls cannot hand it out again.
    /// </summary>
    private BuilderShirt GetShirtForAutoScheme(Positions pos, ref List<BuilderShirt> shirts)
    {
        foreach (BuilderShirt shirt in shirts)
        {
            if (shirt.Player.Position == pos || shirt.Player.Combination == pos)
            {
                shirts.Remove(shirt);
                return shirt;
            }
        }

        foreach (BuilderShirt shirt in shirts)
        {
            if (pos != Positions.GK && shirt.Player.Position != Positions.GK)
            {
                shirts.Remove(shirt);
                return shirt;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Order follows FieldsZone and then each zone's own list; OnAuto relies on this order when
    /// comparing lineups.
    /// </summary>
    private List<BuilderShirt> GetShirtsOnField()
    {
        List<BuilderShirt> shirts = new List<BuilderShirt>();

        foreach (FieldZone zone in FieldsZone) {
            shirts.AddRange(zone.ShirtObjects);
        }
        
        return shirts;
    }

    /// <summary>
    /// Fisher–Yates shuffle done in place on the given list, which is also returned. Each step
    /// swaps the last unshuffled element with one drawn from indices 0 to n.
    /// </summary>
    public List<T> Shuffle<T>(List<T> list)
    {
        SelravexRandom rnd = new SelravexRandom();

        int n = list.Count;
        while (n > 1)
        {
            n--;
            int  k    = (int)rnd.randomInt((uint) n + 1);
            T    tmp  = list[k];
            list[k]   = list[n];
            list[n]   = tmp;
        }

        return list;
    }
    
    /// <summary>
    /// Removes the sold player's shirt from its zone, destroys it and drops it from _shirts. The
    /// loop breaks immediately after the Remove, so the foreach never advances over the changed
    /// list.
    /// </summary>
    private void PlayerSolded(CallEventArgs arg)
    {
        Player player = (Player) arg.Content;

        foreach (BuilderShirt shirt in _shirts)
        {
            if (player == shirt.Player)
            {
                if (shirt.CurrentField != null)
                {
                    shirt.CurrentField.RemoveShirt(shirt);
                }
                Destroy(shirt.gameObject);
                _shirts.Remove(shirt);
                UpdateStatistic();
                break;
            }
        }
    }

    /// <summary>
    /// Write-only; passes the value to every shirt.
    /// </summary>
    public bool EnableShirtInteraction
    {
        set
        {
            foreach (BuilderShirt shirt in _shirts)
            {
                shirt.InteractionEnabled = value;
            }
        }
    }

    public bool InteractionOnFieldOnly
    {
        set
        {
            foreach (BuilderShirt shirt in _shirts)
            {
                shirt.InteractionOnFieldOnly = value;
            }
        }
    }
  
    /// <summary>
    /// Swaps the scheme panel for the top-11 panel. It adds a centred shirt icon with the number
    /// hidden beside the player label using the team kit, and one beside the opponent label using
    /// the opponent kit.
    /// </summary>
    public void ShowTop11Info()
    {
        _schemeInfo.SetActive(false);
        _top11Info.SetActive(true);

        ShirtCell cell = SelravexUtils.AddChild<ShirtCell>(_top11Player.transform.parent.gameObject, GlobalVars.ShirtCellPath);
        cell.Align = CellDataAlign.Center;
        cell.UpdateAlign();
        cell.KitInfo = Globals.Instance.State.Team.Kit;
        cell.Num.gameObject.SetActive(false);
        cell.transform.localPosition = new Vector3(-90, -2, 0);
        cell.transform.localScale = new Vector3(0.85f, 0.85f, 1);

        cell = SelravexUtils.AddChild<ShirtCell>(_top11Opponent.transform.parent.gameObject, GlobalVars.ShirtCellPath);
        cell.Align = CellDataAlign.Center;
        cell.UpdateAlign();
        cell.KitInfo = Globals.Instance.State.CurrentMatch.Opponent.Kit;
        cell.Num.gameObject.SetActive(false);
        cell.transform.localPosition = new Vector3(-90, -2, 0);
        cell.transform.localScale = new Vector3(0.85f, 0.85f, 1);

        _top11Opponent.text = Globals.Instance.State.CurrentMatch.OpponentTop11.ToString();
    }

    /// <summary>
    /// Skipped in substitution mode or when the field is not full. Otherwise it writes each shirt's
    /// zone position, or NONE, and passes every shirt's player, benched ones included, to
    /// RequestUpdateKickerPosition.
    /// </summary>
    public void SaveSchem(bool saveToTeam = false)
    {
        if (_builderType == eGameState.E_TEAM_SUBSTITUTION || !FieldFull)
        {
            Debug.Log("Skiping SaveSchem");
            return;
        }

        List<Player> savePlayers = new List<Player>();

        foreach (BuilderShirt shirt in _shirts)
        {
            if (shirt.CurrentField != null)
            {
                SetPositionByBuilderType(shirt.Player, shirt.CurrentField.PositionZone, saveToTeam);
            }
            else
            {
                SetPositionByBuilderType(shirt.Player, Positions.NONE, saveToTeam);
            }
            savePlayers.Add(shirt.Player);
        }

        if (savePlayers.Count > 0)
        {
            Debug.Log("SaveSchem: item count = " + savePlayers.Count);
            SFSllxll.Instance.RequestUpdateKickerPosition(savePlayers);
        }
    }

    /// <summary>
    /// Copies each zone's list, so later moves do not change the snapshot. Dictionary.Add throws if
    /// two zones share a PositionZone, so zone positions must be distinct.
    /// </summary>
    private void ResetInitial() {
        initialField.Clear();
        foreach (FieldZone zone in FieldsZone) {
            initialField.Add(zone.PositionZone, new List<BuilderShirt>(zone.ShirtObjects));
        }
    }

    /// <summary>
    /// Checked only in tactics mode; every other mode reports no change. It is order-sensitive: the
    /// same shirts in a different order within a zone count as a change, as does a zone missing
    /// from the snapshot or a changed count.
    /// </summary>
    public bool IsChanged() {
        if(BuilderType == eGameState.E_TEAM_TACTICS) {
            foreach (FieldZone zone in FieldsZone) {
                if(initialField.ContainsKey(zone.PositionZone) && zone.ShirtObjects.Count == initialField[zone.PositionZone].Count) {
                    for(int i = 0; i < zone.ShirtObjects.Count; i++) {
                        if(zone.ShirtObjects[i] != initialField[zone.PositionZone][i]) {
                            return true;
                        }
                    }
                } else {
                    return true;
                }
            }
        }
        return false;
    }
}
