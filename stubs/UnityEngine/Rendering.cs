// Stand-in for the Unity engine (UnityEngine): Renderer, Material, Camera, TextMesh, Sprite (no rendering happens).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps float shader properties by name (colours are not kept); nothing is drawn.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

		public Material(string contents)
		{
		}

		public Material(Material source)
		{
			name = source.name;
			m_floats = new Dictionary<string, float>(source.m_floats);
		}

		public void SetColor(string propertyName, Color color)
		{
		}

		public void SetFloat(string propertyName, float value)
		{
			m_floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			float f;
			return m_floats.TryGetValue(propertyName, out f) ? f : 0f;
		}
	}

	/// <summary>
	/// Holds materials. As in Unity, material/materials give this renderer its own copies on first use;
	/// setting sharedMaterials hands it shared ones again.
	/// </summary>
	public class Renderer : Component
	{
		Material[] m_materials = new Material[0];
		bool m_ownMaterials;

		public bool enabled = true;
		public bool useLightProbes;
		public Transform lightProbeAnchor;

		public Material[] sharedMaterials
		{
			set
			{
				m_materials = (Material[])value.Clone();
				m_ownMaterials = false;
			}
		}

		public Material material
		{
			get { return materials.Length > 0 ? m_materials[0] : null; }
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
		}
	}

	/// <summary>A camera: turns viewport points (0..1, z = distance ahead) into world points, perspective or orthographic.</summary>
	public class Camera : Behaviour
	{
		public float depth;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
			float w = h * Screen.width / Screen.height;
			Vector3 p = new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	/// <summary>3D text: keeps its text.</summary>
	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>A 2D image asset (no pixels here).</summary>
	public sealed class Sprite : Object
	{
	}
}
