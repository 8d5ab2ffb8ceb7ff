/*
 * Keeps a sprite on the ground under a target by copying the target's x and z each frame at height
 * 0.01. It can also fade the sprite as the target rises.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	[SerializeField]
	private Transform _target;
	public Transform _transform;
	public bool alfaByTargetHeight = false;
	private SpriteRenderer _sprite;
	private Color _oldColor;

	public Transform SetTarget {
		set{
			_target = value;
		}
	}

	void Start(){
		if(!_target)
		{
			Debug.LogWarning("Object " + this.name + " dont have target!!! ");
			// Destroy removes only this component, and not until later in the frame, so the rest
			// of Start still runs.
			Destroy(this);
		}
		_transform = transform;
		_sprite = GetComponent<SpriteRenderer>();
		_oldColor = _sprite.color;
	}

	void Update () {
		UpdatePosition();
		if (alfaByTargetHeight) {
			// Alpha is 1 at y=0, 0.5 at y=9 and 0 at y=18 or above; negative heights clamp to 1.
			var height = Mathf.Clamp01(1-_target.position.y/18f);
			_sprite.color = new Color(_oldColor.r, _oldColor.g, _oldColor.b, height);
		}

	}

	public void UpdatePosition()
	{
		_transform.position = new Vector3(_target.position.x, 0.01f, _target.position.z);
	}
}
