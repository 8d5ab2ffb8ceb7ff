/*
 * Subscribes in Start to the building upgrade start, end and cancel events. Each event's content
 * is written to the log, giving a console trace of upgrade activity.
 */
using UnityEngine;
using Mobile11x11;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;

public class EventDebug : MonoBehaviour {
	// Use this for initialization
	void Start () {
        EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_START, UpgradeStartEvent);
        EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, UpgradeEndEvent);
        EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_CANCEL, UpgradeCancelEvent);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Each handler takes CallEventArgs so that it matches the delegate that addEventListener
    /// registers.
    /// </summary>
    public void UpgradeStartEvent(CallEventArgs callEventArgs)
    {
        Debug.Log("Upgrade Start: " + callEventArgs.Content);
    }

    public void UpgradeEndEvent(CallEventArgs callEventArgs)
    {
        Debug.Log("Upgrade End: " + callEventArgs.Content);
    }

    public void UpgradeCancelEvent(CallEventArgs callEventArgs)
    {
        Debug.Log("Upgrade Cancel: " + callEventArgs.Content);
    }
}
