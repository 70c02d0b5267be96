// Stand-in for the Unity engine (UnityEngine): Renderer, Material, Camera, TextMesh, Sprite (no rendering happens).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Named shader properties; nothing is drawn.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

		public Material(string contents)
		{
			name = "";
		}

		public Material(Material source)
		{
			name = source.name;
			m_colors = new Dictionary<string, Color>(source.m_colors);
			m_floats = new Dictionary<string, float>(source.m_floats);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
		public void SetFloat(string propertyName, float value) { m_floats[propertyName] = value; }
		public void SetInt(string propertyName, int value) { m_floats[propertyName] = value; }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }

		public Color GetColor(string propertyName)
		{
			Color c;
			return m_colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return m_floats.TryGetValue(propertyName, out f) ? f : 0f;
		}

		public bool HasProperty(string propertyName)
		{
			return m_colors.ContainsKey(propertyName) || m_floats.ContainsKey(propertyName);
		}
	}

	/// <summary>
	/// Holds materials. As in Unity, material/materials give this renderer its own copies on first use;
	/// sharedMaterial(s) are the shared ones.
	/// </summary>
	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		bool m_ownMaterials;

		public bool enabled = true;
		public bool useLightProbes;
		public Transform lightProbeAnchor;
		public bool castShadows;
		public bool receiveShadows;
		public int sortingOrder;

		public bool isVisible { get { return false; } }

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { m_materials = new[] { value }; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_materials.Clone(); }
			set { m_materials = (Material[])value.Clone(); m_ownMaterials = false; }
		}

		public Material material
		{
			get { return materials.Length > 0 ? m_materials[0] : null; }
			set { m_materials = new[] { value }; m_ownMaterials = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!m_ownMaterials)
				{
					for (int i = 0; i < m_materials.Length; i++)
						if (m_materials[i] != null)
							m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" };
					m_ownMaterials = true;
				}
				return (Material[])m_materials.Clone();
			}
			set { m_materials = (Material[])value.Clone(); m_ownMaterials = true; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	/// <summary>A camera: projection between world, viewport (0..1) and screen (pixels) space.</summary>
	public class Camera : Behaviour
	{
		public float depth;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		/// <summary>The first enabled camera tagged "MainCamera" on a live object.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get { return System.Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled); }
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		float HalfHeight(float z)
		{
			return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(p.z);
			if (h == 0f)
				return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(0.5f + p.x / (2f * h * aspect), 0.5f + p.y / (2f * h), p.z);
		}

		/// <summary>The world point at viewport (x, y) and distance z in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 p = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * p;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
			return new Ray(near, far - near);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	/// <summary>3D text: keeps its text and looks.</summary>
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor;
	}

	/// <summary>A 2D image asset (no pixels here).</summary>
	public sealed class Sprite : Object
	{
	}
}
