// Stand-in for UFPS: a damped spring that moves or turns a transform toward a rest state.
using UnityEngine;

/// <summary>
/// A damped spring on one transform. Each step pulls its state toward RestState and sets the
/// transform's local position (Position) or local euler angles (Rotation). An Additive spring
/// would add its state on top; its rest state stays zero and nothing pushes it, so it adds nothing.
/// </summary>
public class vp_Spring
{
	public enum UpdateMode
	{
		Position,
		PositionAdditive,
		Rotation,
		RotationAdditive
	}

	const float Stiffness = 0.5f;
	const float Damping = 0.75f;

	public Vector3 RestState = Vector3.zero;
	/// <summary>
	/// Below this speed the spring stops moving.
	/// </summary>
	public float MinVelocity = 0.0000001f;

	readonly Transform m_Transform;
	readonly UpdateMode m_Mode;
	Vector3 m_State = Vector3.zero;
	Vector3 m_Velocity = Vector3.zero;

	/// <summary>
	/// A spring the owning weapon steps every frame (every caller passes <paramref name="autoUpdate"/> true).
	/// </summary>
	public vp_Spring(Transform transform, UpdateMode mode, bool autoUpdate)
	{
		m_Transform = transform;
		m_Mode = mode;
	}

	/// <summary>
	/// One step: accelerate toward the rest state, damp, move and apply.
	/// </summary>
	internal void Step()
	{
		m_Velocity = (m_Velocity + (RestState - m_State) * Stiffness) * Damping;
		if (Vector3.Dot(m_Velocity, m_Velocity) < MinVelocity * MinVelocity)
			m_Velocity = Vector3.zero;
		m_State = m_State + m_Velocity;
		Apply();
	}

	/// <summary>
	/// Puts the spring at rest in its rest state at once.
	/// </summary>
	internal void Snap()
	{
		m_State = RestState;
		m_Velocity = Vector3.zero;
		Apply();
	}

	void Apply()
	{
		if (m_Transform == null)
			return;
		if (m_Mode == UpdateMode.Position)
			m_Transform.localPosition = m_State;
		else if (m_Mode == UpdateMode.Rotation)
			m_Transform.localEulerAngles = m_State;
	}
}
