using System.Collections.Generic;
using UnityEngine;

namespace Viewer
{
	/// <summary>
	/// The match camera: with no camera keys it follows the ball across the field. It holds the
	/// camera keys over the match timeline (a place at a frame, and how the camera travels on from
	/// it) that the replay's key markers change, delete and seek to.
	/// </summary>
	public class CameraManager : MonoBehaviourSingleton<CameraManager>
	{
		public enum eAnimationCameraKeyType
		{
			Liner,
			Teleport,
			Curve
		}

		private class CameraKey
		{
			public eAnimationCameraKeyType Type;
			public Vector3 Position;
			public Quaternion Rotation;
		}

		private readonly Dictionary<int, CameraKey> _keys = new Dictionary<int, CameraKey>();

		public CameraManager() : base(false)
		{
		}

		public Transform Ball { get; set; }

		public void Delete(int frameKey)
		{
			_keys.Remove(frameKey);
		}

		/// <summary>
		/// A frame with no key gets one at the camera's present place.
		/// </summary>
		public void UpdateKeyType(int frameKey, eAnimationCameraKeyType type)
		{
			CameraKey key;
			if (!_keys.TryGetValue(frameKey, out key))
			{
				Transform cam = CameraTransform;
				key = new CameraKey();
				if (cam != null)
				{
					key.Position = cam.position;
					key.Rotation = cam.rotation;
				}
				_keys[frameKey] = key;
			}
			key.Type = type;
		}

		/// <summary>
		/// Puts the camera where the key at frameKey holds it; nothing happens for a frame with no key.
		/// </summary>
		public void UpdateCameraTransform(int frameKey)
		{
			CameraKey key;
			Transform cam = CameraTransform;
			if (cam != null && _keys.TryGetValue(frameKey, out key))
			{
				cam.position = key.Position;
				cam.rotation = key.Rotation;
			}
		}

		private Transform CameraTransform
		{
			get { return Camera.main != null ? Camera.main.transform : null; }
		}

		private void LateUpdate()
		{
			Transform cam = CameraTransform;
			if (Ball != null && cam != null && _keys.Count == 0)
			{
				cam.position = new Vector3(Ball.position.x, Ball.position.y, cam.position.z);
			}
		}
	}
}
