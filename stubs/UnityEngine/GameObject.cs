// Stand-in for the Unity engine (UnityEngine): GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A scene object: a name, a layer, an active flag and a list of components, the first being its Transform.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		/// <summary>Last announced live state (active in the scene hierarchy, not an asset).</summary>
		internal bool m_on;
		/// <summary>Out of the scene: a registered asset or a clone being built. Only read on the root.</summary>
		internal bool m_asset;
		/// <summary>Kept across level loads (set on the root).</summary>
		internal bool m_keep;
		/// <summary>Being destroyed: no longer live.</summary>
		internal bool m_dying;

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_asset = asset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Engine.Objects.Add(this);
			Refresh();
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_activeSelf; } }

		/// <summary>True when this object and all its parents are active.</summary>
		public bool activeInHierarchy
		{
			get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy); }
		}

		public int layer { get; set; }

		/// <summary>Activates or deactivates the object: Awake/OnEnable or OnDisable run on the hierarchy whose state changes.</summary>
		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			m_activeSelf = value;
			Refresh();
		}

		/// <summary>Recomputes the live state and, when it changed, tells the components and the children.</summary>
		internal void Refresh()
		{
			Transform p = m_transform.m_parent;
			bool on = m_activeSelf && !m_dying && (p == null ? !m_asset : p.m_gameObject.m_on);
			if (on == m_on)
				return;
			m_on = on;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.m_destroyed && b.m_gameObject == this)
				{
					if (!on)
						b.StopAllCoroutines();
					b.SyncState();
				}
			}
			foreach (Transform child in m_transform.m_children.ToArray())
				child.m_gameObject.Refresh();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds a component (and those its RequireComponent attributes name); Awake and OnEnable run at once when the object is live.</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = AddRaw(componentType);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
				b.SyncState();
			return c;
		}

		internal Component AddRaw(Type componentType)
		{
			if (componentType == typeof(Transform))
				return m_transform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour)
				Engine.AddBehaviour((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>()
		{
			Component c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return null;
		}

		/// <summary>The first component whose class name is the given one.</summary>
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (c.GetType().Name == type && !c.m_destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			return Cast<T>(Collect(typeof(T), false, false, true, false));
		}

		public T GetComponentInChildren<T>()
		{
			Component c = GetComponentInChildren(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		/// <summary>Depth first over this object and its children; only active objects are searched.</summary>
		public Component GetComponentInChildren(Type type)
		{
			List<Component> l = Collect(type, true, false, false, true);
			return l.Count > 0 ? l[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Cast<T>(Collect(typeof(T), true, false, includeInactive, false));
		}

		/// <summary>This object and then its parents; an inactive object finds nothing.</summary>
		public T GetComponentInParent<T>()
		{
			List<Component> l = Collect(typeof(T), false, true, false, true);
			return l.Count > 0 ? (T)(object)l[0] : default(T);
		}

		static T[] Cast<T>(List<Component> l)
		{
			T[] a = new T[l.Count];
			for (int i = 0; i < a.Length; i++)
				a[i] = (T)(object)l[i];
			return a;
		}

		List<Component> Collect(Type type, bool children, bool parents, bool includeInactive, bool first)
		{
			List<Component> into = new List<Component>();
			if (parents)
			{
				if (includeInactive || activeInHierarchy)
					for (Transform t = m_transform; t != null && !(first && into.Count > 0); t = t.m_parent)
						t.m_gameObject.CollectOwn(type, into);
			}
			else if (children)
				CollectDown(type, includeInactive, first, into);
			else
				CollectOwn(type, into);
			return into;
		}

		void CollectOwn(Type type, List<Component> into)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					into.Add(c);
		}

		void CollectDown(Type type, bool includeInactive, bool first, List<Component> into)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			CollectOwn(type, into);
			foreach (Transform child in m_transform.m_children)
			{
				if (first && into.Count > 0)
					return;
				child.m_gameObject.CollectDown(type, includeInactive, first, into);
			}
		}

		public void SendMessage(string methodName, object value = null)
		{
			Engine.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, null, options, false);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, null, options, true);
		}

		/// <summary>An active object by name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects)
				if (go.m_on && go.name == name)
					return go;
			return null;
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
