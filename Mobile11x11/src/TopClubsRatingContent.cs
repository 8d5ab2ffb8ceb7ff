/*
 * Component with empty Start and Update, so it adds no behaviour of its own.
 */
using UnityEngine;

public class TopClubsRatingContent : MonoBehaviour
{
	void Start () 
	{
	}

	void Update () 
	{
	}
}
