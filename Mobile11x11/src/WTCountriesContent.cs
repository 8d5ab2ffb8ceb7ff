/*
 * World-tour country map for a single zone. Setting Zone loads the map, places a button for each
 * country of the zone, mirrors the info panel to the side the zone asks for, and selects a
 * country. Selecting a country saves it per zone, fills the info panel, and shows the play button
 * only while the country still has a prize. The play click creates the tournament for the selected
 * country and switches game state.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;
using Mobile11x11;

public class WTCountriesContent : WTMapHolder
{
	[SerializeField] protected SelravexUIDragScaleWidget dragScaleScript;
    public	SelravexUISprite	InfoPanel;
	public	Flag			InfoFlag;
	public	SelravexUILabel	InfoName;
	public	SelravexUILabel	InfoPrize;
	public	SelravexUILabel	InfoTotalPrize;
	public	DialogButtonCreator	PlayButtonCreator;
	
	private DialogButton	_playButton;
	private WTCountryBtn	_curCountryBtn;
	private	Vector3	infoTotalPrizePosition;
	private	int		infoTotalPrizeHeight;
	
	private eWTZones _zone;
	public eWTZones Zone {
		get {
			return _zone;
		}
		// Meant to be set once after the content is added: every set subscribes PositionToSettings
		// again and adds another set of buttons.
		set {
			_zone = value;
			
			MapType = _zone;
			dragScaleScript.Target = Map;
			Map.onChange += PositionToSettings;
			
			WTParmZone wtZoneParm = Globals.Instance.Parms.WorldTourParms.GetZone(_zone);
			
		    int oldTopInfoAnchor = InfoPanel.topAnchor.absolute;
		    int oldBottomInfoAnchor = InfoPanel.bottomAnchor.absolute;
		    int oldLeftInfoAnchor = InfoPanel.leftAnchor.absolute;
		    int oldRightInfoAnchor = InfoPanel.rightAnchor.absolute;
			// Mirrors the panel by moving anchors to the opposite edge with negated offsets. For
			// example, top -20 and bottom -220 measured from the top become top 220 and bottom 20
			// measured from the bottom edge (relative 0). The right cases do the same horizontally
			// against the right edge (relative 1).
			switch(wtZoneParm.InfoPosition)
			{
			case eWTInfoPosition.E_BOTTOM_LEFT:
                InfoPanel.topAnchor.Set(0f, -oldBottomInfoAnchor);
                InfoPanel.bottomAnchor.Set(0f, -oldTopInfoAnchor);
				break;
			case eWTInfoPosition.E_TOP_RIGHT:	// right alignment	
		        InfoPanel.leftAnchor.Set(1f, -oldRightInfoAnchor);
                InfoPanel.rightAnchor.Set(1f, -oldLeftInfoAnchor);
				break;
			case eWTInfoPosition.E_BOTTOM_RIGHT:
	            InfoPanel.topAnchor.Set(0f, -oldBottomInfoAnchor);
                InfoPanel.bottomAnchor.Set(0f, -oldTopInfoAnchor);
                InfoPanel.leftAnchor.Set(1f, -oldRightInfoAnchor);
                InfoPanel.rightAnchor.Set(1f, -oldLeftInfoAnchor);
				break;
			}

			
			// Starts from the country saved for this zone; the loop can override it.
			int highlightCountryId = Settings.Instance.GetCountryForZone(_zone);
			// Despite its name, this is the next free depth under the map, used as the base for
			// the country buttons.
			int width = NGUITools.CalculateNextDepth(Map.gameObject);

            bool highlightFirstUncompleted = false;
			// The first country in list order that has no gold medal and no tournament completed
			// through the final replaces the saved choice. Buttons are selected as they are
			// created, so when the saved country comes earlier in the list it is selected first
			// and then replaced.
			foreach(WTParmCountry parmCountry in wtZoneParm.Countries)
			{
                WTTournamentData tour = Globals.Instance.State.WorldTour.GetTournamentBy(parmCountry);
                if (tour != null) { tour.UpdateCompletedStage(); }

                eMedal country_best_medal = Globals.Instance.State.WorldTour.CountryBestPrize(parmCountry.CountryId);
                if (!highlightFirstUncompleted && country_best_medal != eMedal.E_MEDAL_GOLD)
                {
                    if (tour == null || tour.CompletedStage != eTourStage.E_FINAL)
                    {
                        highlightCountryId = parmCountry.CountryId;
                        highlightFirstUncompleted = true;
                    }

                }

				WTCountryBtn btn = SelravexUtils.AddChild<WTCountryBtn>(Map.gameObject, GlobalVars.WTCountryButtonPath);
				SelravexUtils.AdjustDepth(btn.gameObject, width);
				btn.Country = parmCountry;
				btn.transform.localPosition = parmCountry.BtnPosition;
				btn.EventListener.onClick += onCountryClick;
				btn.ForwardEvents.target = gameObject;
				
				// No automatic selection while the world-tour tutorial is running.
				if (!TutorialController.Instance.IsWorldTour())
				{
					if (highlightCountryId == btn.Country.CountryId)
						onCountrySelected(btn.gameObject);
				}

				// This button gets a tag so it can be found by tag name.
				if (btn.Country.CountryId == 220)
				{
					btn.tag = "TutorialWTCountry";
				}
			}
			// Called after all buttons exist.
			dragScaleScript.OnScreenResize();
		}
	}
	
	void Awake()
	{
		// The play button is created here once and reused for every selection.
		_playButton = PlayButtonCreator.CreateButton();
		_playButton.Sound = GlobalVars.SoundPlayButtonSelectCountry;
		
		SelravexUtils.AdjustDepth(InfoPanel.gameObject, 100);

		// The total-prize label is moved and resized for some countries, so its layout position
		// and height are kept for restoring.
		infoTotalPrizePosition = InfoTotalPrize.transform.localPosition;
		infoTotalPrizeHeight = InfoTotalPrize.height;

		// Stays hidden until the first country is selected.
		InfoPanel.gameObject.SetActive(false);
	}

	protected void onCountryClick(GameObject btn)
	{
		MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundHighlightCountry);
		onCountrySelected(btn);
	}
	
	/// <summary>
	/// Also used by Zone for automatic selection, where no sound plays.
	/// </summary>
	public void onCountrySelected(GameObject btn)
	{
		if (!InfoPanel.gameObject.activeSelf)
			InfoPanel.gameObject.SetActive(true);

		if (_curCountryBtn != null)
			_curCountryBtn.Selected(false);
		
		_curCountryBtn = btn.GetComponent<WTCountryBtn>();
		_curCountryBtn.Selected(true);

		Settings.Instance.SetCountryForZone(_zone, _curCountryBtn.Country.CountryId);

		InfoFlag.CountryID = _curCountryBtn.Country.CountryId;
		Country curCountry = Globals.Instance.Parms.Countries.GetCountryById(_curCountryBtn.Country.CountryId);
		InfoName.text = curCountry.GetLocalizedName();

		int finalPrize = _curCountryBtn.Country.AllStagesFinalPrize;

		// AllStagesFinalPrize of zero means the country is done. The panel then shows only a
		// centred completed line with the gold medal, and the play button is hidden.
		if (finalPrize > 0)
		{
			InfoTotalPrize.transform.localPosition = infoTotalPrizePosition;
			InfoTotalPrize.height = infoTotalPrizeHeight;
			InfoTotalPrize.Alias = "wt_country_info_total_prize";
			InfoTotalPrize.Format(new object[]{"money_icon_big", finalPrize});

			if(_curCountryBtn.Country.Boosters > 0)
			{
				InfoPrize.Alias = "wt_country_info_prize";
				InfoPrize.Format(new object[]{"booster_icon_big", _curCountryBtn.Country.Boosters});
				InfoPrize.gameObject.SetActive(true);
			} else {
				// Without a booster line, the total prize moves to the centre.
				InfoPrize.gameObject.SetActive(false);
				InfoTotalPrize.transform.localPosition = Vector3.zero;
			}
			
			_playButton.gameObject.SetActive(true);
		}
		else
		{
			InfoTotalPrize.transform.localPosition = Vector3.zero;
			InfoTotalPrize.height = 160;
			InfoTotalPrize.Alias = "wt_country_info_completed";
			InfoTotalPrize.Format(new object[]{"wt_gold_medal"});
			
			InfoPrize.gameObject.SetActive(false);
			
			_playButton.gameObject.SetActive(false);
		}
	}
	
	public void onPlayClick()
	{
		Debug.Log("onPlayClick");
		
		// Needs a selected country. The play button is only visible after a selection that still
		// has a prize.
		Globals.Instance.State.WorldTour.CreateTournament(_curCountryBtn.Country);
		
		GameManager.Instance.SetState(eGameState.E_WT_TOURNMENT);
	}
	
	private void OnDestroy() {
	}
}
