/*
 * Models one upgradable building: its level, its upgrade timer and the resources stored in it, all
 * driven by a shared BuildingParm table of per-level Upgrade entries. A building first gets its
 * table through InitWithParm or InitFromBuilding, then its state from a server profile through
 * InitWithProfile. After that, Update ticks the upgrade timer each frame. When the timer reaches
 * zero, Finish calls EndUpgrading, which raises the level, frees the builder, pays the reward and
 * raises an event. Subclasses hook in through CkCurrencyUse, EndUpgrading and SetNotifications.
 */
using System;
using UnityEngine;
using Mobile11x11;
using CodeStage.AntiCheat.ObscuredTypes;
using selrizo;

namespace Mobile11x11
{
	public class Building : INotifiableInterface
	{
		#region Fields

		/// <summary>
		/// Plain buildings keep E_NONE; the ResourceKeeper and ResourceGenerator constructors
		/// overwrite it.
		/// </summary>
		protected eBuildResourceType _resourceType;
		/// <summary>
		/// Seconds left on the current upgrade; ProcessUpdate counts it down and clamps it at 0.
		/// </summary>
		protected ObscuredFloat _timeLeft;
		/// <summary>
		/// Per-level data table; Type, Name, Current and NextUpgrade all read through it, so it
		/// must be set before they are used.
		/// </summary>
		protected BuildingParm _parm;

		#endregion Fields

		/// <summary>
		/// Initializes a new instance of the <see cref="Mobile11x11.Building"/> class.
		/// </summary>
		public Building()
		{
			_resourceType = eBuildResourceType.E_NONE;
		}

		#region Properties

		public eBuildingType Type
		{
			get { return _parm.Type; }
		}
		public eBuildResourceType ResourceType
		{
			get { return _resourceType;}
		}
		public BuildingParm Parm
		{
			get { return _parm;}
		}
		/// <summary>
		/// The Upgrade entry for the present level; at level 0 this is entry 0, the state before
		/// construction.
		/// </summary>
		public Upgrade Current
		{
			get { return _parm[(int)Level]; }
		}
		public Upgrade NextUpgrade
		{
			get { return _parm[(int)Level+1]; }
		}

		public ObscuredInt Level {get;set;}

		public eBuildProcessType Process
		{
			get;set;
		}

		public ObscuredLong EndTime { get; set;}

		public ObscuredDouble UsedCapacityMoney { get; set; }
		public ObscuredDouble UsedCapacityExperience { get; set; }
		public ObscuredDouble UsedCapacityUnionPoints { get; set; }

		#endregion Properties

		public float TimeLeft
		{
			get{return _timeLeft;}
			set{_timeLeft = value;}
		}
		public string Name
		{
			get{return _parm.Name;}
		}

		/// <summary>
		/// Inits the building by establish numbers, strings in script
		/// </summary>
		/// <param name="b">Building.</param>
		public virtual void InitFromBuilding(Building b)
		{
			_parm = b.Parm;
			Level = b.Level;
			Process = b.Process;
			EndTime = b.EndTime;
			UsedCapacityMoney = b.UsedCapacityMoney;
			UsedCapacityExperience = b.UsedCapacityExperience;
			UsedCapacityUnionPoints = b.UsedCapacityUnionPoints;
			_resourceType = b.ResourceType;
			_timeLeft = b.TimeLeft;
		}

		//*******************************************
		//Public Methods
		//*******************************************

		/// <summary>
		/// Starts the upgrade.
		/// </summary>
		public void StartUpgrade()
		{
			Debug.Log("Building.cs. StartUpgrade");
			Process = eBuildProcessType.E_UPGRADING;
			// Both the timer and EndTime take the next level's ConstructionTime truncated to whole
			// seconds, e.g. 90.7 gives 90.
			_timeLeft = (int)_parm[(int)Level+1].ConstructionTime;
			EndTime = Singleton<Globals>.Instance.GetSelravexTime() + (int)_parm[(int)Level+1].ConstructionTime;
			MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundConstructionStart);
			EventManager.Instance.callEvent(InGameEvent.BUILDING_UPGRADE_START,this);
		}

		/// <summary>
		/// Sets the notifications.
		/// </summary>
		public virtual void SetNotifications()
		{
			if (Process == eBuildProcessType.E_UPGRADING)
			{
				// Level 0 means the building is being constructed, so it gets the construction
				// texts; higher levels get the upgrade texts. The notification fires after
				// TimeLeft seconds.
				string title = Level == 0 ? Localization.Get("push_construction_title") : Localization.Get("push_upgrade_title");
				string building = Localization.Get(_parm.Alias);
				string msg = Level == 0 ? Localization.Format("push_construction", building) : Localization.Format("push_upgrade", building);
				Singleton<LocalNotificationController>.Instance.SetNotification(title, msg, (int)TimeLeft);
			}
		}

		/// <summary>
		/// dt is the frame time in seconds; subclasses add their own per-frame work after this.
		/// </summary>
		public virtual void Update(float dt)
		{
			ProcessUpdate(dt);
		}

		public virtual void InitWithParm(BuildingParm parm)
		{
			_parm = parm;
		}

		/// <summary>
		/// Inits the with profile.
		/// </summary>
		/// <param name="info">Info.</param>
		public virtual void InitWithProfile(selrizo.Building info)
		{
			Level = info.level;
			UsedCapacityMoney = info.available_money;
			UsedCapacityExperience =info.available_xp;
			UsedCapacityUnionPoints = info.available_union_points;

			// The profile sends the finish time in milliseconds; dividing by 1000 puts it in the
			// same seconds as GetSelravexTime, e.g. 1500000 ms becomes 1500.
			EndTime = info.build_finish_time / 1000;

			// A finish time of zero means idle, and anything else means upgrading.
			Process = EndTime == 0 ? eBuildProcessType.E_IDLE : eBuildProcessType.E_UPGRADING;

			// Relies on every building of type TRAINING_FIELD being a TrainingField instance,
			// because the cast result is used directly.
			if (Type == eBuildingType.TRAINING_FIELD)
			{
				(this as TrainingField).PositionIndex = info.position_index;
			}

			switch(Process)
			{

				case eBuildProcessType.E_UPGRADING:
					// An upgrading building holds one builder; EndUpgrading gives it back through
					// ReleaseBuilder.
					Singleton<Globals>.Instance.State.Staff.UseBuilder();
					long now = Singleton<Globals>.Instance.GetSelravexTime();

					// If the finish time has already passed, TimeLeft stays as it is; on a new
					// instance that is 0, so the first Update finishes the upgrade.
					if (now > EndTime)
					{
					}
					else
					{
						// E.g. EndTime 1500 and now 1440 leave 60 seconds.
						TimeLeft = EndTime - now;
					}
					break;
				case eBuildProcessType.E_IDLE:
					break;
			}
			Singleton<LocalNotificationController>.Instance.Register(this);
			CkCurrencyUse();
		}
		protected void ProcessUpdate(float dt)
		{
			// E.g. 0.5 s left and dt 0.8 clamp the timer to 0, so the upgrade finishes in the same
			// frame. Finish is called on every frame where the timer is 0, but it only acts while
			// Process is E_UPGRADING.
			float time = (float)_timeLeft;
			if (time > 0)
			{
				_timeLeft= time - dt;
				if (_timeLeft <= 0.0f)
				{
					_timeLeft = 0.0f;
				}
			}
			// An upgrade whose time is over (or was over at load) reaches its level.
			if (_timeLeft <= 0.0f)
			{
				Finish();
			}
		}
		public virtual void EndUpgrading()
		{
			// The level is raised first, so CkCurrencyUse and Current below read the new level's
			// values.
			Level++;

			_timeLeft = 0.0f;

			EndTime = 0;
			Process = eBuildProcessType.E_IDLE;

			//releases builder
			Singleton<Globals>.Instance.State.Staff.ReleaseBuilder();
			CkCurrencyUse();
			// The manager XP reward comes from the newly reached level's entry.
			Singleton<Globals>.Instance.State.Resources.AddResourceCount(eCurrency.E_MANAGER_XP, (int)Current.ManagerExperience);
			MonoBehaviourSingleton<ActionLogManager>.Instance.SaveAction("BUILDING UPGRADE END " + Name);
			Utils.PlayConstructionCompleteSound();
			EventManager.Instance.callEvent(InGameEvent.BUILDING_UPGRADE_END,this);
		}

		/// <summary>
		/// Only an upgrading building changes; for an idle one this is a no-op.
		/// </summary>
		public virtual void Finish()
		{
			switch (Process)
			{
				case eBuildProcessType.E_UPGRADING:
					EndUpgrading();
				break;

			}
		}

		/// <summary>
		/// Has no effect here; ResourceKeeper overrides it to set which currencies the building
		/// stores.
		/// </summary>
		public virtual void CkCurrencyUse()
		{
		}

		/// <summary>
		/// Only the process flag changes; the timer, EndTime and builder count are left as they
		/// are.
		/// </summary>
		public virtual void Interrupt()
		{
			Process = eBuildProcessType.E_IDLE;
		}
	}//endof Build
}
