/*
 * Tournament stage kinds; PLAYOFF, value 0, is the only stage.
 */
namespace Mobile11x11
{
#region Enums
	public enum ePvPTournamentStageType
	{
		PLAYOFF
	}
#endregion
}
