// Stand-in for the Unity engine (UnityEngine): Resources, TextAsset, ScriptableObject.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Loads assets by path: one the host registered (Engine.RegisterResource), else a TextAsset read from
	/// Resources/&lt;path&gt;.csv in the program's folder, else null.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Engine.GetResource(path);
			if (asset != null)
			{
				if (systemTypeInstance.IsInstanceOfType(asset))
					return asset;
				GameObject go = asset as GameObject;
				return go != null && typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : null;
			}
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
			return File.Exists(file) ? new TextAsset(File.ReadAllBytes(file)) : null;
		}
	}

	/// <summary>A text file asset.</summary>
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		internal TextAsset(byte[] bytes)
		{
			m_bytes = bytes;
		}

		public string text { get { return new StreamReader(new MemoryStream(m_bytes), true).ReadToEnd(); } }
	}

	/// <summary>A data asset that is not attached to a GameObject.</summary>
	public class ScriptableObject : Object
	{
	}
}
