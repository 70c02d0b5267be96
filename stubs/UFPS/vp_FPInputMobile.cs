// Stand-in for UFPS: the player's touch input (mobile add-on).
using UnityEngine;

/// <summary>
/// The player's input: each frame the pointer's movement (Input.mousePosition, 0.1 per pixel)
/// becomes look input of the player's camera (the vp_FPCamera below the event handler above
/// this component).
/// </summary>
public class vp_FPInputMobile : MonoBehaviour
{
	const float LookPerPixel = 0.1f;

	vp_FPCamera m_Camera;
	Vector3 m_LastPointer;
	bool m_HasPointer;

	protected virtual void Update()
	{
		if (m_Camera == null)
		{
			vp_EventHandler handler = GetComponentInParent<vp_EventHandler>();
			m_Camera = handler != null ? handler.GetComponentInChildren<vp_FPCamera>() : GetComponentInChildren<vp_FPCamera>();
		}
		Vector3 pointer = Input.mousePosition;
		if (m_HasPointer && m_Camera != null)
			m_Camera.m_LookInput += new Vector2(pointer.x - m_LastPointer.x, pointer.y - m_LastPointer.y) * LookPerPixel;
		m_LastPointer = pointer;
		m_HasPointer = true;
	}
}
