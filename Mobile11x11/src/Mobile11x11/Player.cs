/*
 * Models one footballer on the client and keeps it in step with the server's kicker records.
 * UpdateFromKicker copies the server state in, and the training, master class, healing and injury
 * methods apply the results that follow. Update(dt) is ticked from outside and counts down
 * training and master class timers, checks the injury end time against the clock and regenerates
 * stamina. Starting or finishing these processes takes or releases the shared coach and veteran
 * counters in Globals.Instance.State.Staff. Most changes raise an InGameEvent through EventManager
 * so other code can react.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Library11x11;
using InjuryType = selrizo.InjuryType;
using Kicker = selrizo.Kicker;
using MasterClassType = selrizo.MasterClassType;
using MasterClassResult = selrizo.MasterClassResult;
using InjuryKickersResponse = selrizo.InjuryKickersResponse;
using Position = selrizo.Position;

namespace Mobile11x11
{
	public class Player : Footballer, INotifiableInterface
	{
		/// <summary>
		/// Raised only by the SkillPoints setter, and only when the value actually changes.
		/// </summary>
		public event Action<ExtentionBehaviour.CallEventArgs> onSkillPointsValueChange;

		public const int MAX_STAMINA = 100;

		protected long _firstNameId;
		protected long _lastNameId;
		protected string _firstNameRus;
		protected string _lastNameRus;
		protected string _firstNameEng;
		protected string _lastNameEng;
		protected int _level;
		
		protected ePlayerProcessType _process;
		protected ObscuredLong _startTime;
		Positions _defaultPos;
		Positions _savedPos;
		eMatchType _savedMatchType;

		protected int _countryID;
		protected string _bonus;
		protected ObscuredInt _talent;
		/// <summary>
		/// Both injury flags start true so that an injury loaded through UpdateFromKicker is ticked
		/// at once; SetInjury clears them until ValidateInjury and ActivateInjury run.
		/// </summary>
		protected bool _injuryValidated = true;
		protected bool _injuryActivated = true;
		protected ObscuredInt _injury;
		protected ObscuredLong _injuryEndTime;
		protected ObscuredInt _disqualification;
		protected ObscuredInt _redCards;
		protected ObscuredInt _substOut;
		protected ObscuredLong _sellPrice;
		protected bool _setUpForMatch;
		/// <summary>
		/// -1 marks that no server stamina is waiting; ValidateInjury fills it and ActivateInjury
		/// consumes it and sets it back to -1.
		/// </summary>
		protected ObscuredFloat _tempRealStaminaFloat = -1f;
		
		/// <summary>
		/// Time gathered toward the next single stamina point; RegenStamina resets it to zero each
		/// time a point is added.
		/// </summary>
		protected float _dtStamina;
		protected ObscuredInt _skillPoints;
		protected ObscuredInt _tempRedCards;
		protected ObscuredInt _tempYellowCards;
		
		protected MasterClassType _masterClassType; 
		protected ObscuredBool _masterClassTrainActive = false;
		protected int _rarityId;
		protected string _language;
		protected PlayerHead _head;



		/// <summary>
		/// PlayerId stays -1 until UpdateFromKicker sets it, since its setter is private.
		/// </summary>
		public Player() : base(false)
		{
			_language = String.Empty;

			Process = ePlayerProcessType.E_READY;
			LastNameID = FirstNameID = 0;
			LastNameRus = FirstNameRus = LastNameEng = FirstNameEng = String.Empty;
			StartTime = 0;
			CountryID = 0;
			Injury = InjuryType.NONE;
			InjuryEndTime = 0;
			Disqualification = 0;
			RedCards = 0;
			SubstOut = 0;
			_currentPositionOnField = Positions.NONE;
			SkillPoints = 0;
			Talent = 1;
			_head = new PlayerHead();
			PlayerId = -1;
			_rarityId = 0;

			_skillsList.Clear ();
			ExtraSkills = new System.Collections.Generic.List<Library11x11.Pair<Skill, int> > ();
		}
		
		/// <summary>
		/// Process is set to E_READY first and then overwritten by plr.Process. Skills get fresh
		/// pairs through CopySkills, while the perk list is new but holds plr's own pair entries.
		/// Master class state, match flags and temporary cards are not copied.
		/// </summary>
		public Player(Player plr) : base(false)
		{
			_language = String.Empty;

			Process = ePlayerProcessType.E_READY;
			FirstNameID = plr.FirstNameID;
			LastNameID = plr.LastNameID;
			FirstNameRus = plr.FirstNameRus;
			LastNameRus = plr.LastNameRus;
			FirstNameEng = plr.FirstNameEng;
			LastNameEng = plr.LastNameEng;
			StartTime = 0;
			CountryID = plr.CountryID;
			Injury = plr.Injury;
			_injuryActivated = plr.InjuryActivated;
			_injuryValidated = plr.InjuryValidated;
			InjuryEndTime = plr.InjuryEndTime;
			Process = plr.Process;
			ProcessTime = plr.ProcessTime;
			Disqualification = plr.Disqualification;
			RedCards = plr.RedCards;
			SubstOut = plr.SubstOut;
			Position = plr.Position;
			
			_currentPositionOnField = plr.CurrentPositionOnField;
			_defaultPos = plr.DefaultPosition;
			_savedPos = plr.SavedPosition;
			
			SkillPoints = plr.SkillPoints;
			_level = plr.Level;

			CopySkills (plr);
			_combination = plr.Combination;
			_talent = plr.Talent;
			_number = plr.Number;
			_perks = new List<Pair<Perk, int>>(plr.Perks);
			_stamina = plr.Stamina;
			
			//INVENTORY
			_head = new PlayerHead(plr.PlayerHead);
			
			//TopExchangeInfo
			_sellPrice = plr.SellPrice;
			
			_rarityId = plr.RarityId;
			PlayerId = plr.PlayerId;

			KitInfo = plr.KitInfo;
		}
		
		public override int Number
		{
			get { return _number; }
			set { _number = value; }
		}
		
		public long FirstNameID
		{
			get { return _firstNameId; }
			set { _firstNameId = value; }
		}
		
		public long LastNameID
		{
			get { return _lastNameId; }
			set { _lastNameId = value; }
		}
		
		public long InjuryEndTime
		{
			get { return _injuryEndTime; }
			set { _injuryEndTime = value; }
		}

		public long InjuryTimeLeft
		{
			// Zero or below means the injury time is over; InjuryUpdate uses this to end healing.
			get { return _injuryEndTime - Globals.Instance.GetSelravexTime(); }
		}

		public bool InjuryActivated
		{
			get { return _injuryActivated;}
		}
		
		public bool NotAllowedOnFieldByInjury
		{
            // A PLAYABLE injury still lets the player on the field, but CanBeOnReserve checks
            // HasInjury and so rejects it.
            get { return HasInjury && Injury != InjuryType.PLAYABLE; }
		}
		
		public bool InjuryValidated
		{
			get { return _injuryValidated; }
		}
		
		public string FirstNameRus
		{
			get { return _firstNameRus; }
			set { _firstNameRus = value; }
		}
		
		public string LastNameRus
		{
			get { return _lastNameRus; }
			set { _lastNameRus = value; }
		}
		
		public string FirstNameEng
		{
			get { return _firstNameEng; }
			set { _firstNameEng = value; }
		}
		
		public string LastNameEng
		{
			get { return _lastNameEng; }
			set { _lastNameEng = value; }
		}
		
		public bool SetUpForMatch
		{
			get { return _setUpForMatch;}
			set	{_setUpForMatch = value;}
		}
		
		public int RarityId
		{
			get { return _rarityId;}
			set	{_rarityId = value;}
		}
		
		// name on current laguage
		public string FirstName
		{
			// Any language other than Russian falls back to the English name.
			get { return Localization.Language == SystemLanguage.Russian ? _firstNameRus : _firstNameEng; }
		}
		
		public string LastName
		{
			get { return Localization.Language == SystemLanguage.Russian ? _lastNameRus : _lastNameEng; }
		}
		
		public ePlayerProcessType Process
		{
			get { return _process; }
			set	{ _process = value;
			
			}
		}

		public ObscuredLong StartTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}
		
		public override Positions Position
		{
			get { return _position; }
			set { _position = value; }
		}
		
		public Positions Combination
		{
			get { return _combination; }
			set { _combination = value; }
		}
		
		public override int Stamina
		{
			get
			{
				return _stamina;
			}
			set
			{	
				// Negative values are clamped to 0; there is no upper clamp here, so IsFullStamina
				// and regeneration rely on MAX_STAMINA being reached exactly.
				_stamina = value >= 0 ? value : 0;
			}
		}
		
		public float TempRealStaminaFloat
		{
			get { return _tempRealStaminaFloat;}
			set { _tempRealStaminaFloat = value;}
		}
		
		public float StaminaFloat
		{
			get
			{
				// Adds the fraction of the current regeneration interval already passed. Example:
				// stamina 40, _dtStamina 30, regeneration time 60 gives 40.5.
				return _stamina + _dtStamina / Globals.Instance.Parms.StaminaRegenerationTime;
			}
		}
		
		public int CountryID
		{
			get { return _countryID; }
			set { _countryID = value; }
		}
		
		public string Bonus
		{
			get { return _bonus; }
			set { _bonus = value; }
		}
		
		public ObscuredInt Talent
		{
			get { return _talent; }
			set { _talent = value; }
		}
		
		public int Level
		{
			get { return _level; }
			set { _level = value; }
		}
		
		public bool IsFullStamina
		{
			get { return _stamina == MAX_STAMINA;}
		}
		
		public ObscuredLong SellPrice
		{
			get{ return _sellPrice; }
			set{ _sellPrice = value; }
		}
		
		public Positions DefaultPosition
		{
			get { return _defaultPos; }
			set { _defaultPos = value;}
		}
		
		public Positions SavedPosition
		{
			get { return _savedPos; }
			set { _savedPos = value;}
		}

		public KitInfo KitInfo { get; set; }

		public int PlayerId {get; private set;}

		public int AdditionalLevelForRarity
		{
			get { 
                // RarityId is used directly as the index, so it must lie within BonusForRarity.
                return Globals.Instance.Parms.BonusForRarity[RarityId];
            }
		}
		
		public int AdditionalLevelForPerk
		{
			get 
			{
				int value = 0;
				foreach (var p in _perks)
				{
                    // Perk levels start at 1, so level 1 reads entry 0 of BonusForPerk.
                    value += Globals.Instance.Parms.BonusForPerk[p.Second-1];
				}
                return value;
			}
		}
		
		public int LevelWhisBonuses
		{
			// Example: level 5, rarity bonus 2, two perks with bonuses 1 and 1 give 9.
			get { return Level + AdditionalLevelForRarity + AdditionalLevelForPerk; }
		}
		
		public ObscuredInt SkillPoints
		{
			get { return _skillPoints; }
			set 
			{
				// The early return stops the event from firing when the same value is assigned
				// again.
				if (_skillPoints == value)
					return;
				_skillPoints = value;
				if(onSkillPointsValueChange != null)
					onSkillPointsValueChange(new ExtentionBehaviour.CallEventArgs(0, this, null));
			}
		}
		
		public InjuryType Injury
		{
			get {
				// Only the upper bound is checked; an out-of-range value is logged and read as
				// NONE.
				if (_injury > 4)
				{
					Debug.LogError (string.Format("Injury value {0} exceeds selrizo.InjuryType max possible value {1}", _injury, 4));
					return InjuryType.NONE;
				}
				else
				{
					int val = (int)_injury;
					return (InjuryType)val;
				}

			}
			set { _injury = (int)value; }
		}

		public bool HasInjury
		{
			get { return Injury != InjuryType.NONE; }
		}
		
		public ObscuredInt Disqualification
		{
			get { return _disqualification; }
			set { _disqualification = value;}
		}
		
		public ObscuredInt RedCards
		{
			get {return _redCards;}
			set {_redCards = value;}
		}
		
		public ObscuredInt SubstOut
		{
			get {return _substOut; }
			set {_substOut = value; }
		}
		
		public override Positions CurrentPositionOnField
		{
			get { return _currentPositionOnField;}
			set { _currentPositionOnField = value;}
		}
		
		public ObscuredInt TempRedCards 
		{
			get { return _tempRedCards; }
			set { _tempRedCards = value; }
		}
		
		public ObscuredInt TempYellowCards 
		{
			get { return _tempYellowCards; }
			set { _tempYellowCards = value; }
		}

		public float ProcessTime  {set; get;}
		
		public float MasterClassTrainTime {set; get;}
		
		public MasterClassType MasterClassType 
		{
			get { return _masterClassType; }
			set { _masterClassType = value; }
		}
		
		public ObscuredBool MasterClassTrainActive 
		{
			get { return _masterClassTrainActive; }
			set { _masterClassTrainActive = value; }
		}
		
		public List<Library11x11.Pair<Perk, int>> MasterClassPerks  {set; get;}

		public List<Positions> MasterClassPositions { set; get; }
		
		public PlayerHead PlayerHead
		{
			get{ return _head;}
			set{ _head = value;}
		}

		public List<Library11x11.Pair<Skill, int> > ExtraSkills { set; get; }

		#region Player Stats
		
		/// <summary>
		/// Builds new pairs so that later edits on this player's skills do not touch other's lists.
		/// other.ExtraSkills must not be null.
		/// </summary>
		public void CopySkills(Player other)
		{
			if (_skillsList != null)
				_skillsList.Clear ();
			else
				_skillsList = new System.Collections.Generic.List<Library11x11.Pair<Library11x11.Skill, int>> ();
			
			foreach (var item in other._skillsList) {
				_skillsList.Add (new Pair<Skill, int> (item.First, item.Second));	
			}
			
			if (ExtraSkills != null)
				ExtraSkills.Clear ();
			else
				ExtraSkills = new System.Collections.Generic.List<Library11x11.Pair<Skill, int> > ();
			
			foreach (var item in other.ExtraSkills) {
				ExtraSkills.Add (new Pair<Skill, int> (item.First, item.Second));	
			}
		}
		
		public string GetShortedName()
		{
			// Uses the first character of FirstName, so an empty first name throws.
			return string.Format ("{0} {1}", FirstName[0], LastName);
		}
		
		public string GetFullName()
		{
			return string.Format ("{0} {1}", FirstName, LastName);
		}
		
		public int GetExtraSkill(Skill skill)
		{
            // A skill with no extra entry reads as 0.
            var skillPair = ExtraSkills.Find(s => s.First == skill);
            return skillPair != null ? skillPair.Second : 0;
		}
		
		/// <summary>
		/// Updates the existing entry in place, or appends one if the skill has none yet.
		/// </summary>
		public void SetExtraSkill(Skill skill, int value)
		{
            var skillPair = ExtraSkills.Find(s => s.First == skill);
            if (skillPair == null)
            {
                ExtraSkills.Add(new Pair<Skill, int> {First=skill, Second=value});
            }
            else
            {
                skillPair.Second = value;
            }
		}

		/// <summary>
		/// With forMatch true, only the player data is copied; the training, price and master class
		/// sync, which also takes staff, is skipped.
		/// </summary>
		public void UpdateFromKicker(selrizo.Kicker kicker, bool forMatch = false)
		{
			FirstNameRus = kicker.first_name_ru;
			LastNameRus = kicker.last_name_ru;
			FirstNameEng = kicker.first_name_en;
			LastNameEng = kicker.last_name_en;
			Level = kicker.level;
			//convert value from float to int correctly
			Stamina = (int)Math.Floor(kicker.stamina);


			CountryID = kicker.country_id;
			Position = (Positions)kicker.position;
			_rarityId = kicker.rarity;
			
			CurrentPositionOnField = (Positions)kicker.current_position;
			SavedPosition = (Positions)kicker.saved_position;
			DefaultPosition = (Positions)kicker.default_position;
		

			Disqualification = kicker.disqual;
			PlayerId = kicker.id;
			Injury = kicker.injury;
			InjuryEndTime = Utils.ConvertServerTimeFromMs(kicker.injury_update_time);
			Number = kicker.number;
			RedCards = kicker.reds;
		
			Talent = kicker.talent;
			
			// Goalkeepers carry a different set of four skills than outfield players; athleticism
			// below applies to both.
			if (Position == Positions.GK)
			{
				setSkill(Skill.ONE_ON_ONE, kicker.skill.one_on_one);
				setSkill(Skill.REACTION, kicker.skill.reaction);
				setSkill(Skill.GK_TECHNICAL, kicker.skill.gk_technical);
				setSkill(Skill.POSITIONING, kicker.skill.positioning);
				
				SetExtraSkill (Skill.ONE_ON_ONE, kicker.extra_skill.one_on_one);
				SetExtraSkill (Skill.REACTION, kicker.extra_skill.reaction);
				SetExtraSkill (Skill.GK_TECHNICAL, kicker.extra_skill.gk_technical);
				SetExtraSkill (Skill.POSITIONING, kicker.extra_skill.positioning);
			}
			else
			{
				setSkill(Skill.TACKLING, kicker.skill.tackling);
				setSkill(Skill.PASSING, kicker.skill.passing);
				setSkill(Skill.SHOOTING, kicker.skill.shooting);
				setSkill(Skill.DRIBBLING, kicker.skill.dribbling);
				
				SetExtraSkill (Skill.TACKLING, kicker.extra_skill.tackling);
				SetExtraSkill (Skill.PASSING, kicker.extra_skill.passing);
				SetExtraSkill (Skill.SHOOTING, kicker.extra_skill.shooting);
				SetExtraSkill (Skill.DRIBBLING, kicker.extra_skill.dribbling);
			}
			setSkill(Skill.ATHLETICISM, kicker.skill.athleticism);
			SetExtraSkill (Skill.ATHLETICISM, kicker.extra_skill.athleticism);
			SkillPoints = kicker.skill_points;
			
			Combination = (Positions)kicker.combination;
			
			// The local perk list is rebuilt entirely from the server.
			Perks.Clear();
			foreach(var p in kicker.perks)
				Perks.Add(new Pair<Perk, int>(Utils.GetGeneratorPerkType(p.type), p.level));
			
			// When present, the list is expected to hold at least ten entries, read by the fixed
			// indices below.
			if(kicker.head_parts.Count > 0)
			{
				_head.Beard = kicker.head_parts[8];
				_head.Eyebrows = kicker.head_parts[4];
				_head.Eyes = kicker.head_parts[3];
				_head.Face = kicker.head_parts[0];
				_head.Hair = kicker.head_parts[6];
				_head.Mouth = kicker.head_parts[5];
				_head.Nose = kicker.head_parts[2];
				_head.SkinColor = kicker.head_parts[1];
				_head.HairColor = kicker.head_parts[7];
				_head.BeardColor = kicker.head_parts[9];
			}
			else
			{
				Debug.Log("Kicker: No information about HEAD");
			}
			
			// Stamina was just set to the floor of the same value, so for non-negative server
			// stamina this gives zero and restarts regeneration progress.
			_dtStamina = ((int)kicker.stamina - Stamina)*Globals.Instance.Parms.StaminaRegenerationTime;
			
			if (!forMatch)
			{
				var restBarrier = Globals.Instance.GetSelravexTime();
				var serverFinishTime = Utils.ConvertServerTimeFromMs(kicker.training_end_date);
				long timeLeft = serverFinishTime -restBarrier;
                // A coach is taken only when the player moves from E_READY into training, so a
                // repeated sync during training doesn't take a second coach.
                if (timeLeft > 0)
				{
					if (Process == ePlayerProcessType.E_READY)
					{
						Globals.Instance.State.Staff.UseCoach();
					}
					else
					{
						Debug.LogError(String.Format("ERROR - player with ID = {0} is currently in training and his state is not E_READY", PlayerId));
					}
					
					Process = ePlayerProcessType.E_TRAINING;
					ProcessTime = timeLeft;

				}
				
				SellPrice = kicker.price;
				
				if (kicker.master_class != null)
				{
					// The master class end date is divided by 1000 before comparing with
					// GetSelravexTime.
					timeLeft = kicker.master_class.masterClassEndDate / 1000 - Globals.Instance.GetSelravexTime();
					if (timeLeft > 0)
					{
						MasterClassTrainTime = timeLeft;
				
						// Takes a veteran only when the master class was not already marked
						// active, so a repeated sync doesn't take a second one.
						if (!(bool)MasterClassTrainActive)
							Globals.Instance.State.Staff.UseVeteran();
					}
					MasterClassType = kicker.master_class.masterClassType;
					// Stays true while the server reports a master class at all, even after its
					// time has run out.
					MasterClassTrainActive = true;
				}
				else
					MasterClassTrainActive = false;
			}
		}
				
		#endregion
		

		public void StartTraining(long endDate)
		{
            Process = ePlayerProcessType.E_TRAINING;
            // Remaining time from now until the server end date; ProcessUpdate counts it down.
            ProcessTime =  Utils.ConvertServerTimeFromMs(endDate) - Globals.Instance.GetSelravexTime();
            StartTime = Globals.Instance.GetSelravexTime();

            EventManager.Instance.callEvent(InGameEvent.PLAYER_TRAINING_START, this);
		}

		public void StartMasterClassTraining (MasterClassType mcType, long endDate) 
		{
	        MasterClassType = mcType;
            MasterClassTrainTime = Utils.ConvertServerTimeFromMs(endDate) - Globals.Instance.GetSelravexTime();
            MasterClassTrainActive = true;
            EventManager.Instance.callEvent(InGameEvent.MASTER_CLASS_TRAINING_START, this);
		}
		
		public void BoostMasterClassTraining()
		{
			// Ends the master class the same way its timer running out does in MasterClassUpdate,
			// with the same event.
			StopMasterClassTraining();
            EventManager.Instance.callEvent (InGameEvent.MASTER_CLASS_TRAINING_TIME_END, this);
        }
		
		void StopMasterClassTraining()
		{
            MasterClassTrainTime = 0;
            Globals.Instance.State.Staff.ReleaseVeteran();
		}
		
		public void SetMasterClassResult (MasterClassResult result)
		{
            // Each list is replaced only when the result has entries; otherwise the earlier value,
            // possibly null, is kept.
            if (result.combinations.Count > 0)
            {
                MasterClassPositions = new List<Positions>();
                foreach (Position item in result.combinations)
                {
                    var pos = (Positions)item;
                    MasterClassPositions.Add(pos);
                }
            }
            if (result.perks.Count > 0)
            {
                MasterClassPerks = new List<Pair<Perk, int>>();
                foreach (var perk in result.perks)
                {
                    MasterClassPerks.Add(new Pair<Perk, int>(Utils.GetGeneratorPerkType(perk.type), perk.level));
                }
            }
            EventManager.Instance.callEvent(InGameEvent.MASTER_CLASS_TRAINING_RESULT, this);
		}
		
		public void EndMasterClassTraining(Kicker parm)
		{
			Debug.Log("EndMasterClassTraining(selrizo.Kicker parm) with Player " + LastName);
			// Cleared before the sync, which sets it again if the server still reports a future
			// end date.
			MasterClassTrainTime = 0;
            // UpdateFromKicker overwrites MasterClassType whenever the kicker has a master class,
            // so the current type is kept and restored afterward.
            MasterClassType tempMasterClsToKeep = this.MasterClassType;
			UpdateFromKicker(parm, false);
            this.MasterClassType = tempMasterClsToKeep;
            EventManager.Instance.callEvent(InGameEvent.MASTER_CLASS_TRAINING_END, this);
		}
		
		public void AutoLevelUp()
		{
			Level++;
			AutoDistributeSkills();
		}
		
		public void EndTraining(Kicker kiker, bool boostTraining)
		{
			Debug.Log("EndTraining(selrizo.Kicker kiker) with Player " + LastName + "   boostTraining = " + boostTraining);
			// Process is reset before UpdateFromKicker so the sync sees E_READY; the coach is
			// released after the sync.
			StartTime = 0;
			ProcessTime = 0;
			Process = ePlayerProcessType.E_READY;
			UpdateFromKicker(kiker, false);
			
			Globals.Instance.State.Staff.ReleaseCoach();
			Utils.PlayTrainingCompleteSound();
			
			// Boosted endings raise the extra event before the common PLAYER_TRAINING_END.
			if(boostTraining)
			{
				EventManager.Instance.callEvent(InGameEvent.PLAYER_TRAINING_END_WITHOUT_COOLDOWN, this);
			}

            EventManager.Instance.callEvent(InGameEvent.PLAYER_TRAINING_END, this);
		}
		
		public void EndTraining()
		{
			Debug.Log("EndTraining() with Player " + LastName );
			StartTime = 0;
			ProcessTime = 0;
			// The level goes up before the points are computed, so SkillPointsForDistribute uses
			// the new level. Example: level 4 to 5 adds (5-1)*3+6 = 18 points.
			Level++;
			Process = ePlayerProcessType.E_READY;
			if (SkillPointsDistributionAvailable)
			{//save them, if you can
               SkillPoints+= SkillPointsForDistribute;
			}
			else
			{//do it automatically
				AutoDistributeSkills ();
			}
			Globals.Instance.State.Staff.ReleaseCoach();
            EventManager.Instance.callEvent(InGameEvent.PLAYER_TRAINING_END, this);
		}

		public void EndHealing(eCurrency currency, long currencyValue)
		{
			Debug.Log("EndHealing() with Player " + LastName + "   boost currency = " + currency.ToString());
			
			// Healing paid for with currency also restores full stamina.
			Regenerate();
			Injury = InjuryType.NONE;	
			// Sets the resource to the given count rather than subtracting a cost.
			Globals.Instance.State.Resources.SetResourceCount(currency, currencyValue);
            EventManager.Instance.callEvent(InGameEvent.PLAYER_HEALING_END, this);
		}
		
		public void EndHealing()
		{
			Debug.Log("EndHealing() with Player " + LastName );

			Injury = InjuryType.NONE;	
			EventManager.Instance.callEvent(InGameEvent.PLAYER_HEALING_END, this);
		}
		
		public void AutoDistributeSkills()
		{
			DistributePoints (SkillPointsForDistribute);
		}

		protected int SkillPointsForDistribute
		{
			get
            {
                // Total for a level rather than a per-level step: level 1 gives 6, level 2 gives
                // 9, and each further level 3 more.
                return (_level-1)*3+6;
			}
		}
		
		public bool SkillPointsDistributionAvailable
		{
            get { return true; }
		}
		
		/// <summary>
		/// Splits count across the skills weighted for _position, with every skill starting at 1
		/// and the rest going out by weight. Fractions are settled by the largest remainder.
		/// Example: count 9, weights A 2, B 1, C 1: 6 points are left over the base, the multiplier
		/// is 1.5, A gets 4, B and C get 2, one point remains and goes to B or C, so the totals add
		/// to 9.
		/// </summary>
		protected void DistributePoints(int count)
		{

			var weights = Globals.Instance.Parms.SkillsWeights[_position];
			float sum = 0;
			foreach (var w in weights)
			{
				 sum += w.Value;	
			}
			
			// Reserves one point per skill for the base value of 1 added below.
			count -= weights.Count;//initial value is 1		
			float multyplier = sum > 0.001f ? ((float)count)/sum : 0;
			
			Dictionary<Skill, int> skillsBoosters = new Dictionary<Skill, int>();
			float[] boosters = new float[weights.Count];
			Skill[] keys = new Skill[weights.Count];
			
			int last = 0;
			int sum2 = 0;
			foreach (KeyValuePair<Skill, int> kvp in weights)
			{
				float temp = kvp.Value * multyplier;						
				keys[last] = kvp.Key;
				skillsBoosters[kvp.Key] = (int)temp+1;
				sum2 += (int)temp;
				// Stores the negated fractional part, so an ascending sort puts the largest
				// fractions first.
				boosters[last] = (int)temp - temp;
				last++;
			}
			
			// Sorts keys in step with boosters, so the first keys are the skills that lost the
			// most to truncation.
			Array.Sort (boosters, keys);
			
			int rest = count - sum2;
			for (int i=0; i < rest; ++i)
			{
				skillsBoosters[keys[i]]++;
			}

			// Only the base skills list is rebuilt; skills without a weight for this position are
			// dropped, and ExtraSkills is untouched.
			_skillsList.Clear ();
			List<Skill> curSkillsKeys = new List<Skill>(weights.Keys);
			foreach(var k in curSkillsKeys)
			{
				setSkill(k, skillsBoosters[k]);	
			}
		}
		
		public virtual void Update(float dt)
		{
			ProcessUpdate(dt);
			InjuryUpdate(dt);
			MasterClassUpdate(dt);
			// Checked after InjuryUpdate, so an injury that ends in this tick already allows
			// regeneration.
			if (!HasInjury)
            {
                RegenStamina(dt);
            }
		}
		
		protected void RegenStamina(float dt)
		{
			if (Stamina < MAX_STAMINA)
			{
                _dtStamina += dt;
				// Any time past the interval is dropped when _dtStamina is reset. Example:
				// regeneration time 60 and an accumulation of 60.1 adds one point and the 0.1 is
				// lost.
				if ( _dtStamina >= Globals.Instance.Parms.StaminaRegenerationTime)
				{
					Stamina += 1;
					_dtStamina = 0;
                    EventManager.Instance.callEvent(InGameEvent.PLAYER_STAMINA_CHANGED, this);
				}
			}			
		}
		
		protected void ProcessUpdate(float dt)
		{
			// The countdown runs only while positive, so EndTraining is reached once per training.
			if (ProcessTime > 0)
			{
				ProcessTime -= dt;
				// A training's time out, the server settles it on its own: the level and points come here too.
				if (ProcessTime <= 0 && Process == ePlayerProcessType.E_TRAINING)
					EndTraining();
			}	
		}
		
		protected void InjuryUpdate(float dt)
		{
			// The dt argument is not used; the injury is checked against the clock through
			// InjuryTimeLeft.
			if (_injuryValidated && _injuryActivated)
			{
				long injuryTime = InjuryTimeLeft; 
				if (HasInjury)
				{//injury has been set
					if (injuryTime <= 0)
					{//time is over
						EndHealing();
					}
					else if (Injury == InjuryType.HEAVY && injuryTime < Globals.Instance.Parms.Injuries.InjuryThreshold)
					{//become usual
						Injury = InjuryType.LIGHT;
						EventManager.Instance.callEvent(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, this);
					}
				}
			}
		}
		
		protected void MasterClassUpdate(float dt)
		{
			// Counts down only while positive, so the end event fires once.
			if (MasterClassTrainTime > 0)
			{
                MasterClassTrainTime -= dt;
				if (MasterClassTrainTime <= 0)
				{
				    StopMasterClassTraining();
					EventManager.Instance.callEvent(InGameEvent.MASTER_CLASS_TRAINING_TIME_END, this);
				}
			}			
		}
		
		public void Interrupt()
		{
			switch (Process)
			{
				case ePlayerProcessType.E_TRAINING:
				{
					Globals.Instance.State.Staff.ReleaseCoach();
					break;
				}				
				default:
				{
		
					break;
				}
			}
			// ProcessTime is left as it was; ProcessUpdate calls EndTraining only for E_TRAINING,
			// so an interrupted training does not complete.
			Process = ePlayerProcessType.E_READY;
		}
		
		public int FinishProcessCost
		{
			get
			{
				int cost = 0;
				// Only training has a cost; every other process gives 0.
				switch (Process)
				{
					case ePlayerProcessType.E_TRAINING:
					{
						cost = Globals.Instance.GetPlayerBoostCost(ProcessTime);;
						break;
					}	
				}
				return cost;
			}
		}
		
		public int FinishMasterClassTrainCost
		{
			get
			{
				var cost = 0.0f;
				if (MasterClassTrainTime > 0)
				{
					// The base boost cost for the remaining time is scaled by the multiplier for
					// this master class type and then truncated to int.
					cost = Globals.Instance.GetPlayerBoostCost(MasterClassTrainTime) * Globals.Instance.Parms.MasterClassParms.TrainingParms[MasterClassType].SkipMultipler;
				}
				return (int)cost;
			}			
		}
		
		public int FinishHealingCost
		{
			get
			{
				int cost = 0;
				eCurrency costType = eCurrency.E_MONEY;
					if (InjuryTimeLeft > 0)
			        {
			            // The currency type from the out parameter is dropped; only the amount is
			            // returned.
			            cost = Globals.Instance.GetPlayerHealingCost(InjuryTimeLeft, Injury, Level, out costType);
			        }
			
				return cost;
			}
		}

		public float RegenerationTime
		{
			get
			{
				if (Stamina < MAX_STAMINA)
				{
					// Example: stamina 98, regeneration time 60, _dtStamina 20 gives 2*60-20 =
					// 100.
					return (MAX_STAMINA-Stamina)*Globals.Instance.Parms.StaminaRegenerationTime - _dtStamina;
				}
				return 0;
			}
		}
		
		public void Regenerate()
		{
			Stamina = MAX_STAMINA;
			EventManager.Instance.callEvent(InGameEvent.PLAYER_STAMINA_CHANGED, this);
		}
		
		public void SetPosition(Positions pos)
		{
			// Keeps only the GROUP bits and then adds pos.
			_position &= Positions.GROUP;
			_position |= pos;
		}
	
		
		public void SetNum(Positions num)
		{
			_position &= Positions.CLEAR_NUM;
			_position |= num;
		}
		
		public void SetCount(Positions max)
		{
			_position &= Positions.CLEAR_COUNT;
			_position |= max;
		}
		
		public void SetNum(int num)
		{
			// Example: num 2 sets bit 18.
			Positions pos = (Positions)(1 << num << 16);
			SetNum(pos);
		}
		
		public void SetCount(int max)
		{
			// Example: max 1 sets bit 21.
			Positions pos = (Positions)(1 << max << 20);			
			SetCount(pos);
		}
		
		/// <summary>
		/// Rejected with a warning if the perk is not allowed for this position, if the player
		/// already has three or more perks, or if the player already has it. A new perk always
		/// starts at level 1.
		/// </summary>
		public void AddPerk(Perk type)
		{
			var availablePerksForPosition = Globals.Instance.Parms.PerksParams.PerksForPosition(Position);
			if (!availablePerksForPosition.Contains(type))
			{
				Debug.LogWarning("player cant have this perk " + type);
				return;
			}
			
			if (_perks.Count > 2)
			{
				Debug.LogWarning("too much perks");
				return;
			}
			
			if (_perks.Find(p=>p.First == type) != null)
			{
				Debug.LogWarning("perk already exist");
				return;
			}
			_perks.Add(new Pair<Perk, int>(type, 1));
			EventManager.Instance.callEvent(InGameEvent.PLAYER_PERK_RECIVED, this);
		}
		
		/// <summary>
		/// No position or count checks and no event: it either updates the level of an owned perk
		/// or appends the given pair itself.
		/// </summary>
		public void AddPerk(Pair<Perk, int> perk)
		{
			Pair<Perk, int> playerPerk = _perks.Find(p=>p.First == perk.First);
			if (playerPerk != null)
				playerPerk.Second = perk.Second;
			else
				_perks.Add(perk);
	
		}
		
		public void AddPerkDebug(Perk type)
		{
			// When the list is full, the last perk is dropped and the new one goes to the front at
			// level 1.
			if (_perks.Count > 2)
			{
				_perks.RemoveAt(_perks.Count-1);
				_perks.Insert(0, new Pair<Perk, int>(type,1));
				EventManager.Instance.callEvent(InGameEvent.PLAYER_PERK_RECIVED, this);
			}
			else
				AddPerk(type);
		}
		
		public void AddNewPerk()
		{
			if (_perks.Count > 2)
			{
				Debug.LogWarning("too much perks");
				return;
			}
			
			// Owned perks are removed so the random pick below gives only a perk the player does
			// not have yet.
			var availableForPosition = Globals.Instance.Parms.PerksParams.PerksForPosition(Position);
			foreach (var perk in _perks)
			{
				availableForPosition.Remove(perk.First);
			}
			
			Perk newPerk = availableForPosition[(int)Globals.Instance.NkRandom.randomInt((uint)availableForPosition.Count)];
			_perks.Add(new Pair<Perk, int>(newPerk,1));
			EventManager.Instance.callEvent(InGameEvent.PLAYER_PERK_RECIVED, this);
		}
		
		public void AddTalent()
		{
			Talent++;
		}
		
		public bool CanBeOnField()
		{
			// PLAYABLE injuries are allowed here, unlike CanBeOnReserve. _setUpForMatch bypasses
			// the minimum stamina from Borders[0].
			return  (!NotAllowedOnFieldByInjury) && RedCards == 0 && TempRedCards == 0 && (Stamina >= Globals.Instance.Parms.StaminaRegeneration.Borders[0] || _setUpForMatch) && 
					Disqualification == 0 && SubstOut == 0;
		}
		
		public bool CanBeOnReserve()
		{
			return  (!HasInjury) && RedCards == 0 && TempRedCards == 0 && (Stamina >= Globals.Instance.Parms.StaminaRegeneration.Borders[0]||_setUpForMatch) && 
					Disqualification == 0 && SubstOut == 0;
		}
		
		/// <summary>
		/// The injury is recorded as pending: with both flags false, InjuryUpdate ignores it until
		/// ValidateInjury and ActivateInjury have run.
		/// </summary>
		public void SetInjury(selrizo.InjuryType injuryType)
		{
			Injury = injuryType;
			InjuryEndTime = 0;
			_injuryValidated = false;
			_injuryActivated = false;
		}

		public void ValidateInjury(InjuryKickersResponse.InjuryKicker kicker)
		{
			Injury = kicker.injury;
			InjuryEndTime = Utils.ConvertServerTimeFromMs(kicker.injury_update_time);
			// The server stamina is held here until ActivateInjury applies it.
			TempRealStaminaFloat = kicker.stamina;
			Debug.Log(string.Format("Validate injury Player ID: {0} LastName: {1}, Injury: {2}, Stamina: {3}, ServerStamina: {4}, InjuryTime: {5}",
				PlayerId, LastName, Injury, Stamina, TempRealStaminaFloat, InjuryTimeLeft));
			_injuryValidated = true;
		}
		
		public void ActivateInjury()
		{
			_injuryActivated = true;
			if (!_injuryValidated)
			{
				Debug.LogError(String.Format("Error! Activating not validated injury, PlayerID: {0}", PlayerId));
			}
			// Once activated, a PLAYABLE injury is upgraded to LIGHT.
			if (Injury == InjuryType.PLAYABLE)
			{
				Injury = InjuryType.LIGHT;
			}
			Stamina = Mathf.FloorToInt(TempRealStaminaFloat);
			TempRealStaminaFloat = -1;
			// Runs the injury check at once, so an expired injury ends or a heavy one downgrades
			// without waiting for the next Update.
			InjuryUpdate(0);
		}
		#region Notifiable Interface
		public void SetNotifications()
		{
			// A notification is scheduled only during training, with ProcessTime truncated to
			// whole units as the delay.
			if (Process == ePlayerProcessType.E_TRAINING)
			{
				string title =(string) Localization.Get("push_training_title");
				string text = Localization.Format("push_training", FirstName + " " + LastName);
				Singleton<LocalNotificationController>.Instance.SetNotification(title, text, (int)ProcessTime);
			}
		}
		#endregion
	}
}
