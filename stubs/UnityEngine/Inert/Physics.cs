// Stand-in for UnityEngine.Collider, BoxCollider, MeshCollider, RaycastHit and Physics (Unity 5). Unity is a host
// that is not rebuilt: a plain stand-in. No body moves; colliders keep their shape, and ray casts test the rays
// against the enabled box colliders of active objects (the UI finds what a touch hits through them).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		// Distance along the ray to the collider's surface; false where the ray misses it.
		internal virtual bool Raycast(Ray ray, float maxDistance, out float distance)
		{
			distance = 0f;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }

		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Raycast(Ray ray, float maxDistance, out float distance)
		{
			return RaycastBox(transform, center, size, ray, maxDistance, out distance);
		}

		internal static bool RaycastBox(Transform transform, Vector3 center, Vector3 size, Ray ray, float maxDistance, out float distance)
		{
			// The ray in the box's local space: the same parameter t is the world distance along it.
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 lo = center - size * 0.5f;
			Vector3 hi = center + size * 0.5f;
			Vector3 scale = transform.lossyScale;
			if (scale.x * scale.y * scale.z == 0f)
			{
				// A box flat on an axis (its object scaled to nothing there, as flat UI often is) has no local
				// space: its bounds in the world stand for it.
				Vector3 a = transform.TransformPoint(lo), b = transform.TransformPoint(hi);
				lo = new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
				hi = new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
				o = ray.origin;
				d = ray.direction;
			}
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0f;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
				float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				float la = axis == 0 ? lo.x : axis == 1 ? lo.y : lo.z;
				float ha = axis == 0 ? hi.x : axis == 1 ? hi.y : hi.z;
				if (Mathf.Abs(da) < 1E-07f)
				{
					if (oa < la || oa > ha)
						return false;
					continue;
				}
				float t1 = (la - oa) / da, t2 = (ha - oa) / da;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			// A ray that starts inside the box does not hit it, as in Unity.
			if (near > far || near < 0f || near > maxDistance)
				return false;
			distance = near;
			return true;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }

		// The stand-in's meshes hold no vertices: the collider stands as the unit box around its object.
		internal override bool Raycast(Ray ray, float maxDistance, out float distance)
		{
			return BoxCollider.RaycastBox(transform, Vector3.zero, Vector3.one, ray, maxDistance, out distance);
		}
	}

	public struct RaycastHit
	{
		Collider _collider;

		internal RaycastHit(Collider collider, Vector3 point, float distance)
		{
			_collider = collider;
			this.point = point;
			this.distance = distance;
		}

		public Collider collider { get { return _collider; } }

		public Transform transform { get { return _collider != null ? _collider.transform : null; } }

		public Vector3 point { get; set; }

		public float distance { get; set; }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				float distance;
				if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0
					&& c.Raycast(ray, maxDistance, out distance))
					hits.Add(new RaycastHit(c, ray.GetPoint(distance), distance));
			}
			return hits.ToArray();
		}
	}
}
