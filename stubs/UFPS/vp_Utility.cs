// Stand-in for UFPS: layer numbers and small helpers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The layers UFPS uses, and setting a layer on an object.
/// </summary>
public static class vp_Layer
{
	public const int Default = 0;
	public const int LocalPlayer = 30;
	public const int Weapon = 31;

	/// <summary>
	/// Puts the object and everything below it, inactive too, on the layer (every caller passes
	/// <paramref name="recursive"/> true).
	/// </summary>
	public static void Set(GameObject obj, int layer, bool recursive)
	{
		if (obj == null)
			return;
		foreach (Transform t in obj.transform.GetComponentsInChildren<Transform>(true))
			t.gameObject.layer = layer;
	}
}

/// <summary>
/// Small helpers.
/// </summary>
public static class vp_Utility
{
	/// <summary>
	/// True when the object is active in the scene (itself and all its parents).
	/// </summary>
	public static bool IsActive(GameObject obj)
	{
		return obj != null && obj.activeInHierarchy;
	}

	/// <summary>
	/// A random element of the list; the default when the list is null or empty.
	/// </summary>
	public static T RandomObject<T>(List<T> list)
	{
		if (list == null || list.Count == 0)
			return default(T);
		return list[UnityEngine.Random.Range(0, list.Count)];
	}
}
