/*
 * Map button for one world-tour country. It shows the name, the border when selected, and either a
 * gold medal or a difficulty label that updates after player training ends.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class WTCountryBtn : MonoBehaviour
{
	public Flag			FlagObj;
	public SelravexUILabel	NameLbl;
	public SelravexUILabel	StatisticLbl;
	public SelravexUISprite StatisticSpr;
	public SelravexUISprite BorderSpr;
	public UIEventListener	EventListener;
	public UIForwardEvents	ForwardEvents;
	
	private WTParmCountry	_country;
	public WTParmCountry Country
	{
		get { return _country; }
		// Setting a country without a gold medal registers the training-end listener. OnDestroy
		// removes it.
		set {
			_country = value;
			
			Country curCountry = Globals.Instance.Parms.Countries.GetCountryById(_country.CountryId);
			NameLbl.text = curCountry.GetLocalizedName();
			
			
			eMedal country_best_medal = Globals.Instance.State.WorldTour.CountryBestPrize(_country.CountryId);
			
			if(country_best_medal == eMedal.E_MEDAL_GOLD)
			{
				StatisticLbl.gameObject.SetActive(false);
				StatisticSpr.gameObject.SetActive(true);
				StatisticSpr.spriteName = "wt_gold_medal";
			}
			else
			{
				StatisticSpr.gameObject.SetActive(false);
				StatisticLbl.gameObject.SetActive(true);

				OnPlayerTrainingEnd(null);
				EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, OnPlayerTrainingEnd);
			}
			
			FlagObj.CountryID = _country.CountryId;
		}
	}

	/// <summary>
	/// Lower difficulty values mean a harder tournament: below 0.34 is very hard, below 0.49 is
	/// hard, below 0.65 is normal, and anything else is easy. For example, 0.5 shows normal.
	/// </summary>
	private void OnPlayerTrainingEnd(ExtentionBehaviour.CallEventArgs arg = null)
	{
		float difficulty = _country.TournamentDifficulty;
		if (difficulty < 0.34f)
		{
			StatisticLbl.Alias = "wt_tournament_very_hard";
		}
		else if (difficulty < 0.49f)
		{
			StatisticLbl.Alias = "wt_tournament_hard";
		}
		else if (difficulty < 0.65f)
		{
			StatisticLbl.Alias = "wt_tournament_normal";
		}
		else
		{
			StatisticLbl.Alias = "wt_tournament_easy";
		}
	}
	
	void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, OnPlayerTrainingEnd);
	}

	public void Selected(bool value)
	{
		BorderSpr.gameObject.SetActive(value);
	}
}
