// Stand-in for PoolManager (PathologicalGames): the spawn pools by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// The scene's spawn pools.
	/// </summary>
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	/// <summary>
	/// Spawn pools by name. Asking for a name without a live pool creates one: a GameObject of
	/// that name carrying a SpawnPool (a scene object, so a level load or engine reset removes it
	/// and the next use creates it again; an engine reset also forgets every pool).
	/// </summary>
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> m_Pools = new Dictionary<string, SpawnPool>();

		public SpawnPoolsDict()
		{
			Engine.Resetting += m_Pools.Clear;
		}

		public SpawnPool this[string key]
		{
			get
			{
				SpawnPool pool;
				if (!m_Pools.TryGetValue(key, out pool) || pool == null)
				{
					pool = new GameObject(key).AddComponent<SpawnPool>();
					m_Pools[key] = pool;
				}
				return pool;
			}
		}
	}
}
