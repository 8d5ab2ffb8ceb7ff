/*
 * Shows launch count, time since first launch, active time and time until the daily quest reset,
 * refreshed every frame. An input field sets TimeInfo.TimeSpeed.
 */
using Mobile11x11;
using UnityEngine;

    
public class StatisticInfoContent : MonoBehaviour
{
    public UILabel countLaunches;
    public UILabel activityTime;
    public UILabel timeFromFistLaunch;
    public UILabel questsResetTime;

    #region MonoBehaviour's methods
    /// <summary>
    /// Start fills three labels; the quest reset label is first filled by Update.
    /// </summary>
    void Start()
    {
        countLaunches.text = string.Format(": {0}", Globals.Instance.TimeInfo.LaunchCount);
        timeFromFistLaunch.text = string.Format(": {0}", Utils.ToTimeFormat(Globals.Instance.TimeInfo.FullTime));
        activityTime.text = string.Format(": {0} ", Utils.ToTimeFormat(Globals.Instance.TimeInfo.ActiveTime));
    }
    
    private void Update()
    {
        countLaunches.text = string.Format(": {0}", Globals.Instance.TimeInfo.LaunchCount);
        timeFromFistLaunch.text = string.Format(": {0}", Utils.ToTimeFormat(Globals.Instance.TimeInfo.FullTime));
        activityTime.text = string.Format(": {0}", Utils.ToTimeFormat(Globals.Instance.TimeInfo.ActiveTime));
        questsResetTime.text = string.Format(": {0}", Utils.ToTimeFormat(Globals.Instance.State.Quests.DailyQuestsTimeLeft));
    }

    /// <summary>
    /// Parses the input as an int. Negative values become 0 (e.g. -3 sets both field and speed to
    /// 0), and unparsable text such as "abc" resets both field and speed to 1.
    /// </summary>
    public void OnTimeKValueChenge()
    {
        int k = 1;
        if(int.TryParse(UIInput.current.value, out k))
        {
            if(k < 0)
            {
                UIInput.current.value = "0";
                k = 0;
            }

            Globals.Instance.TimeInfo.TimeSpeed = k;
        }
        else
        {
            UIInput.current.value = "1";
            Globals.Instance.TimeInfo.TimeSpeed = 1;
        }
    }
    #endregion
}
