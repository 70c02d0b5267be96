// Stand-in for NGUI: UICamera, the UI event system.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The UI event camera: its drag and click thresholds (pixels) and the touch being handled. The
/// host sets <see cref="currentTouch"/> before it delivers a touch event.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>A mouse button or finger: how far it moved since it went down.</summary>
	public class MouseOrTouch
	{
		public Vector2 totalDelta;
	}

	public static MouseOrTouch currentTouch;

	private static readonly List<UICamera> s_List = new List<UICamera>();

	public float mouseDragThreshold = 4f;
	public float mouseClickThreshold = 10f;
	public float touchDragThreshold = 40f;
	public float touchClickThreshold = 40f;

	/// <summary>The first enabled UI camera on an active object, or null when there is none.</summary>
	public static UICamera eventHandler
	{
		get
		{
			foreach (UICamera cam in s_List)
			{
				if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy)
				{
					return cam;
				}
			}
			return null;
		}
	}

	private void OnEnable()
	{
		s_List.Add(this);
	}

	private void OnDisable()
	{
		s_List.Remove(this);
	}
}
