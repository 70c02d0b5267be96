// Stand-in for PoolManager (PathologicalGames): a pool of reusable instances of prefabs.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// Spawning takes an idle (despawned) instance of the prefab or clones the prefab, places it,
	/// activates it and broadcasts OnSpawned into it. Despawning broadcasts OnDespawned, puts the
	/// instance back under the pool's object, deactivates it and keeps it for the next spawn.
	/// </summary>
	public sealed class SpawnPool : MonoBehaviour
	{
		readonly Dictionary<Transform, Transform> m_PrefabOf = new Dictionary<Transform, Transform>();
		readonly Dictionary<Transform, List<Transform>> m_Idle = new Dictionary<Transform, List<Transform>>();
		readonly List<Transform> m_Spawned = new List<Transform>();
		int m_Created;

		/// <summary>
		/// Spawns under the pool's object at this world position and rotation.
		/// </summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			Transform instance = Take(prefab, transform);
			instance.position = pos;
			instance.rotation = rot;
			return Activate(instance);
		}

		/// <summary>
		/// Spawns as a child of parent, at its origin.
		/// </summary>
		public Transform Spawn(Transform prefab, Transform parent)
		{
			Transform instance = Take(prefab, parent != null ? parent : transform);
			instance.localPosition = Vector3.zero;
			instance.localRotation = Quaternion.identity;
			return Activate(instance);
		}

		/// <summary>
		/// Spawns the particle system's object at this position and rotation and plays it.
		/// </summary>
		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
		{
			ParticleSystem particles = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
			particles.Play(true);
			return particles;
		}

		/// <summary>
		/// Returns a spawned instance to the pool; an instance this pool did not spawn is left
		/// alone with a warning.
		/// </summary>
		public void Despawn(Transform instance)
		{
			if (instance == null || !m_Spawned.Remove(instance))
			{
				Debug.LogWarning("SpawnPool " + name + ": " + (instance != null ? instance.name : "null") + " was not spawned by this pool", this);
				return;
			}
			instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.parent = transform;
			instance.gameObject.SetActive(false);
			Idle(m_PrefabOf[instance]).Add(instance);
		}

		/// <summary>
		/// Returns every spawned instance to the pool.
		/// </summary>
		public void DespawnAll()
		{
			foreach (Transform instance in m_Spawned.ToArray())
				if (instance != null)
					Despawn(instance);
			m_Spawned.Clear();
		}

		List<Transform> Idle(Transform prefab)
		{
			List<Transform> idle;
			if (!m_Idle.TryGetValue(prefab, out idle))
				m_Idle[prefab] = idle = new List<Transform>();
			return idle;
		}

		/// <summary>
		/// An idle instance of the prefab, or a new clone named after it, put under parent.
		/// </summary>
		Transform Take(Transform prefab, Transform parent)
		{
			List<Transform> idle = Idle(prefab);
			Transform instance = null;
			while (instance == null && idle.Count > 0)
			{
				instance = idle[idle.Count - 1];
				idle.RemoveAt(idle.Count - 1);
			}
			if (instance == null)
			{
				instance = (Transform)Instantiate(prefab);
				instance.name = prefab.name + (++m_Created).ToString("000");
				m_PrefabOf[instance] = prefab;
			}
			instance.parent = parent;
			return instance;
		}

		Transform Activate(Transform instance)
		{
			m_Spawned.Add(instance);
			instance.gameObject.SetActive(true);
			instance.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return instance;
		}
	}
}
