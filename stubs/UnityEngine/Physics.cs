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
	}

	public struct RaycastHit
	{
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	/// <summary>A shape that rays can hit, by its world bounds (given by subclasses).</summary>
	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }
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

	/// <summary>Ray tests against the colliders of live objects (box shapes), nearest hit first.</summary>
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
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.IntersectRay(ray, out d) && d <= maxDistance && (!found || d < hitInfo.distance))
				{
					hitInfo = new RaycastHit { distance = d, collider = c };
					found = true;
				}
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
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
