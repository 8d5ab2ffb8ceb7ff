/*
 * After a half-second delay, and then every dtRaycast seconds, casts a ray from the camera toward
 * the ball and replaces curFadeObj with the FootballerPuppet components hit on fadeObjectLayer.
 * The loop runs until OnDestroy clears cast, and while ballTr is null it looks for the ball
 * instead of casting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Viewer;
using Library11x11;

public class PuppetFadeController : MonoBehaviour
{
	public LayerMask fadeObjectLayer;
	public Transform ballTr;
	public Transform cameraTransform;
	public float dtRaycast = 0.06f;

	List<FootballerPuppet> curFadeObj = new List<FootballerPuppet>();

	bool cast = true;
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		while (cast)
		{
			if(ballTr == null)
			{
				// If no object tagged "Ball" exists yet, waits and looks again on the next pass.
				GameObject ballObj = GameObject.FindWithTag("Ball");
				if (ballObj != null)
					ballTr = ballObj.transform;
				else
					yield return new WaitForSeconds(dtRaycast);
			}
			else
			{
				Vector3 dir = ballTr.position - cameraTransform.position;

				// The ray stops 0.5 units short of the ball, so a ball 10 units away is checked
				// over only 9.5 units.
				RaycastHit[] hitObj = Physics.RaycastAll(cameraTransform.position, dir, dir.magnitude - 0.5f, fadeObjectLayer);
				Debug.DrawRay(cameraTransform.position, dir, Color.red, dir.magnitude - 0.5f);

				List<FootballerPuppet> tempList = new List<FootballerPuppet>();
				foreach (RaycastHit h in hitObj)
				{
					FootballerPuppet player = h.transform.GetComponent<FootballerPuppet>();
					if (player != null)
						tempList.Add(player);
				}

				curFadeObj = tempList;

				yield return new WaitForSeconds(dtRaycast);
			}
		}
	}

	void OnDestroy()
	{
		cast = false;
	}
}
