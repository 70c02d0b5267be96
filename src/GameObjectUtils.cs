using UnityEngine;

/// <summary>
/// GameObject helpers: cloning prefabs and finding components by interface or up the hierarchy.
/// </summary>
public static class GameObjectUtils
{
	/// <summary>
	/// An active clone of the prefab, named as the prefab; null for no prefab.
	/// </summary>
	public static GameObject Instantiate(GameObject prefab)
	{
		if (prefab == null)
		{
			return null;
		}
		GameObject go = Object.Instantiate(prefab);
		go.name = prefab.name;
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// Every component on the object and its children that implements the interface T.
	/// </summary>
	public static T[] GetComponentsInChildrenWithInterface<T>(GameObject go, bool includeInactive) where T : class
	{
		return go.GetComponentsInChildren<T>(includeInactive);
	}

	/// <summary>
	/// The T on this object, else on the nearest parent that has one; null when none has.
	/// </summary>
	public static T GetFirstComponentUpward<T>(this GameObject go) where T : Component
	{
		return go.GetComponentInParent<T>();
	}
}
