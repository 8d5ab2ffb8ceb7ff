/*
 * Exposes the stadium's field renderer, set in the Inspector, for texture swapping.
 */
using UnityEngine;

public class ViewerStadium : MonoBehaviour
{
	#region fields
	
	[SerializeField] private MeshRenderer _fieldMR;
	
	#endregion

	#region properies

	public MeshRenderer FieldMR{get{ return _fieldMR; }}

	#endregion
}
