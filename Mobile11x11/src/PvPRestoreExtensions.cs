using UnityEngine;
using Library11x11;


/// <summary>
/// класс расширений для MatchRestoreManager
/// </summary>
public static class PvPRestoreExtensions {
	/// <summary>
	/// Метод конвертации PvPState в TimeNumber
    /// </summary>
    /// <returns>
    /// <c>TimeNumber</c> TimeNumber.First при <paramref name="state"/> есть <c>PvPState.FIRST_TIME</c>
    /// TimeNumber.Second при <c>PvPState.SECOND_TIME</c>
    /// TimeNumber.Extended1 при <c>PvPState.FIRST_EXTRA_TIME</c>
    /// TimeNumber.Extended2 при <c>PvPState.SECOND_EXTRA_TIME</c>.
    /// </returns>
    /// <param name="state"></param>
	public static TimeNumber ToTimeNumber(this selrizo.pvp.PvPState state)
	{
		// Any other state, PRE_MATCH and NONE included, logs an error and falls back to the first
		// half.
		switch (state) {
            case selrizo.pvp.PvPState.FIRST_TIME:
                return TimeNumber.FIRST;
            case selrizo.pvp.PvPState.SECOND_TIME:
                return TimeNumber.SECOND_TIME;
            case selrizo.pvp.PvPState.OVERTIME:
                return TimeNumber.EXTRA_TIME;
            case selrizo.pvp.PvPState.PENALTY:
                return TimeNumber.PENALTY_TIME;
            default:
                Debug.LogError("Cant convert PvPState to timeNumber!!!");
                return TimeNumber.FIRST;
        }
	}

    public static bool IsUserTeam (this selrizo.pvp.Team team)
    {
        // Compares with the profile id of the logged-in SmartFox user.
        return team.profile_id == SFSllxll.Instance.UserData.UserID;
    }
    
   
}
