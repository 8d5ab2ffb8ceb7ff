/*
 * Builds automatic line-ups that map team players to field positions. AutoSetupTeamScheme fills a
 * line-up for every configured AutoScheme once and caches them. It keeps those with the most
 * players on their natural position and a summed level close to the best, then applies the next
 * cached line-up on each call, in rotation. SetupTeamScheme fills one given position list the same
 * greedy way without caching. Events that change player strength or the roster clear the cache.
 * The extension methods choose candidates per position and score whole line-ups.
 */
using System.Collections.Generic;
using Library11x11;
using Mobile11x11;

public class AutoSchemesCombination
{
	/// <summary>
	/// Line-ups whose GetTop11 sum is more than this below the best are dropped. For example, with
	/// a best sum of 120, sums from 116 upward are kept.
	/// </summary>
	public const int MAX_TOP11_DELTA = 4;

	/// <summary>
	/// Equals compares only the player reference, so merge.Remove(new PlayerPowers(p)) finds and
	/// removes the existing entry for that player.
	/// </summary>
	public class PlayerPowers : System.IEquatable<PlayerPowers>
	{
		public class PositionPower
		{
			public int powerMain;
			public int powerAdd;
		}
		public Player player;
		public Dictionary<Positions, PositionPower> posPowers = new Dictionary<Positions, PositionPower>();

		public PlayerPowers (Player p)
		{
			player = p;
		}

		/// <summary>
		/// powerMain is 500 plus the player's level only on the natural or combination position,
		/// with 2 subtracted when stamina is below 50, and 0 elsewhere. For example, level 30 with
		/// stamina 40 gives 528. powerAdd is the sum of all perk values, whatever the position. An
		/// existing entry for pos is overwritten.
		/// </summary>
		public void CalcPowerOnPosition (Positions pos)
		{
			if (player == null)
			{
				throw new System.NullReferenceException("Player not set! Cant calculate power on position " + pos.ToString());
			}

			PositionPower pp = new PositionPower();

			if (player.Position == pos || player.CombinationPosition == pos)
			{
				pp.powerMain = 500 + (player.Stamina < 50 ? player.LevelWhisBonuses - 2 : player.LevelWhisBonuses);
			}

			foreach (Pair<Perk, int> item in player.Perks)
			{
				pp.powerAdd += item.Second;
			}

			posPowers[pos] = pp;
		}

        public void CalcPowerOnPosition(List<Positions> allPositions)
        {
            foreach (Positions pos in allPositions)
            {
                CalcPowerOnPosition(pos);
            }
        }
        
		public bool Equals (PlayerPowers other)
		{
			if(other == null)
				return false;
            
			return player == other.player;
		}
	}
	
	/// <summary>
	/// Null means the cache must be rebuilt. fullSchemesLastIndex is the position of the next
	/// cached line-up to apply.
	/// </summary>
	private List<Dictionary<Player,Positions>> fullSchemes;
	private int fullSchemesLastIndex = 0;
	
	public AutoSchemesCombination ()
	{
		ClearShemes ();
		
		EventManager.Instance.addEventListener (InGameEvent.PLAYER_STAMINA_CHANGED, ClearShemes);
		EventManager.Instance.addEventListener (InGameEvent.MASTER_CLASS_TRAINING_END, ClearShemes);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, ClearShemes);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_SOLD, ClearShemes);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_SKILLS_SAVED, ClearShemes);
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_BOUGHT, ClearShemes);
	}
	
	void ClearShemes (ExtentionBehaviour.CallEventArgs obj)
	{
		ClearShemes ();
	}
	
	public void ClearShemes ()
	{
		fullSchemes = null;
		fullSchemesLastIndex = 0;
	}
	
	public void AutoSetupTeamScheme (System.Action<Player,Library11x11.Positions> setPlayerPosition = null)
	{
		if (fullSchemes == null)
		{
			// Collects the distinct positions used by any scheme, so each player's powers are
			// computed once for all of them.
			List<AutoScheme> allSchemes = Globals.Instance.Parms.AutoSchemes;
			
			List<Positions> allPositions = new List<Positions> ();
			foreach (AutoScheme scheme in allSchemes)
			{
				foreach(Positions pos in scheme.Positions)
				{
					if(!allPositions.Contains(pos))
					{
						allPositions.Add(pos);
					}
				}
			}
			
			List<PlayerPowers> playerpowers = new List<PlayerPowers>();
			foreach (Player p in Globals.Instance.State.Team.TeamList)
			{
				// Every player is cleared from the field, including those who cannot be placed.
				p.CurrentPositionOnField = Positions.NONE;
				if(p.CanBeOnField())
				{
					PlayerPowers pp = new PlayerPowers(p);
					pp.CalcPowerOnPosition(allPositions);
					playerpowers.Add(pp);
				}
			}

			fullSchemes = new List<Dictionary<Player,Positions>>();
			
			for (int i = 0; i < allSchemes.Count; i++)
			{
				// Each scheme starts from a fresh copy, so the same players compete for every
				// scheme.
				List<PlayerPowers> merge = new List<PlayerPowers>(playerpowers);
				
				List<Positions> lackPositions = new List<Positions>();
				
				fullSchemes.Add(new Dictionary<Player,Positions>());
				
				foreach (Positions pos in allSchemes[i].Positions)
				{
					// First pass: only players whose natural position is pos are considered.
					// Unfilled positions are collected for the second pass.
					Player p = merge.GetBestPlayer(pos);
					
					if(p != null)
					{
						fullSchemes[i].Add(p, pos);
						merge.Remove(new PlayerPowers(p));
					
						// Для следующей позиции нельзя использовать игроков все остальных позиций. Их все следует удалить как гипотетических участников.
						if(pos == Positions.GK)
						{
							// Once the goal is filled, the remaining natural goalkeepers are
							// removed, so the second pass cannot put them in outfield slots.
							merge.RemoveAll(a => a.player.Position == Positions.GK);
						}
					}
					else
					{
						lackPositions.Add(pos);
					}
				}
				
				// Second pass: GetWorstPlayer takes any remaining player, ranked by powerMain,
				// then powerAdd, then Talent, for the gap. A gap stays empty if no players are
				// left.
				foreach (Positions item in lackPositions)
				{
					Player p = merge.GetWorstPlayer(item);
					if(p != null)
					{
						fullSchemes[i].Add(p, item);
						merge.Remove(new PlayerPowers(p));
					}
				}
			}
			

			// Sorts in descending order of players on their natural position. At least one scheme
			// must be configured, otherwise reading index 0 below throws.
			fullSchemes.Sort((a, b) => a.GetCountBestPlayer () <= b.GetCountBestPlayer () ? 1 : -1);
			
			int countBestPlayerInBestSchemes = fullSchemes[0].GetCountBestPlayer ();
			
			// Keeps only the line-ups tied for the most natural-position players.
			fullSchemes.RemoveAll(a => a.GetCountBestPlayer () < countBestPlayerInBestSchemes);
			
			fullSchemes.Sort((a, b) => a.GetTop11 () <= b.GetTop11 () ? 1 : -1);
			
			int maxTop11 = fullSchemes[0].GetTop11 ();
			
			// Of those, keeps line-ups within MAX_TOP11_DELTA of the highest level sum.
			fullSchemes.RemoveAll(a => a.GetTop11() < maxTop11 - MAX_TOP11_DELTA);
		}
		
		// With a callback, the line-up is handed to the caller and CurrentPositionOnField is not
		// set here.
		if (setPlayerPosition != null)
		{
			foreach (var item in fullSchemes [fullSchemesLastIndex])
			{
				setPlayerPosition(item.Key, item.Value);
			}
		}
		else
		{
			foreach (var item in fullSchemes [fullSchemesLastIndex])
			{
				item.Key.CurrentPositionOnField = item.Value;
			}
	
			// Central positions held by several players are renumbered through Position.Generate
			// with a 1-based index and the count. For example, two DC players get Generate(DC,1,2)
			// and Generate(DC,2,2).
			List<Positions> list = new  List<Positions>();
			list.Add(Positions.AMC);
			list.Add(Positions.DMC);
			list.Add(Positions.DC);
			list.Add(Positions.MC);
			list.Add(Positions.STC);
			foreach (var item in list)
			{
				var l = Globals.Instance.State.Team.TeamList.FindAll(p => p.CurrentPositionOnField == item);
				if(l.Count > 1)
				{
					for (int i = 0; i < l.Count; i++)
					{
						l[i].CurrentPositionOnField = Position.Generate(item, i + 1, l.Count);
					}
				}
			}
		}
		
		// Rotates through the kept line-ups. With 3 kept, successive calls apply 0, 1, 2, 0.
		fullSchemesLastIndex++;

		if (fullSchemesLastIndex == fullSchemes.Count)
		{
			fullSchemesLastIndex = 0;
		}
	}

	/// <summary>
	/// Powers are computed for the distinct positions only, but every entry of scheme is filled, so
	/// a repeated position such as two DC takes two players. Unlike the auto path, goalkeepers are
	/// not excluded from gaps. Returns true only when 11 players were placed.
	/// </summary>
	public bool SetupTeamScheme (List<Positions> scheme, System.Action<Player,Library11x11.Positions> setPlayerPosition = null)
	{
		List<Positions> dscheme = new List<Positions> ();
		foreach (var item in scheme)
		{
			if(!dscheme.Contains(item))
			{
				dscheme.Add(item);
			}
		}
		
		List<PlayerPowers> playerpowers = new List<PlayerPowers>();
		foreach (Player p in Globals.Instance.State.Team.TeamList)
		{
			p.CurrentPositionOnField = Positions.NONE;
			if(p.CanBeOnField())
			{
				PlayerPowers pp = new PlayerPowers(p);
				pp.CalcPowerOnPosition(dscheme);
				playerpowers.Add(pp);
			}
		}
		
		List<PlayerPowers> merge = new List<PlayerPowers>(playerpowers);
		
		List<Positions> lackPositions = new List<Positions>();
		
		Dictionary<Player,Positions> candidate = new Dictionary<Player,Positions>();
		
		foreach (Positions pos in scheme)
		{
			Player p = merge.GetBestPlayer(pos);
			
			if(p != null)
			{
				candidate.Add(p, pos);
				merge.Remove(new PlayerPowers(p));
			}
			else
			{
				lackPositions.Add(pos);
			}
		}
		
		foreach (Positions item in lackPositions)
		{
			Player p = merge.GetWorstPlayer(item);
			if(p != null)
			{
				candidate.Add(p, item);
				merge.Remove(new PlayerPowers(p));
			}
		}
		
		if (setPlayerPosition != null)
		{
			foreach (var item in candidate)
			{
				setPlayerPosition(item.Key, item.Value);
			}
		}
		else
		{
			foreach (var item in candidate)
			{
				item.Key.CurrentPositionOnField = item.Value;
			}
			
			List<Positions> list = new  List<Positions>();
			list.Add(Positions.AMC);
			list.Add(Positions.DMC);
			list.Add(Positions.DC);
			list.Add(Positions.MC);
			list.Add(Positions.STC);
			foreach (Positions item in list)
			{
				List<Player> l = Globals.Instance.State.Team.TeamList.FindAll(p => p.CurrentPositionOnField == item);
				if(l.Count > 1)
				{
					for (int i = 0; i < l.Count; i++)
					{
						l[i].CurrentPositionOnField = Position.Generate(item, i + 1, l.Count);
					}
				}
			}
		}
		
		return candidate.Count == 11;
	}
}


public static class AutoSchemesCombineExtensions
{
	/// <summary>
	/// Considers only players whose natural position is pos. Ties on powerMain and powerAdd are
	/// broken by higher Talent, and the earlier player is kept on equal Talent. Returns null when
	/// no such player remains.
	/// </summary>
	public static Player GetBestPlayer (this List<AutoSchemesCombination.PlayerPowers> playerPowers, Positions pos)
	{
		// Seeds with the first match, and the loop skips comparing it with itself.
		AutoSchemesCombination.PlayerPowers best = playerPowers.Find(a => a.player.Position == pos);
		
		for (int i = 0; i < playerPowers.Count; i++)
		{
			if (playerPowers [i].player.Position == pos)
			{
				if(best == null)
				{
					best = playerPowers [i];
				}
				else
				{
					if (best == playerPowers [i])
					{
						continue;
					}
					
					if (best.posPowers [pos].powerMain < playerPowers [i].posPowers [pos].powerMain)
					{
						best = playerPowers [i];
					}
					else if (best.posPowers [pos].powerMain == playerPowers [i].posPowers [pos].powerMain)
					{
						if (best.posPowers [pos].powerAdd < playerPowers [i].posPowers [pos].powerAdd)
						{
							best = playerPowers [i];
						}
						else if (best.posPowers [pos].powerAdd == playerPowers [i].posPowers [pos].powerAdd)
						{
							best = best.player.Talent >= playerPowers [i].player.Talent ? best : playerPowers [i];
						}
					}
				}
			}
		}
		
		return best == null ? null : best.player;
	}
	
	/// <summary>
	/// Ranks every remaining player by the same rules as GetBestPlayer, whatever their natural
	/// position. Each entry's posPowers must contain pos, which holds because powers are computed
	/// for every scheme position.
	/// </summary>
	public static Player GetWorstPlayer (this List<AutoSchemesCombination.PlayerPowers> playerPowers, Positions pos)
	{
		if (playerPowers.Count == 0)
		{
			return null;
		}
		
		AutoSchemesCombination.PlayerPowers best = playerPowers [0];
		
		for (int i = 1; i < playerPowers.Count; i++)
		{
			if (best.posPowers [pos].powerMain < playerPowers [i].posPowers [pos].powerMain)
			{
				best = playerPowers [i];
			}
			else if (best.posPowers [pos].powerMain == playerPowers [i].posPowers [pos].powerMain)
			{
				if (best.posPowers [pos].powerAdd < playerPowers [i].posPowers [pos].powerAdd)
				{
					best = playerPowers [i];
				}
				else if (best.posPowers [pos].powerAdd == playerPowers [i].posPowers [pos].powerAdd)
				{
					best = best.player.Talent >= playerPowers [i].player.Talent ? best : playerPowers [i];
				}
			}
		}
		
		return best == null ? null : best.player;
	}
	
	/// <summary>
	/// Sums the level of all placed players. A line-up with gaps sums fewer values.
	/// </summary>
	public static int GetTop11 (this Dictionary<Player,Positions> shem)
	{
		int sum = 0;
		
		foreach (var item in shem)
		{
			sum += item.Key.LevelWhisBonuses;
		}
		
		return sum;
	}
	
	/// <summary>
	/// Counts players placed on their natural position.
	/// </summary>
	public static int GetCountBestPlayer (this Dictionary<Player,Positions> shem)
	{
		int sum = 0;
		
		foreach (var item in shem)
		{
			if (item.Key.Position == item.Value)
			{
				sum++;
			}
		}
		
		return sum;
	}
}
