/*
 * Holds the inspector-assigned grid, scroll view and scroll-area widget of the tournament grid
 * prefab, and exposes them read-only.
 */
using UnityEngine;

public class PVPTournamentGridScript : MonoBehaviour
{
  [SerializeField] private UIGrid _grid;
  [SerializeField] private SelravexUIScrollView _scrollView;
  [SerializeField] private UIWidget _scrollViewMover;

  public UIGrid Grid
  {
    get { return _grid; }
  }
  public SelravexUIScrollView ScrollView
  {
    get { return _scrollView; }
  }
  public UIWidget ScrollViewMover
  {
    get { return _scrollViewMover; }
  }

}
