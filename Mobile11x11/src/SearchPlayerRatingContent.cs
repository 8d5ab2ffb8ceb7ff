/*
 * Component with empty Start and Update, so it adds no behaviour of its own.
 */
using UnityEngine;

public class SearchPlayerRatingContent : MonoBehaviour
{
	void Start () 
	{
	}

	void Update () 
	{
	}
}
