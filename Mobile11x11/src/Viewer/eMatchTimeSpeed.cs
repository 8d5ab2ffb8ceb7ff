/*
 * Each member's integer value equals its playback speed multiplier, from 1 to 4.
 */
namespace Viewer
{
	public enum eMatchTimeSpeed
	{
		x1 = 1,
		x2 = 2,
		x3 = 3,
		x4 = 4
	}
}
