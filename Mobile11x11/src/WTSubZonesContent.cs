/*
 * Lays out a draggable, scalable map for one world-tour zone with a button for each of its
 * subzones, and turns button clicks into game state changes. Init sets the map type, shows the
 * player's gold medal total, binds the drag-scale widget to the map and creates a WTZoneBtn for
 * each subzone at its configured position. onZoneSelected first checks the manager level against
 * the subzone's lock level. After that it opens either a deeper subzone view or the zone itself.
 */
using System.Collections.Generic;
using Selravex;
using Selravex.UI;
using UnityEngine;
using Mobile11x11;

using Random = System.Random;

public class WTSubZonesContent : WTMapHolder
{
    [SerializeField]
    protected SelravexUIDragScaleWidget dragScaleScript;

    [SerializeField] 
    protected SelravexUILabel _medalsCount; 

    void Start()
    {
    }

    public void Init(eWTZones zone)
    {
        MapType = zone;
        _medalsCount.text = Globals.Instance.State.WorldTour.GoldMedalsCount.ToString();
        dragScaleScript.Target = Map;

        Map.onChange += PositionToSettings;    

        // The depth is taken once, before any button is added, so each button is raised relative
        // to the map's contents as they were before the loop.
        int nextDepth = NGUITools.CalculateNextDepth(Map.gameObject);

        dragScaleScript.OnScreenResize();

        dragScaleScript.Target = Map;

        Map.onChange += PositionToSettings;

        List<eWTZones> subzones = Globals.Instance.Parms.WorldTourParms.GetZone(zone).SubZones;

        foreach (eWTZones subzone in subzones)
        {
            WTParmZone parmZone = Globals.Instance.Parms.WorldTourParms.GetZone(subzone);
            WTZoneBtn zoneBtn = SelravexUtils.AddChild<WTZoneBtn>(Map.gameObject, GlobalVars.WTZoneButtonPath);

            SelravexUtils.AdjustDepth(zoneBtn.gameObject, nextDepth, true);

            zoneBtn.Type = parmZone.ZoneType;
            zoneBtn.transform.localPosition = parmZone.BtnPosition;
            zoneBtn.EventListener.onClick += onZoneSelected;
            zoneBtn.ForwardEvents.target = gameObject;
        }

        dragScaleScript.OnScreenResize();

    }

    public void onZoneSelected(GameObject btn)
    {
        eWTZones subZone = btn.GetComponent<WTZoneBtn>().Type;

        // The level check comes before any navigation: with ManagerLevel 4 and LockLevel 6, the
        // "low_m_level_wt" message is formatted with the zone name and 6, and the state does not
        // change.
        if (Globals.Instance.State.ManagerLevel < Globals.Instance.Parms.WorldTourParms.GetZone(subZone).LockLevel)
        {
            MessageDialog dlg = Utils.ShowMessageDialog("attention", "low_m_level_wt", false);
            dlg.Label.Format(Localization.Get(subZone.ToString()).String, Globals.Instance.Parms.WorldTourParms.GetZone(subZone).LockLevel);
 
            return;
        }

        // A subzone that has subzones of its own reopens this subzone view one level deeper; only
        // a leaf zone goes to the zone state.
        if (Globals.Instance.Parms.WorldTourParms.GetZone(subZone).SubZones.Count > 0)
        {
            GameManager.Instance.SetState(eGameState.E_WT_SUBZONE, subZone);
        }
        else
        {
            GameManager.Instance.SetState(eGameState.E_WT_ZONE, subZone);
        }
    }
}
