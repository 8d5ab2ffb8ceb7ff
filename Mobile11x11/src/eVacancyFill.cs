/// <summary>
/// What a team builder opened with state data is filling: WT_VACANCY is the world tour match,
/// passed as eGameState.E_WORLD_TOUR.
/// </summary>
public enum eVacancyFill
{
	WT_VACANCY = (int)eGameState.E_WORLD_TOUR
}
