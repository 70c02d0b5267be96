/*
 * Player camera that exposes mouse sensitivity as an OnValue_ property and releases the camera
 * lock target whenever the mouse moves.
 */
using UnityEngine;

namespace com.lanbenex.ufps
{
	public class FPSCamera : vp_FPCamera
	{
		#region property

		public Vector2 OnValue_MouseSensitivity
		{
			get { return this.MouseSensitivity; }
			set { this.MouseSensitivity = value; }
		}

		#endregion
		protected override void UpdateMouseLook()
		{
			base.UpdateMouseLook ();
			if (m_MouseMove != Vector2.zero) {
				FPSCameraLockTarget.Instance.Unlock();
			}
		}
	}
}
