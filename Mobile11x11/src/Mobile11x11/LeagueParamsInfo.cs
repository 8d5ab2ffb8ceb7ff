/*
 * Holds league settings: each LeagueParam has a league number, a name alias and divisions built
 * from YAML mappings. Each division has an id, a minimum point count and daily and completion
 * rewards. League and division lookups by points both pick the entry whose minimum is the highest
 * one not above the given points.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Selravex.Yaml;

namespace Mobile11x11
{
	public class LeagueParamsInfo
	{
		public LeagueParamsInfo()
		{
			_stages = new List<LeagueParam>();
		}
		
		[SerializeField]
		private List<LeagueParam> _stages;
		public List<LeagueParam> Stages { get { return _stages; } }
		
		public void AddStage(LeagueParam info)
		{
			_stages.Add(info);
		}
		
		/// <summary>
		/// Scans every division of every league and returns the league of the division with the
		/// highest minimum at or below points. With league 1 minimums 0 and 100 and league 2
		/// minimum 200, 150 points give league 1. A tie keeps the first one found. At least one
		/// minimum must be at or below points, or param stays null.
		/// </summary>
		public int GetLeagueNumberByPoints(int points)
		{
			int max = -1;
			LeagueParam param = null;
			foreach (LeagueParam p in _stages)
			{
				foreach (LeagueDivisionParam d in p.Divisions)
				{
					if (d.MinimumPoints <= points && d.MinimumPoints > max)
					{
						param = p;
						max = d.MinimumPoints;
					}
				}
			}
			
			
			return param.LeagueNumber;
		}
		
		/// <summary>
		/// Returns null when no stage has that league number.
		/// </summary>
		public LeagueParam GetLeagueParam(int idx)
		{
			return _stages.Find(stg => stg.LeagueNumber == idx);
		}
		
		[Serializable]
		public class LeagueDivisionReward
		{
			public LeagueDivisionReward(Mapping data)
			{
				Boosters = int.Parse(data.GetNode("Boosters").value.ToString());
				Money = int.Parse(data.GetNode("Money").value.ToString());
				XP = int.Parse(data.GetNode("Xp").value.ToString());
				// ManagerXp is optional and defaults to 0; the other three keys must be present.
				ManagerXp = data.GetNode("ManagerXp") != null ? int.Parse(data.GetNode("ManagerXp").value.ToString()) : 0;
			}

			public int Boosters { get; set; }
			public int Money { get; set; }
			public int XP { get; set; }
			public int ManagerXp { get; set; }
		}
		
		[Serializable]
		public class LeagueParam : IEquatable<LeagueParam>
		{
			public LeagueParam()
			{
				Divisions = new List<LeagueDivisionParam>();
			}
			
			public string NameAlias { get; set; }
			public int LeagueNumber { get; set; }
			
			public List<LeagueDivisionParam> Divisions { get; set; }
			
			/// <summary>
			/// Two leagues count as equal when their NameAlias strings match, whatever their number
			/// or divisions.
			/// </summary>
			public bool Equals(LeagueParam other)
			{
				return this.NameAlias.Equals(other.NameAlias);
			}
			
			public LeagueDivisionParam GetDivisionById(int id)
			{
				foreach (var div in Divisions)
				{
					if (div.Id == id)
					{
						return div;
					}
				}
				
				return null;
			}
			
			/// <summary>
			/// Same rule as GetLeagueNumberByPoints within one league: highest minimum at or below
			/// points, null if none. Since max starts at -1, a minimum of 0 matches any points of 0
			/// or more.
			/// </summary>
			private LeagueDivisionParam GetDivisionByPoints(int points)
			{
				int max = -1;
				LeagueDivisionParam leagueParam = null;
				foreach(LeagueDivisionParam param in Divisions)
				{
					if (param.MinimumPoints <= points && param.MinimumPoints > max)
					{
						max = param.MinimumPoints;
						leagueParam = param;
					}
				}
				
				return leagueParam;
			}
			
			/// <summary>
			/// Gives -1 when the points are below every division minimum.
			/// </summary>
			public int GetDivisionIdByPoints(int points)
			{
				LeagueDivisionParam param = GetDivisionByPoints(points);
				if (param != null)
				{
					return param.Id;
				}
				
				return -1;
			}
		}
		
		[Serializable]
		public class LeagueDivisionParam : IEquatable<LeagueDivisionParam>
		{
			public LeagueDivisionParam(Mapping data)
			{
				Id = int.Parse(data.GetNode("Id").value.ToString());
				// The YAML key is "Minimum"; the reward values come from the nested "Reward"
				// mapping.
				MinimumPoints = int.Parse(data.GetNode("Minimum").value.ToString());
				Daily = new LeagueDivisionReward(data.GetMapping("Reward").GetMapping("Daily"));
				Completion = new LeagueDivisionReward(data.GetMapping("Reward").GetMapping("Completion"));
				PointsForNextSeason = int.Parse(data.GetMapping("Reward").GetNode("PointsForNextSeason").value.ToString());
			}

			public int Id { get; private set; }
			public int MinimumPoints { get; private set; }
			public LeagueDivisionReward Daily { get; private set; }
			public LeagueDivisionReward Completion { get; private set; }
			public int PointsForNextSeason { get; private set; }

			public bool Equals(LeagueDivisionParam other)
			{
				return MinimumPoints == other.MinimumPoints && Id == other.Id;
			}
			
		}
	}
}
