/*
 * Empty Unity component: Start and Update do nothing.
 */
using UnityEngine;

public class LeagueTabWindow : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
