// Stand-in for UFPS: a damped spring that moves or turns a transform toward a rest state.
using UnityEngine;

/// <summary>
/// A damped spring on one transform. Each step pulls its state toward RestState and writes it to
/// the transform as its mode says: local position or local euler angles, set (Position, Rotation)
/// or added on top of what other springs set this frame (the Additive modes).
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
		switch (m_Mode)
		{
			case UpdateMode.Position:
				m_Transform.localPosition = m_State;
				break;
			case UpdateMode.PositionAdditive:
				m_Transform.localPosition = m_Transform.localPosition + m_State;
				break;
			case UpdateMode.Rotation:
				m_Transform.localEulerAngles = m_State;
				break;
			case UpdateMode.RotationAdditive:
				m_Transform.localEulerAngles = m_Transform.localEulerAngles + m_State;
				break;
		}
	}
}
