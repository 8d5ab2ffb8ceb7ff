/*
 * A single persistent event hub that maps InGameEvent values onto the int-keyed listener calls of
 * ExtentionBehaviour. The Instance getter creates it on first use on its own GameObject, which is
 * kept across scene loads, and at that moment subscribes one handler to five progress events. That
 * handler queues each of those events while the game is not on the main screen. The queue is
 * exposed through DelayedEvents and emptied by ClearDelayedEvents.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;
using Library11x11;
using Selravex.Yaml;

public class EventManager : ExtentionBehaviour
{
    //extention event
    private static EventManager _instance = null;
    public static EventManager Instance
    {
        get
        {
            // Creation and the five subscriptions happen once; OnDestroy nulls this field, so the
            // next access builds a fresh object with a new empty queue.
            if (_instance == null)
            {
                _instance = new GameObject("_eventManager").AddComponent<EventManager>();
                DontDestroyOnLoad(_instance.gameObject);
                _instance.AddMainScreenEvents();
            }
            return _instance;
        }
    }

    private List<CallEventArgs> _delayedEvents;
    public List<CallEventArgs> DelayedEvents
    {
        get { return _delayedEvents; }
    }

    /// <summary>
    /// Casting to int lets the enum share the base class's integer-keyed listener table.
    /// </summary>
    public void addEventListener(InGameEvent evt, Action<ExtentionBehaviour.CallEventArgs> callback)
    {
        base.addEventListener((int)evt, callback);
    }

    public void addEventListener(InGameEvent[] evt, Action<ExtentionBehaviour.CallEventArgs> callback)
    {
        for (int i = 0; i < evt.Length; i++)
        {
            addEventListener(evt[i], callback);
        }
    }

    public void removeEventListener(InGameEvent evt, Action<ExtentionBehaviour.CallEventArgs> callback)
    {
        base.removeEventListener((int)evt, callback);
    }

    public void removeEventListener(InGameEvent[] evt, Action<ExtentionBehaviour.CallEventArgs> callback)
    {
        for (int i = 0; i < evt.Length; i++)
            base.removeEventListener((int)evt[i], callback);
    }

    public void callEvent(InGameEvent evt, object content = null)
    {
        base.callEvent((int)evt, content);
    }

    public void removeEvent(InGameEvent evt)
    {
        base.removeEvent((int)evt);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _instance = null;
        StopAllCoroutines();
    }

    private void AddMainScreenEvents()
    {
        _delayedEvents = new List<CallEventArgs>();
        addEventListener(InGameEvent.BUILDING_UPGRADE_END, OnMainScreenEvent);
        addEventListener(InGameEvent.PLAYER_GET_COMBINATION, OnMainScreenEvent);
        addEventListener(InGameEvent.PLAYER_TRAINING_END, OnMainScreenEvent);
        addEventListener(InGameEvent.MASTER_CLASS_TRAINING_TIME_END, OnMainScreenEvent);
        addEventListener(InGameEvent.QUEST_COMPLETE, OnMainScreenEvent);
    }

    private void OnMainScreenEvent(CallEventArgs args)
    {
        //если мы в этом состоянии - вызываем как обычно
        var state = GameManager.Instance.CurrentState.state;
        // Outside the main screen the event is kept for later; for example BUILDING_UPGRADE_END
        // fired in E_PLAYER_LIST is queued.
        if (state == eGameState.E_MAIN_SCREEN)
            return;

        // On the player list screen only MASTER_CLASS_TRAINING_TIME_END is left out of the queue;
        // the other four events still queue there.
        if (state == eGameState.E_PLAYER_LIST && args.Event == (int)InGameEvent.MASTER_CLASS_TRAINING_TIME_END)
            return;

        // Events are appended with no duplicate check, so the same event fired twice is stored
        // twice.
        _delayedEvents.Add(args);
    }

    public void ClearDelayedEvents()
    {
        _delayedEvents.Clear();
    }    
}
