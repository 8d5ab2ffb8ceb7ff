/*
 * Dialog for one world-tour zone. Show mounts it, titles it with the zone's enum name, adds the
 * country content and sets its Zone, which builds the map. Showing it fires the world-tour country
 * tutorial trigger.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class WTCountriesDialog : WorldTourDialog {
	
	private WTCountriesContent _content;

	public static WTCountriesDialog Show(eWTZones zone) {
		WTCountriesDialog dialog = SelravexUIRoot.Instance.Mount<WTCountriesDialog>("wt_countries_dialog");
		// Mount can return null, and then nothing is configured and null is returned.
		if (dialog != null)
		{
			dialog.Title = zone.ToString();
			dialog._content = dialog.AddContent<WTCountriesContent>(GlobalVars.WTContriesContentPath);
			dialog._content.Zone = zone;
		}
		return dialog;
	}
	
	protected override void Awake() {
		base.Awake();
		CreateDialog();
		
		infoMenuAlias.Add("menu_world_tour");
	}
	
	protected override void OnShow() {
		base.OnShow();
		
		TutorialController.Instance.OnTrigger(eTutorTrigger.WT_COUNTRY);
	}
}
