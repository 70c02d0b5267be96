// Stand-in for UFPS: weapons (the held object with its springs and model).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A weapon of the player. Its springs hold it at PositionOffset/RotationOffset and are stepped
/// every frame. The weapon handler marks the current weapon wielded.
/// </summary>
public abstract class vp_Weapon : vp_Component
{
	public Vector3 PositionOffset = Vector3.zero;
	public Vector3 RotationOffset = Vector3.zero;

	protected internal bool m_Wielded;
	protected vp_Spring m_PositionSpring;
	protected vp_Spring m_RotationSpring;

	/// <summary>
	/// True while this is the handler's current weapon (the handler sets m_Wielded).
	/// </summary>
	public abstract bool Wielded { get; }

	/// <summary>
	/// The weapon's springs, in the order they are applied each frame.
	/// </summary>
	internal abstract vp_Spring[] Springs { get; }

	/// <summary>
	/// Puts every spring at rest in its rest state.
	/// </summary>
	public virtual void SnapSprings()
	{
		foreach (vp_Spring s in Springs)
			if (s != null)
				s.Snap();
	}

	/// <summary>
	/// The offsets become the rest states of the weapon's springs.
	/// </summary>
	public override void Refresh()
	{
		if (m_PositionSpring != null)
			m_PositionSpring.RestState = PositionOffset;
		if (m_RotationSpring != null)
			m_RotationSpring.RestState = RotationOffset;
	}

	protected virtual void Update()
	{
		foreach (vp_Spring s in Springs)
			if (s != null)
				s.Step();
	}
}

/// <summary>
/// A first-person weapon: a model cloned from WeaponPrefab under the weapon, pivot springs and
/// secondary (additive) springs, and the renderers that can be hidden.
/// </summary>
public abstract class vp_FPWeapon : vp_Weapon
{
	public GameObject WeaponPrefab;
	public Vector3 PositionPivot = Vector3.zero;
	public Vector3 RotationPivot = Vector3.zero;
	/// <summary>
	/// Depth scale of the model clone.
	/// </summary>
	public float RenderingZScale = 1f;

	protected vp_Spring m_PositionPivotSpring;
	protected vp_Spring m_PositionSpring2;
	protected vp_Spring m_RotationPivotSpring;
	protected vp_Spring m_RotationSpring2;
	/// <summary>
	/// The camera named "WeaponCamera" beside the weapon, if any.
	/// </summary>
	protected Camera m_WeaponCamera;
	protected GameObject m_WeaponGroup;
	protected Transform m_WeaponGroupTransform;
	protected GameObject m_WeaponModel;

	List<Renderer> m_Renderers = new List<Renderer>();
	bool m_Rendering = true;

	/// <summary>
	/// The renderers of the weapon model (collected by CacheRenderers).
	/// </summary>
	public List<Renderer> Renderers
	{
		get { return m_Renderers; }
	}

	/// <summary>
	/// Shows or hides the weapon model by enabling or disabling its renderers.
	/// </summary>
	public bool Rendering
	{
		set
		{
			m_Rendering = value;
			foreach (Renderer r in m_Renderers)
				if (r != null)
					r.enabled = value;
		}
	}

	internal override vp_Spring[] Springs
	{
		get
		{
			return new vp_Spring[] { m_PositionSpring, m_RotationSpring, m_PositionPivotSpring, m_RotationPivotSpring,
				m_PositionSpring2, m_RotationSpring2 };
		}
	}

	protected override void Awake()
	{
		base.Awake();
		m_Renderers = new List<Renderer>();
		Transform parent = Transform.parent;
		Transform weaponCamera = parent != null ? parent.FindChild("WeaponCamera") : null;
		if (weaponCamera != null)
			m_WeaponCamera = weaponCamera.GetComponent<Camera>();
	}

	/// <summary>
	/// The offsets and pivots become the rest states of the springs.
	/// </summary>
	public override void Refresh()
	{
		base.Refresh();
		if (m_PositionPivotSpring != null)
			m_PositionPivotSpring.RestState = PositionPivot;
		if (m_RotationPivotSpring != null)
			m_RotationPivotSpring.RestState = RotationPivot;
	}

	/// <summary>
	/// Makes m_WeaponModel (a clone of WeaponPrefab under this weapon, or the weapon's own object)
	/// and collects its renderers with CacheRenderers.
	/// </summary>
	public abstract void InstantiateWeaponModel();

	/// <summary>
	/// Collects the renderers of the model, inactive ones too, and applies Rendering to them.
	/// </summary>
	protected virtual void CacheRenderers()
	{
		m_Renderers.Clear();
		if (m_WeaponModel != null)
			m_Renderers.AddRange(m_WeaponModel.transform.GetComponentsInChildren<Renderer>(true));
		Rendering = m_Rendering;
	}
}
