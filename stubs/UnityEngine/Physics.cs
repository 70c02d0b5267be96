// Stand-in for the Unity engine (UnityEngine): colliders and ray tests (Physics, Ray, RaycastHit, Bounds, LayerMask).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An axis-aligned box.</summary>
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		/// <summary>Slab test: the distance along the ray to the box, if the ray meets it.</summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 a = min, b = max;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1E-12f)
				{
					if (o < a[i] || o > b[i])
						return false;
					continue;
				}
				float t1 = (a[i] - o) / d, t2 = (b[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (far < near || far < 0f)
				return false;
			distance = Math.Max(near, 0f);
			return true;
		}
	}

	/// <summary>An origin and a normalized direction.</summary>
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance)
		{
			return origin + direction * distance;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
	}

	/// <summary>A shape that rays can hit: its world bounds (subclasses) and the ray test.</summary>
	public class Collider : Component
	{
		public bool enabled = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>The distance along the ray to this collider and the surface normal there, if the ray hits it.</summary>
		internal virtual bool Hit(Ray ray, out float distance, out Vector3 normal)
		{
			Bounds b = bounds;
			normal = Vector3.zero;
			if (!b.IntersectRay(ray, out distance))
				return false;
			Vector3 local = ray.GetPoint(distance) - b.center;
			int axis = 0;
			float best = -1f;
			for (int i = 0; i < 3; i++)
			{
				float e = b.extents[i] > 0f ? Math.Abs(local[i]) / b.extents[i] : 0f;
				if (e > best)
				{
					best = e;
					axis = i;
				}
			}
			normal[axis] = Math.Sign(local[axis]);
			return true;
		}
	}

	/// <summary>A box collider: center and size in local space; its world bounds enclose the transformed box.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f)));
					for (int k = 0; k < 3; k++)
					{
						lo[k] = Math.Min(lo[k], corner[k]);
						hi[k] = Math.Max(hi[k], corner[k]);
					}
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
	}

	/// <summary>A sphere collider: center in local space, radius scaled by the largest world scale.</summary>
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius * 2f); }
		}

		internal override bool Hit(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float disc = b * b - (oc.sqrMagnitude - r * r);
			distance = 0f;
			normal = Vector3.zero;
			if (disc < 0f)
				return false;
			float s = Mathf.Sqrt(disc);
			distance = oc.sqrMagnitude <= r * r ? 0f : -b - s;
			if (distance < 0f)
				return false;
			normal = (ray.GetPoint(distance) - c).normalized;
			return true;
		}
	}

	/// <summary>Ray tests against the enabled colliders of live objects (box and sphere shapes), nearest hit first.</summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			Ray ray = new Ray(origin, direction);
			hitInfo = default(RaycastHit);
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				float d;
				Vector3 n;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Hit(ray, out d, out n) && d <= maxDistance && (!found || d < hitInfo.distance))
				{
					hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c };
					found = true;
				}
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
		}
	}

	/// <summary>Layers by name: Unity's built-in ones, then each new name gets the next free layer from 8 (the project's own layers).</summary>
	public struct LayerMask
	{
		static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			int i = s_names.IndexOf(layerName);
			if (i < 0 && s_names.Count < 32)
			{
				s_names.Add(layerName);
				i = s_names.Count - 1;
			}
			return i;
		}
	}
}
