// The maker's event base: a component that keeps listeners by event id and calls them with a
// CallEventArgs carrying the event id, the content and the sender.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExtentionBehaviour : MonoBehaviour
{
    public class CallEventArgs : EventArgs
    {
        public int Event;
        public object Content;
        public object Sender;

        public CallEventArgs(int eventId, object content, object sender)
        {
            Event = eventId;
            Content = content;
            Sender = sender;
        }
    }

    private readonly Dictionary<int, List<Action<CallEventArgs>>> _listeners = new Dictionary<int, List<Action<CallEventArgs>>>();

    public void addEventListener(int eventId, Action<CallEventArgs> handler)
    {
        List<Action<CallEventArgs>> list;
        if (!_listeners.TryGetValue(eventId, out list))
        {
            list = new List<Action<CallEventArgs>>();
            _listeners[eventId] = list;
        }
        list.Add(handler);
    }

    public void removeEventListener(int eventId, Action<CallEventArgs> handler)
    {
        List<Action<CallEventArgs>> list;
        if (_listeners.TryGetValue(eventId, out list))
        {
            list.Remove(handler);
        }
    }

    public void removeEvent(int eventId)
    {
        _listeners.Remove(eventId);
    }

    /// <summary>
    /// Calls every listener of eventId in the order they were added; a listener may add or remove
    /// listeners while it runs.
    /// </summary>
    public void callEvent(int eventId, object content)
    {
        List<Action<CallEventArgs>> list;
        if (!_listeners.TryGetValue(eventId, out list) || list.Count == 0)
        {
            return;
        }
        var args = new CallEventArgs(eventId, content, this);
        foreach (var handler in list.ToArray())
        {
            handler(args);
        }
    }

    protected virtual void OnDestroy()
    {
        _listeners.Clear();
    }
}
