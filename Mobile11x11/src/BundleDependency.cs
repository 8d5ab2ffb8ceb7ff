/*
 * Each instance pairs a bundle name with a condition, and Check reports whether that condition
 * holds right now. Of the classes here, only GameStateDependency's Check can return true. It does
 * so when the GameManager's current state equals the state it was configured with.
 */
using UnityEngine;
using Mobile11x11;

public class BundleDependency
{
    public eBundleDependencyType _type;
    protected string _bundleName;

    public BundleDependency(string bundleName)
    {
        _bundleName = bundleName;
    }

    public virtual bool Check()
    {
        
        return false;
    }

    public string BundleName
    {
        get
        {
            return _bundleName;
        }
    }
}

public class BuildingDependency : BundleDependency
{
    private eBuildingType _building;
    private int _level;

    public BuildingDependency(string bundleName, eBuildingType type, int level) : base(bundleName)
    {
        _building = type;
        _level = level;
    }

    public override bool Check()
    {
        return false;
    }
}

public class GameStateDependency : BundleDependency
{
    private eGameState _state;

    public GameStateDependency(string bundleName, eGameState state)
        : base(bundleName)
    {
        _state = state;
    }

    public override bool Check()
    {
        // This logs the wanted and current state on every call. BundleManager.CheckBundle calls
        // this check for every configured dependency each time it runs.
        Debug.Log(string.Format("Check: {0} - {1}", _state, GameManager.Instance.CurrentState.state));
        if (GameManager.Instance.CurrentState.state == _state)
            return true;
        
        return false;
    }
    
}
