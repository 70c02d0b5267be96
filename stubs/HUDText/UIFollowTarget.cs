// Stand-in for HUD Text (UIFollowTarget): keeps a HUD marker on the object it follows.
using UnityEngine;

/// <summary>
/// Moves this HUD marker onto its target every frame. There is no renderer, so no camera
/// projection: the marker takes the target's world position.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	private void LateUpdate()
	{
		if (target != null)
			transform.position = target.position;
	}
}
