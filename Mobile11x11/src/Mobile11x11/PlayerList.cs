/*
 * A list of Player objects that can report the lowest free player number.
 */
using System.Collections.Generic;

namespace Mobile11x11
{
	public class PlayerList : List<Player>
	{
		public PlayerList (List<Player> list) : base (list)
		{
		}

		public PlayerList ()
		{
		}

		public int GetFirstAvailableNumber ()
		{
			var tmp = new List<int> ();

			ForEach (obj => {
				tmp.Add (obj.Number);
			});

			// Returns the smallest value from 1 to 99 that no player holds, or -1 when all are
			// taken.
			for (int i = 1; i <= 99; i++) {
				if (!tmp.Contains (i)) {
					return i;
				}
			}

			return -1;
		}
	}
}
