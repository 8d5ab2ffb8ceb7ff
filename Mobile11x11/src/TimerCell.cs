/*
 * A cell base that subscribes OnTimerTick to the global timer's tick event while running;
 * subclasses override the handler.
 */
using Selravex.Utils;

public class TimerCell : BaseCell
{
    protected bool timerStarted;


    public TimerCell()
    {
    }

    public virtual void StartTimer()
    {
        // The flag prevents a second subscription when StartTimer is called again.
        if (!timerStarted)
        {
            GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
            timerStarted = true;
        }
    }

    public virtual void StopTimer()
    {
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
        timerStarted = false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Unsubscribes so the global timer no longer calls this cell after it is destroyed.
        StopTimer();
    }

    protected virtual void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
    }
}
