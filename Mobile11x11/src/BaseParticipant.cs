/*
 * Represents one team in a world-tour pod, built either from a country team definition or from the
 * user's own team in global state, which is what IsPlayer reports. For a country team the roster
 * is built on demand: Init calls InitRoster, which puts a goalkeeper first and splits GetTeamSkill
 * among the first PLAYERS_ON_FIELD_MAX players in proportion to their SkillMod.
 * DistributeRemainingLevels then hands out the leftover whole levels, and bench players get the
 * lowest starter level.
 */
using Library11x11;
using Mobile11x11;
using UnityEngine;
using System;
using System.Collections.Generic;

public class BaseParticipant : TeamInfo {

	public BaseParticipant(ParmCountryTeam team, bool plr = false) {
		Team = team;
        _type = eMatchType.WORLD_TOUR;
		// A null team means the user's team, so the fields come from the team in Globals state and
		// no roster needs building.
		if (Team != null)
		{
			_name = Team.Name;
			_needToInitRoster = true;
			_countryId = Team.WorldTeam.CountryID;
		}
		else
		{
			InitFromInfo(Globals.Instance.State.Team);
			_needToInitRoster = false;
		}
	}

	public override bool IsPlayer {
		get {
			return Team == null;
		}
	}

	public int Pod {
		get { return _pod; }
		set { _pod = value; }
	}
	
	public ParmCountryTeam Team {
		get;
		set;
	}
	
	protected int _pod;

	protected bool _needToInitRoster;

	/// <summary>
	/// Run this before the roster is used; for the user's team it only logs.
	/// </summary>
	public virtual void Init() {
		Debug.Log(string.Format("Init {0}: {1}", Name, _needToInitRoster));
		if (_needToInitRoster)
			InitRoster();
	}

	protected virtual void InitRoster() {
		_list = new PlayerList();

		int skill = GetTeamSkill();
		int count = Team.WorldTeam.Roster.Count;
		float skillMod = 0f;
		List<ParmTeamPlayer> temp = new List<ParmTeamPlayer>();
		
		// Set goalkeeper at first pos
		
		bool hasGk = false;
		
		List<int> shameList = new List<int>();
		
		// The first goalkeeper goes to index 0, outfield players keep their roster order, and any
		// extra goalkeepers are appended after them, so the starters are one keeper plus the first
		// outfield players. Example: a roster of GK1, A, GK2, B becomes GK1, A, B, GK2.
		for (int i = 0; i < count; ++i)
		{
			ParmTeamPlayer player = Team.WorldTeam.Roster[i];
			if (player.Position == Positions.GK)
			{
				if (hasGk)
				{
					shameList.Add(i);
				}
				else
				{
					hasGk = true;
					temp.Insert(0, player);
				}
			}
			else
			{
				temp.Add(player);
			}
		}

		for (int i = 0; i < shameList.Count; ++i)
		{
			temp.Add(Team.WorldTeam.Roster[shameList[i]]);
		}
		
		
		// The roster must hold at least PLAYERS_ON_FIELD_MAX entries. Only the starters count
		// toward the SkillMod total.
		for (int i = 0; i < Globals.PLAYERS_ON_FIELD_MAX; ++i)
		{
			skillMod += temp[i].SkillMod;
		}
		float[] levelFractional = new float[Globals.PLAYERS_ON_FIELD_MAX];
		_kit = new KitInfo();
		_kit.Type = Team.WorldTeam.KitType;
		_kit.PrimaryColor = Team.WorldTeam.KitPrimaryColor;
		_kit.SecondaryColor = Team.WorldTeam.KitSecondaryColor;
		
		if (Team.WorldTeam.Tactic != null)
			_tactic = Team.WorldTeam.Tactic;

		int minLevel = Int32.MaxValue;
		
		PlayerList benchPlayer = new PlayerList();
		
		for (int i = 0; i < count; ++i)
		{
			ParmTeamPlayer teamPlayer = temp[i];
			// Each starter's share of team skill is proportional to its SkillMod. Example: skill
			// 30 with starter mods 1, 2 and 3 (sum 6) gives 5, 10 and 15.
			float levelF = skill / skillMod * teamPlayer.SkillMod;
			Player player = new Player();

			player.FirstNameRus = teamPlayer.FirstNameRus;
			player.LastNameRus = teamPlayer.LastNameRus;
			player.FirstNameEng = teamPlayer.FirstNameEng;
			player.LastNameEng = teamPlayer.LastNameEng;
			player.Position = teamPlayer.Position;
			player.CurrentPositionOnField = teamPlayer.CurrentPositionOnField;
			player.Number = teamPlayer.Number;
			player.CountryID = teamPlayer.CountryID;
			player.FirstNameID = -1;
			player.LastNameID = -1;
			if (i < Globals.PLAYERS_ON_FIELD_MAX)
			{
				player.Level = (int) levelF;
				player.AutoDistributeSkills();
				if (player.Level < minLevel) minLevel = player.Level;
			}
			player.PlayerHead = teamPlayer.PlayerHead;
			player.TeamType = TeamType.GUEST;
			player.KitInfo = _kit;
			if (i < Globals.PLAYERS_ON_FIELD_MAX)
			{
				// Stores the truncated level minus the exact share, which is zero or negative; the
				// most negative value marks the largest fraction lost to truncation.
				levelFractional[i] = player.Level - levelF;
				_list.Add(player);
			}
			else
			{
				player.CurrentPositionOnField = Positions.NONE;
				benchPlayer.Add(player);
			}
		}


		DistributeRemainingLevels(_list, levelFractional, skill);
		
		for (int i = 0; i < benchPlayer.Count; ++i)
		{
			// Bench players are set to the weakest starter's level rather than levelled by their
			// own SkillMod.
			benchPlayer[i].Level = minLevel;
			benchPlayer[i].AutoDistributeSkills();
		}
		
		_list.AddRange(benchPlayer);
		
		UpdateGuestKit();
	}
	
	public virtual int GetTeamSkill() {
		return 0;
	}

	protected virtual void DistributeRemainingLevels(PlayerList players, float[] levelFractional, int teamLevel)
	{
		int summaryLevel = 0;
		int[] indexes = new int[levelFractional.Length];
		for (int i = 0; i < levelFractional.Length; i++)
		{
			summaryLevel += players[i].Level;
			indexes[i] = i;
		}
		// An ascending sort puts the largest lost fractions first and permutes indexes with them,
		// so the leftover levels go to those players. Example: shares 10.7, 10.2 and 10.5 all
		// truncate to 10; with a team level of 32 the remainder is 2, so players 0 and 2 get
		// AutoLevelUp.
		Array.Sort(levelFractional, indexes);

		int teamRemainingLevel = teamLevel - summaryLevel;
		for (int i = 0; i < teamRemainingLevel; i++)
		{
			players[indexes[i]].AutoLevelUp();
		}
	}
}
