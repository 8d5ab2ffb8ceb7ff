/*
 * Play is 1 and Pause is 2, so the default value 0 matches neither.
 */
using UnityEngine;
namespace Viewer.UI
{
	public enum ePlayPauseState
	{
		Play  = 1,
		Pause =2
	}
}
