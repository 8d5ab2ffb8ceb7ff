/*
 * Builds the hall-of-fame shelf when it starts: one cell per configured tournament goes into the
 * grid, and the decorative stripe rows are sized from the tournament count. If any tournament has
 * been won, the scroll view then springs toward that cell. The cell's position is read from its
 * transform, so the scroll is put off to the end of the frame instead of running inside Start.
 */
using System.Collections;
using System.Collections.Generic;
using Mobile11x11;
using Selravex;
using UnityEngine;

public class HallOfFameContent : MonoBehaviour
{
    [SerializeField]
    private UIScrollView _scrollView;
    [SerializeField]
    private UIGrid _grid;
    [SerializeField]
    private UIGrid _shelfStripesGrid;
    [SerializeField]
    private UIGrid _smallStripesGrid;
    [SerializeField]
    private GameObject _shelfStripe;
    [SerializeField]
    private GameObject _smallStripe;

    private void Start()
	{
        List<PvPTournamentParamItem> tours = Globals.Instance.Parms.PvPTournamentParams.PvpTourItems;
        // Holds the last won tournament in list order, since each later won cell overwrites it; it
        // stays null when nothing was won.
        HallOfFameCell wonCell = null;
        foreach (PvPTournamentParamItem tour in tours)
        {
            int wonCount = Globals.Instance.State.PvPTournamentManager.GetWonCountById(tour.id);
            HallOfFameCell cell = SelravexUtils.AddChild<HallOfFameCell>(_grid.gameObject, GlobalVars.HallOfFameCellPath);
            cell.Init(tour);
            if (wonCount > 0)
            {
                wonCell = cell;
            }
        }

        CreateStripes(tours.Count);

        if (wonCell != null)
        {
            StartCoroutine(TweenScrollToObjectCoroutine(wonCell.gameObject));
        }
    }

    private IEnumerator TweenScrollToObjectCoroutine(GameObject go)
    {
        // Waits until the end of the current frame, so the cell position is read after Start has
        // finished adding every child.
        yield return new WaitForEndOfFrame();
        TweenScrollToObject(go);
    }

    private void TweenScrollToObject(GameObject go)
    {
        float xPos = go.transform.localPosition.x;
        // Assumes two rows: for example, 9 cells of width 200 span ceil(4.5) = 5 columns, which is
        // 1000 wide.
        float gridWidth = Mathf.CeilToInt(_grid.GetChildList().Count / 2f) * _grid.cellWidth;
        // This offset would centre the cell in the panel; a 600-wide panel gives 300 - 100 = 200.
        float dx = _scrollView.panel.width / 2f - _grid.cellWidth / 2f;
        float scrollToPos = xPos - dx;
        // A cell left of the centring point needs no scroll, so the view stays where it is.
        if (scrollToPos < 0)
        {
            return;
        }

        // Continuing the example, a cell at x 800 gives 600, which is clamped to 1000 - 600 = 400,
        // so the scroll view springs to x -400 with strength 10.
        float maxOffset = gridWidth - _scrollView.panel.width;
        scrollToPos = Mathf.Clamp(scrollToPos, 0, maxOffset);
        Vector3 localPos = new Vector3(-scrollToPos, 0, 0);

        SpringPosition.Begin(_scrollView.gameObject, localPos, 10f);
    }

    private void CreateStripes(int toursCount)
    {
        // Integer division: 14 tournaments give 56/7 - 1 = 7 shelf stripes and 140/9 - 1 = 14
        // small stripes. With 0 or 1 tournaments the count is -1 and the loop adds nothing.
        int shelfStripesCount = toursCount * 4 / 7 - 1;
        for (int i = 0; i < shelfStripesCount; i++)
        {
            GameObject stripe = Instantiate(_shelfStripe) as GameObject;
            // Setting the parent directly keeps the world transform, so the local scale is reset
            // to one afterwards.
            stripe.gameObject.transform.parent = _shelfStripesGrid.transform;
            stripe.gameObject.transform.localScale = Vector3.one;
        }
        // Reposition lays out the new stripes in grid order; the same is done for the small
        // stripes below.
        _shelfStripesGrid.Reposition();

        int smallStripesCount = toursCount * 10 / 9 - 1;
        for (int i = 0; i < smallStripesCount; i++)
        {
            GameObject stripe = Instantiate(_smallStripe) as GameObject;
            stripe.gameObject.transform.parent = _smallStripesGrid.transform;
            stripe.gameObject.transform.localScale = Vector3.one;
        }
        _smallStripesGrid.Reposition();
    }
}
