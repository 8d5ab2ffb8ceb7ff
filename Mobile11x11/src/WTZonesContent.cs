/*
 * Builds the world tour zone map. It shows the gold medal count, binds the drag-and-scale widget
 * to the map, and adds a button at the configured position for each zone not listed as a subzone.
 * Clicking a button opens a message dialog if the manager level is below the zone's lock level.
 * Otherwise it switches the game state to the subzone view when the zone has subzones, or to the
 * tournament view when it has none.
 */
using Selravex;
using UnityEngine;
using Mobile11x11;
using System.Collections.Generic;

public class WTZonesContent : WTMapHolder {

    [SerializeField]
    protected SelravexUIDragScaleWidget dragScaleScript;
	
    [SerializeField]
    protected Selravex.UI.SelravexUILabel _medalsCount;	
	
	void Start() {
        _medalsCount.text = Globals.Instance.State.WorldTour.GoldMedalsCount.ToString();
        
        MapType = eWTZones.E_WORLD;
        dragScaleScript.Target = Map;
        (Map as UIWidget).onChange += PositionToSettings;

		// Buttons start from the next free depth under the map so they draw above it.
		int startDepth = NGUITools.CalculateNextDepth(Map.gameObject);
        
        List<WTParmZone> zones = Globals.Instance.Parms.WorldTourParms.Zones;
        foreach (WTParmZone zone in zones)
        {
            // Subzones get no button on the top-level map.
            if (Globals.Instance.Parms.WorldTourParms.SubZones.Contains(zone.ZoneType))
                continue;
            
            WTZoneBtn btn = SelravexUtils.AddChild<WTZoneBtn>(Map.gameObject, GlobalVars.WTZoneButtonPath);
            SelravexUtils.AdjustDepth(btn.gameObject, startDepth, true); 
            btn.Type = zone.ZoneType;
            btn.transform.localPosition = (Vector3)zone.BtnPosition;
            btn.EventListener.onClick += onZoneSelected;
            btn.ForwardEvents.target = this.gameObject;
            if (zone.ZoneType == eWTZones.E_OCEANIA) {
                // This tag lets the tutorial find the Oceania button.
                btn.tag = "TutorialWTZone";
            }
        }    
		
        // Once the buttons exist, the widget is fitted to the current screen.
        dragScaleScript.OnScreenResize();
    }

    public void onZoneSelected(GameObject btn)
    {
        eWTZones type = btn.GetComponent<WTZoneBtn>().Type;

        // A zone opens only when the manager level is at least its LockLevel. For example, level 4
        // against a LockLevel of 5 shows the dialog.
        if (Globals.Instance.State.ManagerLevel < Globals.Instance.Parms.WorldTourParms.GetZone(type).LockLevel)
        {
            MessageDialog dialog = Utils.ShowMessageDialog("attention", "low_m_level_wt");
            // The message is filled with the localized zone name and the required level.
            dialog.Label.Format(Localization.Get(type.ToString()).String, Globals.Instance.Parms.WorldTourParms.GetZone(type).LockLevel);
            return;
        }

        if (Globals.Instance.Parms.WorldTourParms.GetZone(type).SubZones.Count > 0)
        {
            GameManager.Instance.SetState(eGameState.E_WT_SUBZONE, type); // zone with subzones
        }
        else 
        {
            GameManager.Instance.SetState(eGameState.E_WT_ZONE, type);    // zone with tournaments
        }
    }
}
