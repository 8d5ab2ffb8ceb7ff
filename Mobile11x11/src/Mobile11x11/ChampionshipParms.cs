/*
 * Holds championship configuration read from YAML: divisions with their teams and per-match
 * rewards, level-based progression with end-of-division place prizes, world teams and player
 * templates. Division.Parse resolves each division team by name against the global
 * ChampionshipParms.Teams, so world teams must be added before divisions are parsed. RewardPod is
 * the shared bundle of money, boosters and experience, and any key absent from the data leaves its
 * field at zero. Name, level and template lookups return the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Mobile11x11
{
	/// <summary>
	/// Per-level settings. Skill is added to a team's own summands in GetTeamSkill, and the four
	/// pods are the place prizes chosen by GetEndDivisionReward.
	/// </summary>
	public class ChampParmProgression
	{
		public ChampParmProgression()
		{
		}
		#region +++++ GETTERS/SETTERS ++++++
		public int Level { get; set; }
		public float Skill { get; set; }
		public RewardPod FirstPlaceReward { get; set; }
		public RewardPod SecondPlaceReward { get; set; }
		public RewardPod OtherPlaceReward { get; set; }
		public RewardPod LastPlaceReward { get; set; }
		#endregion
	}
	
	public class Division
	{
		/// <summary>
		/// Created in the constructor and only filled in place afterwards, so DivisionReward is not
		/// null from construction on.
		/// </summary>
		protected DivisionReward _divisionReward;

		public Division()
		{
			Teams = new List<ParmCountryTeam>();
			_divisionReward = new DivisionReward();
		}
		#region +++++ GETTERS/SETTERS ++++++
		public int ManagerLevel { get; set; }
		public int Number { get; set; }
		public int Skill { get; set; }
		public List<ParmCountryTeam> Teams { get; set; }
		public DivisionReward DivisionReward
		{
			get { return _divisionReward; }
		}
		#endregion

		public void AddTeam(ParmCountryTeam team)
		{
			Teams.Add(team);
		}
		
		/// <summary>
		/// Number, Skill and Manager level are required, and int.Parse throws on absent keys or
		/// non-numeric text. Skill serves elsewhere as the progression level key passed to
		/// GetProgression.
		/// </summary>
		public void Parse(Selravex.Yaml.Mapping n)
		{
			Number = int.Parse(n.GetText("Number").text);
			Skill = int.Parse(n.GetText("Skill").text);
			ManagerLevel = int.Parse(n.GetText("Manager level").text);         
			Selravex.Yaml.Sequence sProgression = n.GetSequence("Teams");
			// Teams are appended to the existing list, so parsing the same node twice duplicates
			// them.
			foreach (Selravex.Yaml.Mapping nProgression in sProgression)
			{
				ParmCountryTeam team = new ParmCountryTeam();
				team.Name = nProgression.GetText("Name").text;
				team.SkillSummand = int.Parse(nProgression.GetText("SkillSummand").text);
				// WorldTeam stays null when the global ChampionshipParms holds no team with this
				// name at the time of parsing.
				team.WorldTeam = Singleton<Globals>.Instance.Parms.ChampionshipParms.GetTeam(team.Name);
				Teams.Add(team);
			}
			// StagePrize fills only the Win, Draw and Loss pods; the four place pods of
			// DivisionReward are not set here.
			Selravex.Yaml.Mapping nProgress = n.GetMapping("StagePrize");
			ParseReward(nProgress);
		}

		protected void ParseReward(Selravex.Yaml.Mapping n)
		{
			_divisionReward.ParseReward(n);
		}
	}
	
	public class RewardPod
	{
		public RewardPod()
		{
		}
		#region +++++ GETTERS/SETTERS ++++++
		public int Money { get; set; }
		public int Boosters { get; set; }
		public int ManagerExp { get; set; }
		public int Exp { get; set; }
		#endregion

		/// <summary>
		/// A null mapping or an absent key leaves that value unchanged, which is zero for a new
		/// pod; a present key must hold an integer.
		/// </summary>
		public void Parse(Selravex.Yaml.Mapping n)
		{
			if (n != null)
			{
				if (n.GetText("Money") != null) Money = int.Parse(n.GetText("Money").text);
				if (n.GetText("Boosters") != null) Boosters = int.Parse(n.GetText("Boosters").text);
				if (n.GetText("ManagerExp") != null) ManagerExp = int.Parse(n.GetText("ManagerExp").text);
				if (n.GetText("Exp") != null) Exp = int.Parse(n.GetText("Exp").text);
			}
		}
	}
	
	public class DivisionReward
	{
		/// <summary>
		/// Every pod starts empty, so callers can read rewards even for sections the data never
		/// supplies.
		/// </summary>
		public DivisionReward()
		{
			WinReward = new RewardPod();
			DrawReward = new RewardPod();
			LoseReward = new RewardPod();
			DivisionFirstPlaceReward = new RewardPod();
			DivisionSecondPlaceReward = new RewardPod();
			SecondLastPlaceReward = new RewardPod();
			LastPlaceReward = new RewardPod();
		}
		#region +++++ GETTERS/SETTERS ++++++
		public RewardPod WinReward { get; set; }        
		public RewardPod DrawReward { get; set; }
		public RewardPod LoseReward { get; set; }
		public RewardPod DivisionFirstPlaceReward { get; set; }
		public RewardPod DivisionSecondPlaceReward { get; set; }
		public RewardPod SecondLastPlaceReward { get; set; }
		public RewardPod LastPlaceReward { get; set; }
		#endregion

		/// <summary>
		/// n itself must be non-null. An absent Win, Draw or Loss section only leaves that pod at
		/// zero, because RewardPod.Parse ignores null.
		/// </summary>
		public void ParseReward(Selravex.Yaml.Mapping n)
		{
			Selravex.Yaml.Mapping nWin = n.GetMapping("Win");
			WinReward.Parse(nWin);
			Selravex.Yaml.Mapping nDraw = n.GetMapping("Draw");
			DrawReward.Parse(nDraw);
			Selravex.Yaml.Mapping nLoss = n.GetMapping("Loss");
			LoseReward.Parse(nLoss);
		}
	}
	
	public class ChampionshipParms
	{
		public ChampionshipParms()
		{
			Progression = new List<ChampParmProgression>();
			Players = new List<ParmPlayer>();
			Teams = new List<ParmTeam>();
			Divisions = new List<Division>();
		}
		#region +++++ GETTERS/SETTERS ++++++
		public List<Division> Divisions { get; set; }
		public List<ParmTeam> Teams { get; set; }
		public List<ParmPlayer> Players { get; set; }
		public List<ChampParmProgression> Progression { get; set; }
		public UpdatePrice RefreshPrice { get; set; }
		public float XpMultiplier { get; set; }
		#endregion

		public void AddDivision(Division division)
		{
			Divisions.Add(division);
		}

		public ParmTeam AddTeam(string name, float modSkill, int countryId, int kitType, Color kitColor0, Color kitColor1)
		{
			ParmTeam team = new ParmTeam();
			team.Name = name;
			team.ModSkill = modSkill;
			team.KitType = kitType;
			team.KitPrimaryColor = kitColor0;
			team.KitSecondaryColor = kitColor1;
			team.CountryID = countryId;
			
			Teams.Add(team);
			return team;
		}

		public ParmTeam GetTeam(string name)
		{
			// List.Find returns the first team with exactly this name, so a later duplicate name
			// is never reached.
			return Teams == null ? null : Teams.Find(t => t.Name == name);
		}

		public ChampParmProgression GetProgression(int level)
		{	
			return Progression == null ? null : Progression.Find(p => p.Level == level);
		}

		public ParmPlayer GetPlayer(string template)
		{	
			return Players == null ? null : Players.Find(p => p.Template == template);
		}

		public void AddPlayers(string template, Dictionary<Library11x11.Skill, int> Skills)
		{
			ParmPlayer p = new ParmPlayer();
			p.Template = template;
			p.ParametrsWeights = Skills;
			Players.Add(p);
		}
		
		/// <summary>
		/// Level and Skill are required integers, and Skill is stored as a float. PlacePrize must
		/// exist, but each of First, Second, Other and Last may be absent, which leaves that pod at
		/// zero. Levels are not checked for duplicates, and GetProgression returns the first one
		/// added.
		/// </summary>
		public void AddProgression(Selravex.Yaml.Mapping n)
		{
			ChampParmProgression progression = new ChampParmProgression();
			int level = int.Parse(n.GetText("Level").text);
			int skill = int.Parse(n.GetText("Skill").text);
			Selravex.Yaml.Mapping nPlacePrizeMapping = n.GetMapping("PlacePrize");
			RewardPod firstPlaceRewardPod = new RewardPod();
			RewardPod secondPlaceRewardPod = new RewardPod();
			RewardPod otherPlaceRewardPod = new RewardPod();
			RewardPod lastPlaceRewardPod = new RewardPod();
			if (nPlacePrizeMapping.GetMapping("First") != null) firstPlaceRewardPod.Parse(nPlacePrizeMapping.GetMapping("First"));
			if (nPlacePrizeMapping.GetMapping("Second") != null) secondPlaceRewardPod.Parse(nPlacePrizeMapping.GetMapping("Second"));
			if (nPlacePrizeMapping.GetMapping("Other") != null) otherPlaceRewardPod.Parse(nPlacePrizeMapping.GetMapping("Other"));
			if (nPlacePrizeMapping.GetMapping("Last") != null) lastPlaceRewardPod.Parse(nPlacePrizeMapping.GetMapping("Last"));
			progression.Level = level;
			progression.Skill = (float)skill;
			progression.FirstPlaceReward = firstPlaceRewardPod;
			progression.SecondPlaceReward = secondPlaceRewardPod;
			progression.OtherPlaceReward = otherPlaceRewardPod;
			progression.LastPlaceReward = lastPlaceRewardPod;
			Progression.Add(progression);
		}
	}
}
