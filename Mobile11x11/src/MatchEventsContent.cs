/*
 * Fills the match events grid with one EventRow per event, taking live events from the viewer's
 * DataController for a Match dialog and replay events from ReplayDataController otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Library11x11;
using Mobile11x11;
using ViewerReplay;

public class MatchEventsContent : MonoBehaviour
{
    [SerializeField] UIGrid _uiGrid = null;
	[SerializeField] SelravexUIScrollView _scrollView = null;

    public void Init(MatchStatisticDialog.DialogType type)
    {
        EventRow newRow;
        if (type == MatchStatisticDialog.DialogType.Match)
        {
            List<GameEvent> events = Viewer.DataController.Instance.GetAllGameEvents();

            // List.Reverse works in place, so rows are added in the opposite order to the one the
            // controller returns.
            events.Reverse();
            for (int i = 0; i < events.Count; i++)
            {
                GameEvent e = events[i];

				// The controller's added minutes for this minute become the row's stoppage-time
				// override.
				int additionalMinutesByMinute = Viewer.DataController.Instance.GetTotalAdditionalMinutesByMinute(e.Minute);

                // Live events need ShowEvent set to get a row; replay events always get one.
                if (e.ShowEvent == true)
                {
                    newRow = Selravex.SelravexUtils.AddChild<EventRow>(_uiGrid.gameObject, GlobalVars.MatchEventRowPath);
                    newRow.Init(e, additionalMinutesByMinute);
                }
            }
        }
        else
        {
            List<GameEventAtFrame> events = ReplayDataController.Instance.GetAllGameEvents();

            events.Reverse();
            for (int i = 0; i < events.Count; i++)
            {
                GameEventAtFrame e = events[i];

                int additionalMinutesByFrame = ReplayDataController.Instance.GetAdditionalMinutesByFrame(e.frame);

                newRow = Selravex.SelravexUtils.AddChild<EventRow>(_uiGrid.gameObject, GlobalVars.MatchEventRowPath);
                newRow.Init(e.gEvent, additionalMinutesByFrame);
            }
        }

        // Layout and scroll reset run once, after every row exists.
        _uiGrid.Reposition();
		_scrollView.ResetPosition();
    }
}
