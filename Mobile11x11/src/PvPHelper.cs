/*
 * Maps a power value to reward points by straight-line interpolation between stored (power,
 * points) pairs. The pairs must be added and sorted before any calculation.
 */
using UnityEngine;
using System.Collections.Generic;

public class PvPHelper : MonoBehaviour
{
	List<KeyValuePair<int, int>> PowerPointsParam;

	public PvPHelper()
	{
		PowerPointsParam = new List<KeyValuePair<int, int>>();
	}

	public void AddPowerPointParam( int power, int points )
	{
		PowerPointsParam.Add( new KeyValuePair<int, int>( power, points ) );
	}

	public void SortPowerPoints()
	{
		// Sorts by power, lowest first. The comparer never returns 0, so equal keys keep no fixed
		// order.
		PowerPointsParam.Sort( (a, b) => { return a.Key >= b.Key ? 1 : -1; } );
	}

	public float CalcRewardPoints( int power )
	{
		// With no key at or above the power, the last two pairs are used and the line is extended
		// past them. With pairs (100, 10) and (200, 30), a power of 150 gives 20 and a power of
		// 300 gives 50. At least two pairs are required.
		int ItemEnd = PowerPointsParam.Count - 1;
		int ItemStart = ItemEnd - 1;
		for( int x = 0; x < PowerPointsParam.Count; x++ )
		{
			// A power at or below the first key uses the first two pairs.
			if ( PowerPointsParam[ x ].Key >= power )
			{
				ItemStart = Mathf.Max( x - 1, 0 );
				ItemEnd = ItemStart + 1;
				break;
			}
		}

		float Factor = (float)( power - PowerPointsParam[ ItemStart ].Key ) / ( PowerPointsParam[ ItemEnd ].Key - PowerPointsParam[ ItemStart ].Key );
		return Mathf.LerpUnclamped( PowerPointsParam[ ItemStart ].Value, PowerPointsParam[ ItemEnd ].Value, Factor );
	}
}
