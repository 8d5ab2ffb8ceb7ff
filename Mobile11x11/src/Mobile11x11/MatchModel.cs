/*
 * PvP match kinds and tournament sections; each default value is the first member.
 */
using Library11x11;

namespace Mobile11x11
{
	public enum ePvPMatchType
	{
		Tournament,
		League
	}
	public enum ePvPTournSection
	{
		NONE,
		CLASSIC
	}
}
