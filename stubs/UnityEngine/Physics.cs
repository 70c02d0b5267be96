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

		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Contains(Vector3 point)
		{
			Vector3 a = min, b = max;
			return point.x >= a.x && point.x <= b.x && point.y >= a.y && point.y <= b.y && point.z >= a.z && point.z <= b.z;
		}

		public void Encapsulate(Vector3 point)
		{
			Vector3 a = Vector3.Min(min, point), b = Vector3.Max(max, point);
			center = (a + b) * 0.5f;
			extents = (b - a) * 0.5f;
		}

		public bool Intersects(Bounds bounds)
		{
			Vector3 a = min, b = max, c = bounds.min, d = bounds.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}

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

		public bool IntersectRay(Ray ray)
		{
			float d;
			return IntersectRay(ray, out d);
		}
	}

	/// <summary>An origin and a normalized direction.</summary>
	public struct Ray
	{
		Vector3 m_direction;
		public Vector3 origin;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			m_direction = direction.normalized;
		}

		public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }

		public Vector3 GetPoint(float distance)
		{
			return origin + m_direction * distance;
		}

		public override string ToString()
		{
			return "Origin: " + origin + ", Dir: " + m_direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	/// <summary>A shape that rays can hit. Subclasses give the world bounds and the ray test.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			float d;
			Vector3 n;
			if (!Hit(ray, out d, out n) || d > maxDistance)
				return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = this };
			return true;
		}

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
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
					b.Encapsulate(transform.TransformPoint(corner));
				}
				return b;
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
				return radius * Mathf.Max(Math.Abs(s.x), Mathf.Max(Math.Abs(s.y), Math.Abs(s.z)));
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
			distance = -b - s >= 0f ? -b - s : -b + s;
			if (distance < 0f)
				return false;
			if (oc.sqrMagnitude <= r * r)
				distance = 0f;
			normal = (ray.GetPoint(distance) - c).normalized;
			return true;
		}
	}

	/// <summary>Ray tests against the bounds of enabled colliders on live objects (box and sphere shapes).</summary>
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		/// <summary>Every hit along the ray within maxDistance, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				RaycastHit hit;
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out hit, maxDistance))
					hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(ray, maxDistance, layerMask).Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), maxDistance, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(start, end - start), out hitInfo, (end - start).magnitude, layerMask);
		}

		/// <summary>Enabled colliders whose bounds reach within radius of the position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Bounds b = c.bounds;
				Vector3 nearest = Vector3.Max(b.min, Vector3.Min(b.max, position));
				if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && (nearest - position).sqrMagnitude <= radius * radius)
					found.Add(c);
			}
			return found.ToArray();
		}
	}

	/// <summary>A set of layers as bits. Layer names: Unity's built-in ones, then each new name gets the next free layer from 8.</summary>
	public struct LayerMask
	{
		static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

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

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < s_names.Count ? s_names[layer] : "";
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0)
					mask |= 1 << l;
			}
			return mask;
		}
	}
}
