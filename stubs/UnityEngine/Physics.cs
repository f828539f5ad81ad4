// Stand-in for UnityEngine's ray casting (Ray, RaycastHit, Physics.Raycast, BoxCollider): rays
// from the camera hit the boxes of the active, enabled BoxColliders, the nearest first; there is
// no other physics.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 myDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			myDirection = direction.normalized;
		}

		public Vector3 origin { get; set; }

		public Vector3 direction
		{
			get => myDirection;
			set => myDirection = value.normalized;
		}

		public Vector3 GetPoint(float distance) => origin + myDirection * distance;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	/// <summary>A box in the object's local space, centred at center.</summary>
	public class BoxCollider : Collider
	{
		[SerializeField] private Vector3 myCenter;
		[SerializeField] private Vector3 mySize = Vector3.one;

		public Vector3 center
		{
			get => myCenter;
			set => myCenter = value;
		}

		public Vector3 size
		{
			get => mySize;
			set => mySize = value;
		}

		/// <summary>The distance along the ray to the box (slab test in local space), or -1 when it misses.</summary>
		internal float Intersect(Ray ray)
		{
			var origin = transform.InverseTransformPoint(ray.origin);
			var through = transform.InverseTransformPoint(ray.origin + ray.direction);
			var direction = through - origin;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (var i = 0; i < 3; i++)
			{
				var min = myCenter[i] - Math.Abs(mySize[i]) / 2f;
				var max = myCenter[i] + Math.Abs(mySize[i]) / 2f;
				if (Math.Abs(direction[i]) < 1e-9f)
				{
					if (origin[i] < min || origin[i] > max)
					{
						return -1f;
					}
					continue;
				}
				var t1 = (min - origin[i]) / direction[i];
				var t2 = (max - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0f)
			{
				return -1f;
			}
			// One unit of the local direction is one world unit along the ray.
			return Math.Max(near, 0f);
		}
	}

	public static class Physics
	{
		/// <summary>The nearest active, enabled BoxCollider that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default;
			var best = float.PositiveInfinity;
			foreach (var box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled)
				{
					continue;
				}
				var distance = box.Intersect(ray);
				if (distance >= 0f && distance <= maxDistance && distance < best)
				{
					best = distance;
					hitInfo = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = box };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
