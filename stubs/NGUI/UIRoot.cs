// Stand-in for NGUI: UIRoot.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The top of a UI hierarchy. It scales UI units to screen pixels by fitting the manual height to
/// the screen (NGUI's Constrained scaling).
/// </summary>
public class UIRoot : MonoBehaviour
{
	/// <summary>The enabled roots.</summary>
	public static readonly List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 720;

	/// <summary>UI units per screen pixel for the root above <paramref name="go"/> (1 without a root).</summary>
	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = go.transform.GetComponentInParent<UIRoot>();
		return root != null ? (float)root.manualHeight / Screen.height : 1f;
	}

	/// <summary>Sends a message to every object under every enabled root.</summary>
	public static void Broadcast(string funcName)
	{
		foreach (UIRoot root in list.ToArray())
		{
			if (root != null)
			{
				root.gameObject.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void OnEnable()
	{
		list.Add(this);
	}

	private void OnDisable()
	{
		list.Remove(this);
	}
}
