// The maker's game start-up base: Initialize prepares the asset loading with its error handler;
// Init runs the given start-up actions.
using System;

public class GameInit
{
    public virtual void Init(params Action[] actions)
    {
        Subscribe(actions);
    }

    /// <summary>
    /// Runs each start-up action in order.
    /// </summary>
    protected void Subscribe(Action[] actions)
    {
        foreach (Action action in actions)
        {
            if (action != null)
            {
                action();
            }
        }
    }

    /// <summary>
    /// useBundles: whether assets come in downloaded bundles; onError gets the message of a failed
    /// resource download.
    /// </summary>
    protected void Initialize(bool useBundles, Action<string> onError)
    {
        SelravexAssetDownloader.Instance.Setup(useBundles, onError);
    }
}
