/*
 * Mounts the world tour zones dialog by name, then sets its title and info menu alias and fills it
 * with WTZonesContent. Showing the dialog fires the WT_ZONES tutorial trigger.
 */
using UnityEngine;
using Mobile11x11;


public class WTZonesDialog : WorldTourDialog
{

    public static WTZonesDialog Show()
    {
        return SelravexUIRoot.Instance.Mount<WTZonesDialog>("wt_zones_dialog", null);
    }

    protected override void Awake()
    {
        base.Awake();

        CreateDialog();        
        Title = "wt_title";

        infoMenuAlias.Add("menu_world_tour");

        AddContent<WTZonesContent>(GlobalVars.WTZonesContentPath);
    }

    protected override void OnShow()
    {
        base.OnShow();
        MonoBehaviourSingleton<TutorialController>.Instance.OnTrigger(eTutorTrigger.WT_ZONES);
    }
}
