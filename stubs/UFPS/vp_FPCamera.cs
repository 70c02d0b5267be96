// Stand-in for UFPS: the first-person camera (looking around, and shaking in an earthquake).
using UnityEngine;

/// <summary>
/// The player's camera. Each frame it turns by the look input handed in by vp_FPInputMobile
/// (times MouseSensitivity; pitch kept within +-90 degrees), shakes while the player's Earthquake
/// is active, and sets its rotation from Angle.
/// </summary>
public class vp_FPCamera : vp_Component
{
	public Vector2 MouseSensitivity = new Vector2(5, 5);

	/// <summary>
	/// This frame's turn (x: yaw, y: pitch up), after sensitivity.
	/// </summary>
	protected Vector2 m_MouseMove = Vector2.zero;

	/// <summary>
	/// Look input not yet used, gathered by the input component.
	/// </summary>
	internal Vector2 m_LookInput = Vector2.zero;

	float m_Pitch;
	float m_Yaw;
	Vector3 m_Quake = Vector3.zero;

	/// <summary>
	/// The view direction as (pitch, yaw) in degrees; set from euler angles, wrapped to -180..180.
	/// </summary>
	public Vector2 Angle
	{
		get { return new Vector2(m_Pitch, m_Yaw); }
		set
		{
			m_Pitch = Wrap(value.x);
			m_Yaw = Wrap(value.y);
		}
	}

	protected override void Awake()
	{
		base.Awake();
		Angle = Transform.eulerAngles;
	}

	protected virtual void Update()
	{
		UpdateMouseLook();
		float pitch = m_Pitch;
		float yaw = m_Yaw;
		vp_FPPlayerEventHandler player = EventHandler as vp_FPPlayerEventHandler;
		if (player != null && player.Earthquake.Active)
		{
			yaw += UnityEngine.Random.Range(-1f, 1f) * m_Quake.x;
			pitch += UnityEngine.Random.Range(-1f, 1f) * m_Quake.y;
		}
		Transform.rotation = Quaternion.Euler(pitch, yaw, 0);
	}

	/// <summary>
	/// Takes the gathered look input as this frame's turn and applies it to the angle.
	/// </summary>
	protected virtual void UpdateMouseLook()
	{
		m_MouseMove = new Vector2(m_LookInput.x * MouseSensitivity.x, m_LookInput.y * MouseSensitivity.y);
		m_LookInput = Vector2.zero;
		m_Yaw = Wrap(m_Yaw + m_MouseMove.x);
		m_Pitch = Mathf.Clamp(m_Pitch - m_MouseMove.y, -90, 90);
	}

	/// <summary>
	/// The earthquake's argument gives its strength in degrees (x, y) and its length in seconds (z).
	/// </summary>
	void OnStart_Earthquake()
	{
		vp_FPPlayerEventHandler player = (vp_FPPlayerEventHandler)EventHandler;
		m_Quake = player.Earthquake.Argument is Vector3 ? (Vector3)player.Earthquake.Argument : Vector3.zero;
		player.Earthquake.AutoDuration = m_Quake.z;
	}

	static float Wrap(float degrees)
	{
		degrees %= 360;
		if (degrees > 180)
			degrees -= 360;
		else if (degrees < -180)
			degrees += 360;
		return degrees;
	}
}
