/*
 * Holds the player's current championship division, rebuilt from each server championship record
 * and ticked each frame. CreateDivision maps the server's division number onto the configured
 * division list counted from its end, e.g. with 5 divisions, number 1 gives index 4 and number 5
 * gives index 0.
 */
using UnityEngine;
using selrizo;

namespace Mobile11x11
{
	public class Championship
	{
		protected DivisionData _currentDivision;

		public Championship() 
		{
		}

		public DivisionData CurrentDivision {get {return _currentDivision;} set{_currentDivision = value;}}

		public void Init(selrizo.Championship champ)
		{
			_currentDivision = CreateDivision(champ);
		}

		public void Update(selrizo.Championship	championship)
		{
			_currentDivision = CreateDivision(championship);
		}

		public void Update(float dt)
		{
			// Skipped until Init or Update has built a division.
			if (_currentDivision != null)
				_currentDivision.Update (dt);
		}

		public DivisionData CreateDivision(selrizo.Championship champ)
		{
			int divNumber = champ.current_division_number;
			int champ_index = Singleton<Globals>.Instance.Parms.ChampionshipParms.Divisions.Count - divNumber;
			Division	division = Singleton<Globals>.Instance.Parms.ChampionshipParms.Divisions[champ_index];
			DivisionData divData = new DivisionData(division);
			divData.InitDivisionChamp (champ);
			return divData;
		}
		// Opponent
		public ChampionshipParticipant OpponentTeam
		{
			get
			{
				// Returns null if the opponent is not a ChampionshipParticipant.
				return (CurrentDivision.PlayerPod.GetOpponent() as ChampionshipParticipant);
			}
		}
	}//endof cls
}
