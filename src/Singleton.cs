using UnityEngine;

/// <summary>
/// One shared component of type T: the scene's T when there is one, else a new GameObject named
/// after T carrying it, kept across scene loads.
/// </summary>
public static class Singleton<T> where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance tests false, so a new one is looked up or made.
			if (!instance)
			{
				instance = (T)Object.FindObjectOfType(typeof(T));
				if (!instance)
				{
					GameObject go = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
