/*
 * Copies the main camera's rotation onto this object in every LateUpdate.
 */
using UnityEngine;

namespace Viewer
{
	public class loockAtMainCamera : MonoBehaviour {
		Transform mTransform;
		Transform cameraTransform;
		[SerializeField] private float speed = 8f;

		void Start () {
			mTransform= transform;
			cameraTransform = Camera.main.transform;
		}
		
		void LateUpdate () {
			mTransform.rotation = cameraTransform.rotation;
		}
	}
}
