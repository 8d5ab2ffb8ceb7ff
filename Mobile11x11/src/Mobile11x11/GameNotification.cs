/*
 * Plain data carrier pairing an in-game event with a game state and an optional payload.
 */
using UnityEngine;

namespace Mobile11x11 
{
	public class GameNotification
	{
		public GameNotification()
		{	
		}

		public InGameEvent Event { get; set; }
		public eGameState State { get; set; }	
		public object UserData { get; set; }
	}
}
