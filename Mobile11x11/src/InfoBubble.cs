/*
 * Shows a clickable marker over a map building when that building has something to act on, and
 * opens the matching screen when it is clicked. Create instantiates the bubble under a parent,
 * places it at the building's bubble point and calls Init. Init subscribes to events chosen by
 * building type: transfers for the office, finished master-class training for the base, and fan
 * count and upgrades for the stadium. Each handler decides visibility, and ShowBubble and a build
 * response both reposition the bubble. OnDestroy removes the same subscriptions by type.
 */
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using Mobile11x11;
using Selravex;
using UnityEngine;

[RequireComponent(typeof (UIWidget))]
public class InfoBubble : MonoBehaviour
{
    public GameObject visible;
    
    /// <summary>
    /// The coordinate space the bubble is placed in; Init sets it, and it is used whenever the
    /// position is recalculated.
    /// </summary>
    private GameObject _parrent;
    private UIButton _button;

    public MapBuildingImage MapBuildingData
    {
        get;
        private set;
    }
    
    public UIButton Button
    {
        get
        {
            // The button is looked up lazily among the children and then cached.
            if (_button == null)
                _button = GetComponentInChildren<UIButton>();

            return _button;
        }
    }
    
    public void Init(MapBuildingImage mapBuilding, GameObject parrent)
    {
        _parrent = parrent;
        
        MapBuildingData = mapBuilding;
        
        EventDelegate.Add(Button.onClick, OnBubbleClick);
        // The bubble starts hidden; the checks below decide whether to show it.
        visible.SetActive(false);
        switch (mapBuilding.BuildingData.Type)
        {
            case eBuildingType.OFFICE:
                EventManager.Instance.addEventListener(InGameEvent.SFS_TRANSFER_GENERATED, ShowBubble);
                EventManager.Instance.addEventListener(InGameEvent.TRANSFER_DIALOG_CLOSE, HideBubble);

                Debug.LogWarning("Globals.Instance.State.ProfileRoster.TransferUpdate = "+ Globals.Instance.State.ProfileRoster.TransferUpdate);
                // A set transfer-update flag shows the bubble at once, without waiting for the
                // next event.
                if (Globals.Instance.State.ProfileRoster.TransferUpdate)
                    ShowBubble(null);
                break;
            case eBuildingType.BASE:
                EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_TIME_END, ShowBubble);
                EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_END,CheckMasterClass);
                CheckMasterClass(null);
                break;
            case eBuildingType.STADIUM:
                EventManager.Instance.addEventListener(InGameEvent.FANS_COUNT_CHANGE, CheckStadiumBubble); 
                EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, CheckStadiumBubble);
                // At level 0 the initial check is skipped, and the bubble stays hidden until one
                // of the events arrives.
                if (MapBuildingData.BuildingData.Current.Level > 0)
                {
                    CheckStadiumBubble(null);   
                }
                break;
        }

        EventManager.Instance.addEventListener(InGameEvent.SFS_BUILD_RESPONSE, UpdateBubblePosition);
    }

    private void CheckStadiumBubble(CallEventArgs obj)
    {
        // With no next upgrade the requirement stays int.MaxValue, so in practice the bubble
        // hides. Only the first dependency's fan count is read. Example: if the next upgrade needs
        // 500 fans, a player with 620 sees the bubble and one with 400 does not.
        int neededFans = int.MaxValue;
        if (MapBuildingData.BuildingData.NextUpgrade != null)
        {
            neededFans = (int)MapBuildingData.BuildingData.NextUpgrade.Dependencies[0].Fans;
        }
        int count = (int)Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_FANS);
        if (count >= neededFans)
        {
            ShowBubble();
        }
        else
        {
            HideBubble();
        }
    }

    private void CheckMasterClass(CallEventArgs obj)
    {
        var shown = false;
        foreach (var player in Globals.Instance.State.Team.TeamList)
        {
            // The bubble shows on the first player whose master-class training is active with no
            // time left, and hides if no player qualifies.
            if (player.MasterClassTrainActive && player.MasterClassTrainTime <= 0)
            {
                ShowBubble();
                shown = true;
                break;
            }
        }

        if (!shown)
        {
            HideBubble();
        }
    }

    void HideBubble(ExtentionBehaviour.CallEventArgs obj = null)
    {
        // For the office, hiding also clears the roster's transfer flag, so a bubble created later
        // by Init will not show on that flag.
        if (MapBuildingData.BuildingData.Type == eBuildingType.OFFICE && Globals.Instance.State.ProfileRoster.TransferUpdate)
        {
            Globals.Instance.State.ProfileRoster.TransferUpdate = false;   
        }
        visible.SetActive(false);
    }
    
    void ShowBubble(ExtentionBehaviour.CallEventArgs obj = null)
    {
        visible.SetActive(true);
        UpdateBubblePosition(obj);
    }

    void UpdateBubblePosition(ExtentionBehaviour.CallEventArgs obj = null)
    {
        Vector2 position = MapBuildingData.BuildingData.Current.BubblePosition;
        // Converts the bubble point from the building's local space into the parent's local space,
        // using the current level's point so the bubble follows upgrades.
        transform.localPosition = Utils.TransformPoint(MapBuildingData.transform, _parrent.transform, position.x, position.y);
    }
    
    private void OpenTransfer()
    {
        GameManager.Instance.SetState(eGameState.E_TRANSFER);
    }
    
    private void OpenMasterClass()
    {
        MasterClassDialog.Show();
    }

    public void OnBubbleClick()
    {

        switch (MapBuildingData.BuildingData.Type)
        {
            case eBuildingType.OFFICE:
                OpenTransfer();
                break;
            case eBuildingType.BASE:
                OpenMasterClass();
                break;
            case eBuildingType.STADIUM:
                StadiumConstructionDialog.Show();
                break;
        }
    }

    /// <summary>
    /// This relies on MapBuildingData being set by Init, and the switch must match Init's
    /// subscriptions so that no handler outlives the bubble.
    /// </summary>
    private void OnDestroy()
    {
        switch (MapBuildingData.BuildingData.Type)
        {
            case eBuildingType.OFFICE:
                EventManager.Instance.removeEventListener(InGameEvent.SFS_TRANSFER_GENERATED, ShowBubble);
                EventManager.Instance.removeEventListener(InGameEvent.TRANSFER_DIALOG_CLOSE, HideBubble);
                break;
            case eBuildingType.BASE:
                EventManager.Instance.removeEventListener(InGameEvent.MASTER_CLASS_TRAINING_TIME_END, ShowBubble);
                EventManager.Instance.removeEventListener(InGameEvent.MASTER_CLASS_TRAINING_END,CheckMasterClass);
                break;
            case eBuildingType.STADIUM:
                EventManager.Instance.removeEventListener(InGameEvent.FANS_COUNT_CHANGE, CheckStadiumBubble); 
                EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, CheckStadiumBubble);
                break;
        }
        
        EventManager.Instance.removeEventListener(InGameEvent.SFS_BUILD_RESPONSE, UpdateBubblePosition); 
        EventDelegate.Remove(Button.onClick, OnBubbleClick);
    }

    public static InfoBubble Create(GameObject parrent, MapBuildingImage mapBuilding)
    {
        InfoBubble bubble = parrent.AddChild<InfoBubble>(GlobalVars.InfoBubblePath);
        Vector2 position = mapBuilding.BuildingData.Current.BubblePosition;
        bubble.transform.localPosition = Utils.TransformPoint(mapBuilding.transform, parrent.transform,
            position.x, position.y);
        // Position and depth are set before Init, because Init may show the bubble immediately.
        bubble.gameObject.AdjustDepth(200);
        bubble.Init(mapBuilding, parrent);

        return bubble;
    }
}
