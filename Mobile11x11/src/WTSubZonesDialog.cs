/*
 * Dialog showing a zone's subzone map. Show mounts it and calls Init, which builds the frame, sets
 * the title, adds the world-tour info-menu alias and initializes the content with the zone.
 * Content is built only in Init, not Awake, so only a dialog opened through Show gets it.
 */
using Mobile11x11;
using UnityEngine;

public class WTSubZonesDialog : WorldTourDialog
{
    private WTSubZonesContent _content;

    private eWTZones _currentZone;

    public WTSubZonesDialog()
    {
    }

    public static WTSubZonesDialog Show(eWTZones zone)
    {

        WTSubZonesDialog dlg = SelravexUIRoot.Instance.Mount<WTSubZonesDialog>("wt_subzones_dialog");

        if (dlg != null)
        {
            dlg.Init(zone);
        }

        return dlg;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    private void Init(eWTZones zone)
    {
        _currentZone = zone;

        CreateDialog();

        Title = "wt_title";

        infoMenuAlias.Add("menu_world_tour");

        _content = AddContent<WTSubZonesContent>(GlobalVars.WTSubZonesContentPath);

        if (_content != null)
        {
            _content.Init(_currentZone);
        }
    }

    protected override void OnShow()
    {
        base.OnShow();

        TutorialController.Instance.OnTrigger(eTutorTrigger.WT_ZONES);
    }

}
