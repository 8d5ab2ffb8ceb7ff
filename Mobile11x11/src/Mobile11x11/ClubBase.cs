/*
 * Club base whose level sets the player-count limit, read from the "PlayerCount" property of its
 * level entries.
 */
using UnityEngine;
using Mobile11x11;

namespace Mobile11x11
{
	public class ClubBase : ResourceKeeper
	{		
		public ClubBase():base()
		{}

		public int GetMaxPlayers()
		{
			return (int)Current.GetProperty("PlayerCount").Value;
		}
		public int GetMaxPlayersOnNextUpgrade()
		{
			return (int)NextUpgrade.GetProperty("PlayerCount").Value;
		}
		public int GetMaxPlayersOnLastUpgrade()
		{
			return (int)Parm.LastUpgrade.GetProperty("PlayerCount").Value;
		}
		public override void Finish ()
		{
			// Runs after base.Finish, so after a finished upgrade the team size comes from the new
			// level. It also runs on frames where nothing finished.
			base.Finish ();
			if ((int)Level > 0)
			{
				Singleton<Globals>.Instance.State.Team.BaseTeamSize = (int)Current.GetProperty("PlayerCount").Value;
			}
		}
	}//endof cls
}
