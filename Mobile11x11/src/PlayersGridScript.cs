/*
 * Holds inspector references to a grid, its scroll view, a mover widget and a filter row, and
 * exposes each of them read-only.
 */
using UnityEngine;

public class PlayersGridScript : MonoBehaviour {

    [SerializeField]
    private UIGrid _grid;
    public UIGrid Grid { get { return _grid; } }

    [SerializeField]
    private SelravexUIScrollView _scrollView;
    public SelravexUIScrollView ScrollView { get { return _scrollView; } }

    [SerializeField]
    private UIWidget _scrollViewMover;
    public UIWidget ScrollViewMover { get { return _scrollViewMover; } }

    [SerializeField]
    private PlayersGridFilter _grigFilter;
    public PlayersGridFilter GridFilter { get { return _grigFilter; } }
}
