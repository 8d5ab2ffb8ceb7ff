// Part of the platform plugins' stand-ins: a native plugin answers on a later frame, through its
// own GameObject (Prime31's "prime[31]", Tapjoy's "TapjoyUnity"); this delivers the stand-ins'
// answers the same way, from that object's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginCallbacks : MonoBehaviour
{
    private static readonly Dictionary<string, PluginCallbacks> _objects = new Dictionary<string, PluginCallbacks>();
    private readonly Queue<Action> _queue = new Queue<Action>();

    /// <summary>Runs <paramref name="callback"/> in the next frame of the plugin's object.</summary>
    public static void Post(string objectName, Action callback)
    {
        PluginCallbacks runner;
        if (!_objects.TryGetValue(objectName, out runner) || runner == null)
        {
            GameObject go = new GameObject(objectName);
            DontDestroyOnLoad(go);
            _objects[objectName] = runner = go.AddComponent<PluginCallbacks>();
        }
        runner._queue.Enqueue(callback);
    }

    private void Update()
    {
        for (int n = _queue.Count; n > 0; n--)
            _queue.Dequeue()();
    }
}
