/*
 * Top players rating tab. Init fills a grid with 14 rows built from random values, and OnEnable
 * lays the grid out again and resets the scroll each time the tab becomes active. When the grid is
 * not set in the inspector, it is found among the children.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopPlayersRatingContent : MonoBehaviour
{

	[SerializeField]
	private GameObject _grid;
	[SerializeField]
	private GameObject RatingRow;



	void Start () 
	{
		if (_grid == null) 
		{
			_grid=GetComponentInChildren<UIGrid>().gameObject;
		}

	}

	void OnEnable()
	{
		if (_grid == null) 
		{
			_grid=GetComponentInChildren<UIGrid>().gameObject;
		}
		// Places rows added while the tab was inactive, and returns the scroll view to its start.
		_grid.GetComponent<UIGrid> ().Reposition ();
		_grid.GetComponentInParent<UIScrollView> ().ResetPosition ();
	}

	public void Init()
	{
		List<RatingPlayer> mas=new List<RatingPlayer>();

		for (int i=1; i<15; i++) 
		{
			// Random.Range on ints excludes the upper bound: ratings 50 to 1499, levels 2 to 98,
			// changes -5 to 5, ranks 1 to 14.
			mas.Add(new RatingPlayer(Random.Range(50,1500),Random.Range(2,99),"Vasilii Vasia Vasilievich",Random.Range(-5,6),i));
		}

		for (int i=0;i<14;i++)
		{
			// Each row is created from the RatingRow prefab under the grid and filled from the
			// matching entry.
			NGUITools.AddChild(_grid,RatingRow).GetComponent<RatingRow>().Init(mas[i]);
		}

	}

}
