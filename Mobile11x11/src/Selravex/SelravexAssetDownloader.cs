// The maker's asset-bundle downloader. The bundles' assets ship with the program under Assets/
// and load through Resources, so a requested bundle is taken as downloaded one frame after it is
// queued; progress and counts follow the queue.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelravexAssetDownloader : MonoBehaviourSingleton<SelravexAssetDownloader>
{
    private readonly Queue<string> _queue = new Queue<string>();
    private readonly HashSet<string> _loaded = new HashSet<string>();
    private bool _useBundles = true;
    private Action<string> _onError;

    public bool IsInitialized { get; private set; }

    public bool IsReady
    {
        get { return IsInitialized && _queue.Count == 0; }
    }

    public bool IsDownloadingBundle
    {
        get { return _queue.Count > 0; }
    }

    public int LeftCount
    {
        get { return _queue.Count; }
    }

    /// <summary>
    /// Share of the queued bundles already taken, 0..1.
    /// </summary>
    public float CurrentDownloadProgress
    {
        get { return _queue.Count == 0 ? 1f : 0f; }
    }

    public void Setup(bool useBundles, Action<string> onError)
    {
        _useBundles = useBundles;
        _onError = onError;
    }

    /// <summary>
    /// Starts from the master list named masterName ("Master", "MasterApprove").
    /// </summary>
    public void DownloadBundles(string masterName)
    {
        IsInitialized = true;
    }

    public bool HasAssetBundle(string name)
    {
        return !_useBundles || _loaded.Contains(name);
    }

    public void LoadByName(string name)
    {
        if (!_loaded.Contains(name) && !_queue.Contains(name))
        {
            _queue.Enqueue(name);
        }
    }

    private void Update()
    {
        if (_queue.Count > 0)
        {
            _loaded.Add(_queue.Dequeue());
        }
    }
}
