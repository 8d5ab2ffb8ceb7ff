/*
 * Builds the Match Centre's four match-type tiles and keeps each one's locked, penalty-timer or
 * open look up to date. Start creates one ImageItem per entry of matchTypes under the grid, stores
 * it in imageItems and routes its clicks to OnMatchTypeSelect. It then runs the three Update
 * methods and lays out the grid, and all later lookups by type rely on that having happened.
 * Update polls the two penalty labels that UpdatePVP and UpdatePVPTour assign and re-runs those
 * methods once a timer goes negative. Clicks lead to dialogs or game states, and World Tour clicks
 * are routed by OnWorldTourClick from saved timestamps.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;
using System.Collections.Generic;
using Mobile11x11;


/// <summary>
/// Содержит всё, что находится на экране Match Centre
/// </summary>
public class MatchCentreContent : MonoBehaviour
{
    /// <summary>
    /// Gap applied twice in layout: once taken from the container width before it is halved into a
    /// cell width, and again taken from each tile inside its cell.
    /// </summary>
    private const int matchTypeHorPad = 33;                     // Отступ между MatchTypeItem

    /// <summary>
    /// Tiles are created in this order, and each type becomes a dictionary key; a repeated type
    /// would overwrite the earlier tile's entry, and CHAMPIONSHIP, PVP_LEAGUE and PVP_TOURNAMENT
    /// must be present because the Update methods index them directly.
    /// </summary>
    private static readonly Mobile11x11.eMatchType[] matchTypes = new eMatchType[] { eMatchType.WORLD_TOUR, eMatchType.PVP_LEAGUE, eMatchType.CHAMPIONSHIP, eMatchType.PVP_TOURNAMENT }; 

    [SerializeField]
    private UIWidget        _container;
    [SerializeField]
    private UIGrid          _matchTypeGrid;
    [SerializeField]
    private DialogButtonCreator _replaysBtnCreator;

    /// <summary>
    /// Only the penalty branch of UpdatePVP assigns this, from Utils.SetPvPMulctText; while it is
    /// non-null, Update rewrites its text every frame.
    /// </summary>
    private SelravexUILabel leagueMulctLabel;
    /// <summary>
    /// Tournament counterpart of leagueMulctLabel, assigned only by the penalty branch of
    /// UpdatePVPTour.
    /// </summary>
    private SelravexUILabel pvpTourMulctLabel;

    /// <summary>
    /// Read on each World Tour click: the builder reopens only if it was opened after the last
    /// match and no more than this many minutes ago.
    /// </summary>
    public static double WorldTourBuilderOpenTime = 10; //minutes (максимальное время открытия билдера после ТТ)
    /// <summary>
    /// Minutes after the last World Tour match during which a click with no current tournament goes
    /// back to the last zone.
    /// </summary>
    public static double WorldTourZoneOpenTime = 1440; //24 hours * 60 = minutes

    /// <summary>
    /// Tile per match type, filled in Start and read by UpdateChampionship, UpdatePVP and
    /// UpdatePVPTour.
    /// </summary>
    private Dictionary<eMatchType, ImageItem> imageItems;

    private void Start()
    {
        //create match types
        imageItems = new Dictionary<eMatchType, ImageItem>();
        for (var i = 0; i < matchTypes.Length; i++)
        {
            var item = SelravexUtils.AddChild<ImageItem>(_matchTypeGrid.gameObject, GlobalVars.ImageItemPath);
            item.MatchType = matchTypes[i];
            imageItems[matchTypes[i]] = item;

            // All tiles share one handler, which tells them apart by the clicked object's
            // ImageItem.MatchType.
            UIEventListener.Get(item.gameObject).onClick += OnMatchTypeSelect;

            // Only the PvP tournament tile gets a notification counter. It sits at the origin of
            // the tile's NotificationContainer and takes the next depth above the tile's widgets
            // so it draws on top.
            if (matchTypes[i] == eMatchType.PVP_TOURNAMENT)
            {
                var notifaction = SelravexUtils.AddChild<NotificationCntr>(item.NotificationContainer.gameObject, GlobalVars.NotificationCntrPath);
                SelravexUtils.AdjustDepth(notifaction.gameObject, NGUITools.CalculateNextDepth(item.gameObject), true);

                notifaction.transform.localPosition = Vector2.zero;
                notifaction.Type = NotificationCntr.eCounterType.PvPTournament;
            }
        }

        // Tile states are set only after every tile exists, because each Update method indexes
        // imageItems directly. Layout runs last so the widths apply to the full set of children.
        UpdateChampionship();
        UpdatePVP();
        UpdatePVPTour();
       OnScreenResize();
    }
    /// <summary>
    /// Counts down each active penalty label from its manager's MulctLeft. Once MulctLeft is below
    /// zero, ResetMulct is called and the tile's Update method picks its branch again, opening the
    /// tile if the penalty no longer applies.
    /// </summary>
    private void Update()
    {
        if (leagueMulctLabel != null)
        {
            if (Globals.Instance.State.LeagueManager.MulctLeft >= 0)
            {
                leagueMulctLabel.text = Utils.FormatTime(Globals.Instance.State.LeagueManager.MulctLeft);
            }
            else
            {
                Globals.Instance.State.LeagueManager.ResetMulct();
                UpdatePVP();
            }
        }
        if (pvpTourMulctLabel != null)
        {
            if (Globals.Instance.State.PvPTournamentManager.MulctLeft >= 0)
            {
                pvpTourMulctLabel.text = Utils.FormatTime(Globals.Instance.State.PvPTournamentManager.MulctLeft);
            }
            else
            {
                Globals.Instance.State.PvPTournamentManager.ResetMulct();
                UpdatePVPTour();
            }
        }
    }
    /// <summary>
    /// Dispatches on the clicked tile's type: World Tour goes through OnWorldTourClick and the
    /// championship opens with request 0. The tournament list also stamps the classic section's
    /// last-visit time.
    /// </summary>
    private void OnMatchTypeSelect(GameObject go)
    {
        var item = go.GetComponent<ImageItem>();
        switch (item.MatchType)
        {
            case eMatchType.WORLD_TOUR:
                OnWorldTourClick();
                break;
            case eMatchType.CHAMPIONSHIP:
                ChampionshipDialog.ShowWithRequest(0);
                break;
            case eMatchType.PVP_LEAGUE:
                Debug.Log("FRIENDLIES");
                LeagueDialog.Show();
                break;
            case eMatchType.PVP_TOURNAMENT:
                GameManager.Instance.SetState(eGameState.E_PVP_TOURS_LIST);
                Singleton<PVPTournamentNotificationManager>.Instance.UpdateLastTimeVisit(ePvPTournSection.CLASSIC);
                break;

        }
    }
    /// <summary>
    /// When the championship is unavailable, the block label shows the manager icon nudged 10 units
    /// down, that sprite gets the required ChampionshipLevel text, and the tile is disabled. Unlike
    /// the PvP methods, it keeps whatever Alias the label already has.
    /// </summary>
    private void UpdateChampionship()
    {
        if (!Globals.Instance.IsChampionshipAvailable())
        {
            imageItems[eMatchType.CHAMPIONSHIP].BlockLabel.Format(new object[] { "manager_icon_big" });
            imageItems[eMatchType.CHAMPIONSHIP].BlockLabel.ImagesInfo[0].CustomOffsetY = -10;
            var sprite = imageItems[eMatchType.CHAMPIONSHIP].BlockLabel.ImagesInfo[0].Sprite;
            Utils.SetManagerLevelText(sprite, Globals.Instance.Parms.ManagerProgress.ChampionshipLevel);
            imageItems[eMatchType.CHAMPIONSHIP].ItemEnabled = false;
        }
        else
        {
            imageItems[eMatchType.CHAMPIONSHIP].ItemEnabled = true;
        }
    }
    /// <summary>
    /// Checks three league states in order: level lock, then penalty, then open. A level lock
    /// therefore hides any penalty. The Clock widget is optional, so each branch checks it for
    /// null.
    /// </summary>
    private void UpdatePVP()
    {
        if (!Globals.Instance.IsPvPLeagueAvailable())
        {

            imageItems[eMatchType.PVP_LEAGUE].BlockLabel.Alias = "manager_lock_text";
            imageItems[eMatchType.PVP_LEAGUE].BlockLabel.Format(new object[] { "manager_icon_big" });
            imageItems[eMatchType.PVP_LEAGUE].BlockLabel.ImagesInfo[0].CustomOffsetY = -10;
            var sprite = imageItems[eMatchType.PVP_LEAGUE].BlockLabel.ImagesInfo[0].Sprite;
            Utils.SetManagerLevelText(sprite, Globals.Instance.Parms.ManagerProgress.PVPLevel);
            imageItems[eMatchType.PVP_LEAGUE].ItemEnabled = false;

            if (imageItems[eMatchType.PVP_LEAGUE].Clock != null)
            {
                imageItems[eMatchType.PVP_LEAGUE].Clock.enabled = false;
                imageItems[eMatchType.PVP_LEAGUE].Clock.gameObject.SetActive(false);
            }
        }

        else if (Globals.Instance.State.LeagueManager.IsPvPMulct)
        {
            // Penalty branch: the label switches to the clock icon, and the label it returns
            // becomes leagueMulctLabel, which Update counts down. The Clock is shown at a fixed
            // 64x64 size and position at depth 2.
            imageItems[eMatchType.PVP_LEAGUE].BlockLabel.Alias = "mulct_lock_text";
            imageItems[eMatchType.PVP_LEAGUE].BlockLabel.Format(new object[] { "clock_icon" });
            leagueMulctLabel = Utils.SetPvPMulctText(imageItems[eMatchType.PVP_LEAGUE].BlockLabel, Globals.Instance.State.LeagueManager.MulctLeft);
            imageItems[eMatchType.PVP_LEAGUE].ItemEnabled = false;

            if (imageItems[eMatchType.PVP_LEAGUE].Clock != null)
            {

                imageItems[eMatchType.PVP_LEAGUE].Clock.transform.localPosition = new Vector3(-158, -138, 0);
                imageItems[eMatchType.PVP_LEAGUE].Clock.height = 64;
                imageItems[eMatchType.PVP_LEAGUE].Clock.width = 64;
                imageItems[eMatchType.PVP_LEAGUE].Clock.depth = 2;
                imageItems[eMatchType.PVP_LEAGUE].Clock.gameObject.SetActive(true);
            }
        }
        else
        {
            imageItems[eMatchType.PVP_LEAGUE].ItemEnabled = true;

            if (imageItems[eMatchType.PVP_LEAGUE].Clock != null)
            {
                imageItems[eMatchType.PVP_LEAGUE].Clock.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same three-way choice as UpdatePVP, driven by the tournament manager and PVPTournamentLevel;
    /// in the level-lock branch the Clock is left untouched.
    /// </summary>
    private void UpdatePVPTour()
    {
        if (!Globals.Instance.IsPVPTournamentAvailable())
        {

            imageItems[eMatchType.PVP_TOURNAMENT].BlockLabel.Alias = "manager_lock_text";
            imageItems[eMatchType.PVP_TOURNAMENT].BlockLabel.Format(new object[] { "manager_icon_big" });
            imageItems[eMatchType.PVP_TOURNAMENT].BlockLabel.ImagesInfo[0].CustomOffsetY = -10;
            var sprite = imageItems[eMatchType.PVP_TOURNAMENT].BlockLabel.ImagesInfo[0].Sprite;
            Utils.SetManagerLevelText(sprite, Globals.Instance.Parms.ManagerProgress.PVPTournamentLevel);
            imageItems[eMatchType.PVP_TOURNAMENT].ItemEnabled = false;
        }

        else if (Globals.Instance.State.PvPTournamentManager.IsPvPMulct)
        {
            imageItems[eMatchType.PVP_TOURNAMENT].BlockLabel.Alias = "mulct_lock_text";
            imageItems[eMatchType.PVP_TOURNAMENT].BlockLabel.Format(new object[] { "clock_icon" });
            pvpTourMulctLabel = Utils.SetPvPMulctText(imageItems[eMatchType.PVP_TOURNAMENT].BlockLabel, Globals.Instance.State.PvPTournamentManager.MulctLeft);
            imageItems[eMatchType.PVP_TOURNAMENT].ItemEnabled = false;

            if (imageItems[eMatchType.PVP_TOURNAMENT].Clock != null)
            {

                imageItems[eMatchType.PVP_TOURNAMENT].Clock.transform.localPosition = new Vector3(-158, -138, 0);
                imageItems[eMatchType.PVP_TOURNAMENT].Clock.height = 64;
                imageItems[eMatchType.PVP_TOURNAMENT].Clock.width = 64;
                imageItems[eMatchType.PVP_TOURNAMENT].Clock.depth = 2;
                imageItems[eMatchType.PVP_TOURNAMENT].Clock.gameObject.SetActive(true);
            }
        }
        else
        {
            imageItems[eMatchType.PVP_TOURNAMENT].ItemEnabled = true;

            if (imageItems[eMatchType.PVP_TOURNAMENT].Clock != null)
            {
                imageItems[eMatchType.PVP_TOURNAMENT].Clock.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With a current tournament, the team builder reopens only when WTLastBuilderTime is later
    /// than WTLastMatchTime and within WorldTourBuilderOpenTime minutes of now. With the default 10
    /// minutes, a builder opened 8 minutes ago after the last match reopens, while one opened 12
    /// minutes ago falls through to the tournament table.
    /// </summary>
    public void OnWorldTourClick()
    {
        Debug.Log(string.Format("CurrentTournament: {0}",Globals.Instance.State.WorldTour.CurrentTournament != null));
        if (Globals.Instance.State.WorldTour.CurrentTournament != null)
        {
            Debug.Log("THE IS ON WORLD TOUR CLICK: CurrentTournament != null");

            if (Settings.Instance.WTLastBuilderTime > Settings.Instance.WTLastMatchTime)
            {
                 if (Settings.Instance.WTLastBuilderTime.AddMinutes(WorldTourBuilderOpenTime) > Selravex.Utils.GlobalTimer.Now)
                 {
                     // The opponent is set before the tutorial checks, so it is set even when the
                     // second-match tutorial redirects to the tournament table.
                     Globals.Instance.State.CurrentMatch.Opponent = Globals.Instance.State.WorldTour.OpponentTeam;
                     // In the World Tour tutorial, the tutorial skips to its builder step and the
                     // builder still opens; in the second-match tutorial, the tournament state
                     // opens instead.
                     if (TutorialController.Instance.IsWorldTour())
                     {
                         TutorialController.Instance.SkipToBuilder();
                     }
                     else if (TutorialController.Instance.IsSecondMatch())
                     {
                         GameManager.Instance.SetState(eGameState.E_WT_TOURNMENT);
                         return;
                     }
                     GameManager.Instance.SetState(eGameState.E_TEAM_BUILDER, eGameState.E_WORLD_TOUR);
                     return;
                }
            }

            if (TutorialController.Instance.IsWorldTour())
            {
                TutorialController.Instance.SkipToTourTable();
            }
            GameManager.Instance.SetState(eGameState.E_WT_TOURNMENT);

        }
        else
        {
            Debug.Log("THE IS ON WORLD TOUR CLICK: CurrentTournament == null");

            // With no current tournament, a match within the last WorldTourZoneOpenTime minutes
            // (1440, a day) returns to the stored last zone if there is one; otherwise the World
            // Tour screen opens.
            if (Settings.Instance.WTLastMatchTime.AddMinutes(WorldTourZoneOpenTime) > Selravex.Utils.GlobalTimer.Now &&
                Globals.Instance.State.WorldTour.LastZone != null)
            {
                GameManager.Instance.SetState(eGameState.E_WT_ZONE, Globals.Instance.State.WorldTour.LastZone.ZoneType);
            }
            else
            {
                GameManager.Instance.SetState(eGameState.E_WORLD_TOUR);
            }
        }
    }
    public void OnReplaysClick()
    {
        ReplaysDialog.Show();
    }
    public void OnTrophiesClick()
    {
        HallOfFameDialog.Show();
    }

    /// <summary>
    /// Вызывается из MatchCentreDialog при смене ориентации экрана
    /// </summary>
    public void OnScreenResize()
    {
        // Each cell is half the container width after one gap, and each tile is one gap narrower
        // than its cell. For example, a 1033-wide container gives w = 500, so tiles are 467 wide
        // in 500-wide cells. Reposition then applies the new cell width to the children.
        var w = Mathf.RoundToInt((_container.width - matchTypeHorPad) / 2f);
        ImageItem item;
        var items = _matchTypeGrid.GetChildList();

        foreach (var itemTransform in items)
        {
            item = itemTransform.GetComponent<ImageItem>();
            item.Width = w - matchTypeHorPad;
        }
        _matchTypeGrid.cellWidth = w;
        _matchTypeGrid.Reposition();
    }
}
