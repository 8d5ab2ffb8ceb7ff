/*
 * Keeps the player's six specialist records, seeds their levels and healing counters from the
 * server profile, and offers the operations the game runs on them. InitFromProfile must run first,
 * since every record field stays null until it creates them. Use and Release move the
 * concurrent-use counters of builders, coaches and veterans, and the Upgrade methods raise a level
 * up to the length of that type's booster price table. Healing methods track daily light and heavy
 * injury treatments, which Update clears once a countdown fed with elapsed seconds runs out.
 */
using selrizo;
using System.Xml;

namespace Mobile11x11
{
	public class StaffInfo
	{
		private XmlNode _info;
		protected BuilderRecord _builders;
		protected CoachRecord _coaches;
		protected ScoutRecord _scouts;
		protected VeteranRecord _veterans;
        protected DoctorRecord _doctors;
        protected SurgeonRecord _surgeons;

        /// <summary>
        /// Seconds left until both healing counters are cleared; seeded from the profile, then
        /// restarted at one day by Update.
        /// </summary>
        protected float _dailyHealingsResetTime;

        public StaffInfo()
        {

        }

        public BuilderRecord Builders
        {
            get
            {
                return _builders;
            }
        }

        public CoachRecord Coaches
        {
            get
            {
                return _coaches;
            }
        }

        public ScoutRecord Scouts
        {
            get
            {
                return _scouts;
            }
        }

        public VeteranRecord Veterans
        {
            get
            {
                return _veterans;
            }
        }

        public DoctorRecord Doctors
        {
            get
            {
                return _doctors;
            }
        }

        public SurgeonRecord Surgeons
        {
            get
            {
                return _surgeons;
            }
        }

        /// <summary>
        /// The records are recreated on every call, so any Used counters from before go back to 0.
        /// </summary>
        public void InitFromProfile(DetailedProfile profile)
        {
            _builders = new BuilderRecord();
            _coaches = new CoachRecord();
            _scouts = new ScoutRecord();
            _veterans = new VeteranRecord();
            _doctors = new DoctorRecord();
            _surgeons = new SurgeonRecord();

            // Specialists are matched by exact name string; Find returns null when the profile has
            // no entry with that name.
            Specialist builder = profile.specialists.Find(s => s.name == "BUILDER");
            Specialist coach = profile.specialists.Find(s => s.name == "COACH");
            Specialist scout = profile.specialists.Find(s => s.name == "SCOUT");
            Specialist veteran = profile.specialists.Find(s => s.name == "VETERAN");
            Specialist doctor = profile.specialists.Find(s => s.name == "DOCTOR");
            Specialist surgeon = profile.specialists.Find(s => s.name == "SURGEON");
            // A specialist missing from the profile starts at level 1.
            _builders.Level = builder != null ? builder.level : 1;
            _coaches.Level = coach != null ? coach.level : 1;
            _scouts.Level = scout != null ? scout.level : 1;
            _veterans.Level = veteran != null ? veteran.level : 1;
            _doctors.Level = doctor != null ? doctor.level : 1;
            _surgeons.Level = surgeon != null ? surgeon.level : 1;

            // Light injuries are counted against the doctor and heavy ones against the surgeon.
            _doctors.HealingsUsed = profile.club_info.injury.light_injury_count;
            _surgeons.HealingsUsed = profile.club_info.injury.heavy_injury_count;

            _dailyHealingsResetTime = profile.club_info.injury.injury_daily_time;
        }

        #region useLogic
        public void UseBuilder()
        {
            // The counter still rises past Max, and only a warning is logged, so callers should
            // check Available first.
            Builders.Used++;
            if (Builders.Used > Builders.Max)
            {
                UnityEngine.Debug.LogWarning("Builders Count out of range(MAX)");
            }
        }

        public void ReleaseBuilder()
        {
            // Likewise, the counter may fall below 0 with only a warning.
            Builders.Used--;
            if (Builders.Used < 0)
            {
                UnityEngine.Debug.LogWarning("Builders Count out of range(ZERO)");
            }
        }

        public void UseCoach()
        {
            Coaches.Used++;
            if (Coaches.Used > Coaches.Max)
            {
                UnityEngine.Debug.LogWarning("Coaches Count out of range(MAX)");
            }
        }

        public void ReleaseCoach()
        {
            Coaches.Used--;
            if (Coaches.Used < 0)
            {
                UnityEngine.Debug.LogWarning("Coaches Count out of range(ZERO)");
            }
        }

        public void UseVeteran()
        {
            Veterans.Used++;
            if (Veterans.Used > Veterans.Max)
            {
                UnityEngine.Debug.LogWarning("Veterans Count out of range(MAX)");
            }
        }

        public void ReleaseVeteran()
        {
            Veterans.Used--;
            if (Veterans.Used < 0)
            {
                UnityEngine.Debug.LogWarning("Veterans Count out of range(ZERO)");
            }
        }
        ///upgrades
        public void UpgradeBuilders()
        {
            // Level rises by one only while it is below the table's max level; e.g. with a max of
            // 5, Level 5 stays at 5. The same rule holds for each Upgrade method below.
            if (Globals.Instance.Parms.SpecialistParameters.BuilderParams.GetMaxLevel() > Builders.Level )
            {
                Builders.Level++;
            }
            
        }

        public void UpgradeCoaches()
        {
            if (Globals.Instance.Parms.SpecialistParameters.CoachParams.GetMaxLevel() > Coaches.Level)
            {
                Coaches.Level++;
            }
        }

        public void UpgradeScouts()
        {
            if (Globals.Instance.Parms.SpecialistParameters.ScoutParams.GetMaxLevel() > Scouts.Level)
            {
                Scouts.Level++;
            }
            
        }

        public void UpgradeVeterans()
        {
            if (Globals.Instance.Parms.SpecialistParameters.VeteranParams.GetMaxLevel() > Veterans.Level)
            {
                Veterans.Level++;
            }
            
        }

        public void UpgradeDoctors()
        {
            if (Globals.Instance.Parms.SpecialistParameters.DoctorParams.GetMaxLevel() > Doctors.Level)
            {
                Doctors.Level++;
            }
        }

        public void UpgradeSurgeons()
        {
            if (Globals.Instance.Parms.SpecialistParameters.SurgeonParams.GetMaxLevel() > Surgeons.Level)
            {
                Surgeons.Level++;
            }
        }
        public void UpgradeStaff(SpecialistType type)
        {
            SFSllxll.Instance.RequestBuySpecialist(type);
        }

        /// <summary>
        /// Unknown types return null, and every record is null before InitFromProfile.
        /// </summary>
        public StaffRecord GetStaff(SpecialistType type)
        {
            switch (type)
            {
                case SpecialistType.BUILDER:
                    return _builders;
                case SpecialistType.COACH:
                   return _coaches;
                case SpecialistType.SCOUT:
                    return _scouts;
                case SpecialistType.VETERAN:
                    return _veterans;
                case SpecialistType.DOCTOR:
                    return _doctors;
                case SpecialistType.SURGEON:
                    return _surgeons;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Other injury types are ignored. No limit is checked here, so CheckHealingAvailable has
        /// to be asked beforehand.
        /// </summary>
        public void IncrementHealings(InjuryType injuryType)
        {
            switch (injuryType)
            {
                case InjuryType.LIGHT:
                    _doctors.HealingsUsed++;
                    break;
                case InjuryType.HEAVY:
                    _surgeons.HealingsUsed++;
                    break;
            }
        }

        public int GetHealingsCount(InjuryType injuryType)
        {
            switch (injuryType)
            {
                case InjuryType.LIGHT:
                    return _doctors.HealingsUsed;
                case InjuryType.HEAVY:
                    return _surgeons.HealingsUsed;
            }
            return 0;
        }

        /// <summary>
        /// Injury types other than LIGHT and HEAVY count as available.
        /// </summary>
        public bool CheckHealingAvailable(InjuryType injuryType)
        {
            switch (injuryType)
            {
                case InjuryType.LIGHT:
                    // HealingsAvailable is the level's allowance minus the used count, so 0 or
                    // less means the daily limit is reached.
                    return _doctors.HealingsAvailable > 0;
                case InjuryType.HEAVY:
                    return _surgeons.HealingsAvailable > 0;
            }
            return true;
        }

        /// <summary>
        /// dt is in seconds, to match Utils.SECONDS_IN_A_DAY. E.g. with 5 seconds left and dt 7 the
        /// timer reaches -2, the counters reset and the timer is set to a full day, dropping the
        /// 2-second overshoot.
        /// </summary>
        public void Update(float dt)
        {
            _dailyHealingsResetTime -= dt;
            if (_dailyHealingsResetTime <= 0)
            {
                ResetHealings();
                _dailyHealingsResetTime = Utils.SECONDS_IN_A_DAY;
            }
        }

        public void ResetHealings()
        {
            _doctors.HealingsUsed = 0;
            _surgeons.HealingsUsed = 0;
        }

        /// <summary>
        /// The server's counts overwrite both local counters.
        /// </summary>
        public void UpdateHealingsData(HealInjuryResponse data)
        {
            Doctors.HealingsUsed = data.light_injury_count;
            Surgeons.HealingsUsed = data.heavy_injury_count;
        }
	}
}
