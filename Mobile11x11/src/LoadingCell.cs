/*
 * Spins the loading cell by -30 degrees about z every 0.04 seconds while it is enabled.
 */
using UnityEngine;
using System.Collections;

public class LoadingCell : MonoBehaviour {
	private Transform _tr;
	
	void OnEnable()
	{
		_tr = gameObject.transform;

		StopAllCoroutines();
		StartCoroutine(Rotate());
	}
	
	IEnumerator Rotate()
	{
		while(true)
		{
			yield return new WaitForSeconds(.04f);
			_tr.Rotate(0, 0, -30);
		}
	}
}
