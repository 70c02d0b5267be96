// Stand-in for HUD Text (HUDRoot): marks the UI object under which HUD markers are spawned.
using UnityEngine;

/// <summary>
/// The HUD root. <see cref="go"/> is the transform of the most recently awoken root; HUD markers
/// are spawned as its children.
/// </summary>
public class HUDRoot : MonoBehaviour
{
	public static Transform go;

	static HUDRoot()
	{
		Engine.Resetting += delegate
		{
			go = null;
		};
	}

	private void Awake()
	{
		go = transform;
	}
}
