/*
 * Tabbed rating dialog with top clubs, top players and player search tabs, mounted by Show.
 */
using UnityEngine;

public class RatingDialog : MainTabsDialog 
{
	//----------------------------------
	// Public methods
	//----------------------------------
	public static void Show()
	{
		SelravexUIRoot.Instance.Mount<RatingDialog>("rating_dialog");
	}
	
	//----------------------------------
	// Unity methods
	//----------------------------------
	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		// Set before the tabs are added.
		TabButtonWidth = 530;
        AddTabsContent(GlobalVars.TopClubsContentPath,"top_clubs_title");
		AddTabsContent(GlobalVars.TopPlayersContentPath, "top_players_title");
		AddTabsContent(GlobalVars.SearchPlayerContentPath, "search_player_title");
		// Index 1 is taken as the second tab added, the top players one; its Init fills the rows.
		tabContents[1].GetComponent<TopPlayersRatingContent>().Init();

		SetContentPad(30, 30, 30, 30);
    }
}
