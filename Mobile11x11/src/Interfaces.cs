/*
 * Small contracts for coroutine checks, event setup, notification refresh, and supplying a match
 * type with two integers to a viewer.
 */
using System.Collections;
using Library11x11;

public interface ICoroutineInstance
{
    IEnumerator CoroutineCheck();
}

public interface IGameEventListener
{
    void InitEvent(AbstractGameEvent _event);
}

public interface INotifiableInterface
{
    void SetNotifications();
}

public interface IViewerDataController
{
    Mobile11x11.eMatchType MatchType { get; }
    int MatchInfo1 { get; }
    int MatchInfo2 { get; }
}
