/*
 * Holds the serialized links from the table scaffold prefab to its UITable, scroll view and mover
 * widget, which BaseTable reaches through the read-only properties.
 */
using UnityEngine;
using Selravex;

public class BaseTableScript : MonoBehaviour
{
	[SerializeField]
	private UITable _table;
	[SerializeField]
	private SelravexUIScrollView _scrollView;
	[SerializeField]
	private UIWidget _scrollViewMover;

	public UITable Table { get { return _table; } }
	public SelravexUIScrollView ScrollView { get { return _scrollView; } }
	public UIWidget ScrollViewMover { get { return _scrollViewMover; } }
}
