/*
 * Moves the local position along a circular arc from From to To, centred where Utils.Center puts
 * it for AngleSector. UpdateData computes the centre, radius and end angles; OnUpdate lerps the
 * angle and maps it to x and y, with z set to 0.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/CirclePosition")]
public class TweenCirclePosition : UITweener 
{
	[Range(0, 360)]
	public float AngleSector = 180;

	public Vector3 From;
	public Vector3 To;
	/// <summary>
	/// NaN means the arc is not computed yet, so the first OnUpdate builds it from the serialized
	/// From and To.
	/// </summary>
	Vector3 _center = new Vector2(float.NaN, float.NaN);

	float _radius = 0;
	float _fromA;
	float _toA;

	Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if(float.IsNaN(_center.x) || float.IsNaN(_center.y))
		{
			UpdateData(From, To);
		}

		// Both angles come from Atan2; UpdateData shifts the end angle so the lerp
		// follows the arc whose size matches AngleSector, even across the wrap point.
		float a = Mathf.Lerp(_fromA, _toA, factor);
		float x = _center.x + _radius * Mathf.Cos(a);
		float y = _center.y + _radius * Mathf.Sin(a);
		cachedTransform.localPosition = new Vector2(x, y);
	}

	static public TweenCirclePosition Begin(GameObject go, float duration, Vector3 from, Vector3 to, float angle)
	{
		TweenCirclePosition comp = Begin<TweenCirclePosition>(go, duration);
		// Must be set before UpdateData, which reads AngleSector to place the centre.
		comp.AngleSector = angle;
		comp.UpdateData(from, to);
		if(duration <= 0)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public void UpdateData(Vector3 from, Vector3 to)
	{
		From = from;
		To = to;
		_center = Utils.Center(From, To, AngleSector);

		_radius = (_center - From).magnitude;
		_fromA = Mathf.Atan2(from.y - _center.y, from.x - _center.x);
		_toA = Mathf.Atan2(to.y - _center.y, to.x - _center.x);
		float sweep = Mathf.Abs(_toA - _fromA) * Mathf.Rad2Deg;
		// Picks the way round that matches AngleSector. From 170° to -170° is a raw 340°. With
		// AngleSector 20, 340 is nearer to 360-20, so _toA becomes 190° and the lerp sweeps 20°.
		if(Mathf.Abs(sweep - (360f - AngleSector)) < Mathf.Abs(sweep - AngleSector)) _toA -= Mathf.Sign(_toA - _fromA) * 2f * Mathf.PI;
	}
}
