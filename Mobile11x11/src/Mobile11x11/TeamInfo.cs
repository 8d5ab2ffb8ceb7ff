/*
 * Extends the basic team data with a player list, tactic, country, manager and VIP levels. It
 * rates the team's strength from its players' levels with bonuses. That rating feeds a difficulty
 * score against the player's own team, and can be stored as LastTimeTop11. InitFromInfo builds a
 * team from another TeamInfo.
 */
using System;
using System.Collections.Generic;
using Library11x11;
using UnityEngine;

namespace Mobile11x11
{
	public class TeamInfo : BaseTeamInfo 
	{
		protected Tactic _tactic;
		protected PlayerList _list;
		protected int _countryId;
		protected int _managerLevel;
		protected int _vipLevel;

		public TeamInfo()
		{
		}

		public int ManagerLevel
		{ 
			get { return _managerLevel; }
		}

		public int VipLevel
		{ 
			get { return _vipLevel; }
		}

		public PlayerList TeamList
		{
			get { return _list; }
			set { _list = value; }
		}

		public virtual int CountryID
		{
			get { return _countryId; }
			set { _countryId = value; }
		}

		public eMatchType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public Tactic Tactic
		{
			get { return _tactic; }
		}

		/// <summary>
		/// Rates the best goalkeeper plus the ten best outfield players. Both groups are sorted
		/// from highest to lowest level with bonuses. Teams smaller than the field maximum, or with
		/// fewer than ten outfield players, rate 0.
		/// </summary>
		public virtual int GetSkill()
		{
			int skill = 0;
			if (TeamList.Count < Globals.PLAYERS_ON_FIELD_MAX)
			{
				return 0;
			}

			var gk = new List<Player>();
			var other = new List<Player>();
			foreach (Player p in TeamList)
			{
				if (p.Position != Positions.GK)
					other.Add(p);
				else
					gk.Add(p);
			}

			gk.Sort(delegate (Player a, Player b)
			        {
				        return (a.LevelWhisBonuses > b.LevelWhisBonuses ? -1 : 1);
			        });

			other.Sort((Player a, Player b) =>
			{
				return(a.LevelWhisBonuses > b.LevelWhisBonuses ? -1 : 1);
			});

			// A team without a goalkeeper adds no goalkeeper skill.
			if (gk.Count > 0)
				skill += gk[0].LevelWhisBonuses;
			if (other.Count < 10)
			{
				Debug.LogError(other.Count < 10);
				return 0;
			}
			for (int i = 0; i < 10; ++i)
			{
				skill += other[i].LevelWhisBonuses;
			}

			return skill;
		}

		/// <summary>
		/// Counts only players placed on the field who can currently play.
		/// </summary>
		public int GetSkillOnField()
		{
			int skill = 0;
			foreach (var p in TeamList)
			{
				if (p.CurrentPositionOnField != Positions.NONE && p.CanBeOnField())
					skill += p.LevelWhisBonuses;
			}
			return skill;
		}

		/// <summary>
		/// Win probability as a share of decisive results, draws left out. Example: win 0.3 and
		/// lose 0.5 give 0.375.
		/// </summary>
		public float GetDifficulty()
		{
			OutcomeProbabilities p = Autobalance.getOutcomeProbabilities(Globals.Instance.State.Team.GetSkill(), GetSkill(), TimeNumber.FIRST);
			return (float)(p.winProbability / (p.winProbability + p.loseProbability));
		}

		public void InitFromInfo(TeamInfo info)
		{
			Name = info.Name;
			// The source's Kit getter may hand back its guest kit. The setter then also
			// regenerates GuestKit, which is why GuestKit is assigned after this line.
			Kit = info.Kit;
			CountryID = info.CountryID;
			GuestKit = info.GuestKit;
			_vipLevel = info.VipLevel;
			_managerLevel = info.ManagerLevel;
			TeamList = new PlayerList();
			_tactic = new Tactic(info.Tactic);
			// Each player is rebuilt with new Player(p) and dressed in this team's current kit.
			foreach (Player p in info.TeamList)
			{
				Player add = new Player(p);
				TeamList.Add(add);
				add.KitInfo = Kit;
			}
		}

		public void UpdateLastTimeTop11()
		{
			_lastTimeTop11 = GetSkillOnField();
		}
	}
}
