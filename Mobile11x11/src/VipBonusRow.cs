/*
 * Holds one Inspector-assigned label and exposes it read-only for filling in the row.
 */
using UnityEngine;
using Selravex.UI;

public class VipBonusRow : MonoBehaviour
{
	#region fields
	
	[SerializeField] private SelravexUILabel _label;
	
	#endregion

	#region properies

	public SelravexUILabel Label { get { return _label; } }

	#endregion
}
