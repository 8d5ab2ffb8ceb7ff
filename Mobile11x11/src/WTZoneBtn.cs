/*
 * Map button for one world-tour zone. Setting Type renders it from the zone parameters and the
 * player's gold medals. A locked zone is shaded red, shows a lock, disables its collider so it
 * cannot be clicked, and lists the medals it requires. An open zone shows its earned medals
 * against its country count.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class WTZoneBtn : MonoBehaviour
{
    public SelravexUISprite StateBkg;

    public SelravexUISprite StateSpr;

    public SelravexUILabel NameLbl;

    public SelravexUILabel StatisticLbl;

    public UIEventListener EventListener;

    public UIForwardEvents ForwardEvents;

    private eWTZones _type;

    public eWTZones Type
    {
        get { return _type; }
        set
        {
            _type = value;

            NameLbl.Alias = _type.ToString();

            WTParmZone parmZone = Globals.Instance.Parms.WorldTourParms.GetZone(_type);
            // With Required 10 the zone is locked at 7 medals and opens at 10.
            bool isLocked = parmZone.Required > Globals.Instance.State.WorldTour.GoldMedalsCount;

            if (isLocked)
            {
                StateBkg.color = new Color32(113, 15, 15, 180);
                NameLbl.color = Color.gray;
                StateSpr.spriteName = "wt_lock";
                GetComponent<Collider>().enabled = false;

                StatisticLbl.Alias = "wt_closed_zone_statistic";
                StatisticLbl.Format("wt_gold_medal", parmZone.Required);
            }
            else
            {
                StateBkg.color = new Color32(0, 66, 20, 180);
                NameLbl.color = Color.white;
                StateSpr.spriteName = "wt_ball";
                StatisticLbl.Alias = "wt_open_zone_statistic";
                StatisticLbl.Format("wt_gold_medal", Globals.Instance.State.WorldTour.ZoneGoldMedals(_type), parmZone.CountriesCount);
            }
        }

    }
}
