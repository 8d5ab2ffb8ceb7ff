/*
 * Tracks one stadium building: its parameters, its current level and any construction still
 * running. The Level and EndTime counters use obscured types. A countdown in TimeLeft, driven by
 * Update, finishes construction. Start and end raise events that StadiumUpgrades listens to.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Mobile11x11
{
	public class StadiumUpgrade
	{
		private eStadiumUpgrade _type;

		private StadiumUpgradeParm _parm;

		private ObscuredInt _level;

		/// <summary>
		/// EndTime 0 means no construction is scheduled.
		/// </summary>
		public StadiumUpgrade()
		{
			_level = 0;
			_endTime = 0;
		}

		public eStadiumUpgrade Type
		{
			get { return _type; }
		}

		public StadiumUpgradeParm Parm
		{
			get { return _parm; }
		}

		public ObscuredInt Level
		{
			get { return _level; }

			set { _level = value; }
		}

		protected ObscuredLong _endTime;

		public ObscuredLong EndTime
		{
			get { return _endTime; }

			set { _endTime = value; }
		}

		/// <summary>
		/// Seconds left on the current construction. Zero or below means idle.
		/// </summary>
		public float TimeLeft { get; set; }

		/// <summary>
		/// Used for a building not in the profile. The level stays at 0.
		/// </summary>
		public void InitByType(eStadiumUpgrade type)
		{
			_type = type;
			_parm = Globals.Instance.Parms.StadiumUpgradesParms.GetByType(_type);
		}

		public void InitFromProfile(selrizo.Building upgradeInfo)
		{
			_level = upgradeInfo.level;
			// The parameter entry is matched by building id, and the type is taken from it, so an
			// id with no entry leaves _parm null.
			_parm = Globals.Instance.Parms.StadiumUpgradesParms.Upgrades.Find(u => u.BuildingId == upgradeInfo.id);
			_type = _parm.Type;
			// The profile time is divided by 1000 to match GetSelravexTime, which EndTime is
			// compared against.
			_endTime = upgradeInfo.build_finish_time / 1000;
			var currentTime = Globals.Instance.GetSelravexTime();

			// Only a still-running build claims a builder and gets a countdown. Example: EndTime
			// 1000 at time 940 gives TimeLeft 60.
			if(currentTime < EndTime)
			{
				Globals.Instance.State.Staff.UseBuilder();
				TimeLeft = EndTime - currentTime;
			}
		}

		/// <summary>
		/// The early return makes EndUpgrading fire only once, on the tick that crosses zero.
		/// </summary>
		public void Update(float dt)
		{
			if (TimeLeft <= 0) return;

			TimeLeft -= dt;
			if (TimeLeft <= 0)
				EndUpgrading();
		}

		/// <summary>
		/// The next level's base price is scaled by the builders' discount multiplier, then passed
		/// to Utils.RoundDownToFirstDigits with 3.
		/// </summary>
		public int GetNextLevelUpgradePrice()
		{
			var price = _parm.GetLevelParm(Level + 1).Price;
			float discount = price * Globals.Instance.State.Staff.Builders.GetCurrentDiscountMultiplier();
			return Utils.RoundDownToFirstDigits(discount, 3);
		}

		public void StartUpgrade()
		{
			// Level is not raised here. It rises only when the countdown ends in EndUpgrading.
			var levelparm = _parm.GetLevelParm(Level + 1);
			TimeLeft = levelparm.Cooldown;
			EndTime = Globals.Instance.GetSelravexTime() + levelparm.Cooldown;
			MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundConstructionStart, false, 1f);
			EventManager.Instance.callEvent(InGameEvent.INSIDE_UPGRADE_START, this);
		}

		public void EndUpgrading()
		{
			// Level is raised before the fan reward and the end event, so both read the newly
			// reached level.
			Level++;
			TimeLeft = 0;
			EndTime = 0L;
			Globals.Instance.State.Staff.ReleaseBuilder();
			Globals.Instance.State.Resources.AddResourceCount(eCurrency.E_FANS, _parm.GetLevelParm(Level).Fans);
			Utils.PlaySPConstructionCompleteSound();
			EventManager.Instance.callEvent(InGameEvent.INSIDE_UPGRADE_END, this);
		}

		public StadiumUpgradeLevelParm GetCurrentLevelParm()
		{
			return Parm.GetLevelParm(_level);
		}

		/// <summary>
		/// Sums the bonus of every reached level, 1 through _level. Level 2 gives bonus(1) plus
		/// bonus(2), and level 0 gives 0.
		/// </summary>
		public int GetCurrentBonus(eCurrency cur)
		{
			int bonus = 0;

			for (int i = 0; i < _level; ++i)
			{
				bonus += Parm.GetLevelParm (i + 1).GetBonus (cur);
			}

			return bonus;
		}

		public StadiumUpgradeLevelParm GetNextUpgradeLevelParm()
		{
			return Parm.GetLevelParm(_level + 1);
		}
	}
}
