using System.Collections.Generic;
using UnityEngine;

namespace com.lanbenex.fps.AI.Weapons
{
	/// <summary>
	/// A pool of instances of one prefab. It creates <c>initialSize</c> inactive instances up front
	/// and more on demand up to <c>maxSize</c>; <see cref="Get"/> hands out an inactive instance and
	/// <see cref="Return"/> takes it back.
	/// </summary>
	public class ResourceCache
	{
		private readonly GameObject m_Prefab;
		private readonly int m_MaxSize;
		private readonly Transform m_Parent;
		private readonly List<GameObject> m_All = new List<GameObject>();
		private readonly Stack<GameObject> m_Free = new Stack<GameObject>();

		/// <summary>
		/// Loads the prefab from Resources by path; a missing prefab gives an empty cache.
		/// </summary>
		public ResourceCache(string prefab, int initialSize, int maxSize, Transform parentTransform = null)
			: this(Resources.Load<GameObject>(prefab), initialSize, maxSize, parentTransform)
		{
			if (m_Prefab == null)
			{
				DEBUG.LogWarning("ResourceCache: no prefab at Resources path " + prefab);
			}
		}

		public ResourceCache(GameObject prefab, int initialSize, int maxSize, Transform parentTransform = null)
		{
			m_Prefab = prefab;
			m_MaxSize = System.Math.Max(maxSize, initialSize);
			m_Parent = parentTransform;

			for (int i = 0; i < initialSize && m_Prefab != null; i++)
			{
				m_Free.Push(Create());
			}
		}

		/// <summary>
		/// An inactive instance, or null when all are in use and the cache is full (or has no prefab).
		/// Instances destroyed by others are dropped from the cache.
		/// </summary>
		public GameObject Get()
		{
			while (m_Free.Count > 0)
			{
				GameObject instance = m_Free.Pop();
				if (instance != null)
				{
					return instance;
				}
			}

			m_All.RemoveAll(o => o == null);
			if (m_Prefab != null && m_All.Count < m_MaxSize)
			{
				return Create();
			}
			return null;
		}

		/// <summary>
		/// Takes back an instance of this cache: it is deactivated and handed out again later.
		/// Objects that did not come from this cache, and second returns, are ignored.
		/// </summary>
		public void Return(GameObject instance)
		{
			if (instance == null || !m_All.Contains(instance) || m_Free.Contains(instance))
			{
				return;
			}
			instance.SetActive(false);
			if (m_Parent != null)
			{
				instance.transform.parent = m_Parent;
			}
			m_Free.Push(instance);
		}

		private GameObject Create()
		{
			GameObject instance = Object.Instantiate(m_Prefab);
			instance.name = m_Prefab.name;
			instance.SetActive(false);
			if (m_Parent != null)
			{
				instance.transform.parent = m_Parent;
			}
			m_All.Add(instance);
			return instance;
		}
	}
}
