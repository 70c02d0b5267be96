// Stand-in for the Unity engine (UnityEngine): the host side that runs frames, scenes and resources.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's main loop, driven by the host (the example and the tests): it ticks frames, resets the
	/// scene, and holds the registered scenes and resources.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Object> s_destroy = new List<Object>();
		static readonly List<KeyValuePair<string, Action>> s_scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, Object> s_resources = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly List<string> s_log = new List<string>();
		/// <summary>Number of end-of-frame phases run so far.</summary>
		internal static int s_endCount;

		/// <summary>Raised by Reset, after the scene is emptied: other stand-ins clear their static state here.</summary>
		public static event Action Resetting;

		/// <summary>Every Debug line as printed since the last Reset.</summary>
		public static List<string> Log { get { return s_log; } }

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>
		/// Runs one frame: level loading, Start for new components, Update, coroutines, LateUpdate,
		/// end-of-frame coroutines, then the destroys queued so far.
		/// </summary>
		public static void Tick(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			Application.StepLoading();
			foreach (MonoBehaviour b in s_behaviours.ToArray())
			{
				if (b.m_on && !b.m_started && !b.m_destroyed)
				{
					b.m_started = true;
					Call(b, "Start");
				}
			}
			SendToAll("Update", null, true);
			RunCoroutines(false);
			SendToAll("LateUpdate", null, true);
			s_endCount++;
			RunCoroutines(true);
			Object[] queued = s_destroy.ToArray();
			s_destroy.Clear();
			foreach (Object d in queued)
				DestroyNow(d);
			s_behaviours.RemoveAll(b => b.m_destroyed);
			Input.EndFrame();
		}

		/// <summary>
		/// Destroys every object, forgets scenes, resources, coroutines and pending loads, resets time, input
		/// and screen, raises Resetting, then clears the log. PlayerPrefs keep their values.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray())
				if (go.m_transform.m_parent == null)
					DestroyNow(go);
			Objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroy.Clear();
			s_scenes.Clear();
			s_resources.Clear();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			QuitRequested = false;
			if (Resetting != null)
				Resetting();
			s_log.Clear();
		}

		/// <summary>Registers a scene: its index is the order of registration (from 0); the builder creates its objects.</summary>
		public static void RegisterScene(string name, Action builder)
		{
			int i = s_scenes.FindIndex(s => s.Key == name);
			if (i >= 0)
				s_scenes[i] = new KeyValuePair<string, Action>(name, builder);
			else
				s_scenes.Add(new KeyValuePair<string, Action>(name, builder));
		}

		/// <summary>
		/// Registers an asset for Resources.Load. A GameObject becomes a prefab: it leaves the scene (no more
		/// messages, not found by Find) and is only cloned. Build it inactive to keep Awake off the prefab itself.
		/// </summary>
		public static void RegisterResource(string path, Object asset)
		{
			s_resources[path] = asset;
			GameObject go = asset as GameObject;
			if (go != null)
			{
				go.m_transform.root.m_gameObject.m_asset = true;
				Silence(go.m_transform.root.m_gameObject);
			}
		}

		static void Silence(GameObject go)
		{
			go.m_on = false;
			foreach (Component c in go.m_components)
			{
				if (c is MonoBehaviour)
				{
					((MonoBehaviour)c).m_on = false;
					StopCoroutines((MonoBehaviour)c);
				}
			}
			foreach (Transform t in go.m_transform.m_children)
				Silence(t.m_gameObject);
		}

		/// <summary>Sends OnApplicationPause(paused) to every enabled behaviour of live objects.</summary>
		public static void SendApplicationPause(bool paused)
		{
			SendToAll("OnApplicationPause", paused);
		}

		internal static Object GetResource(string path)
		{
			Object o;
			return s_resources.TryGetValue(path, out o) && o ? o : null;
		}

		internal static int SceneIndex(string name)
		{
			int i = s_scenes.FindIndex(s => s.Key == name);
			if (i < 0)
			{
				s_scenes.Add(new KeyValuePair<string, Action>(name, null));
				i = s_scenes.Count - 1;
			}
			return i;
		}

		/// <summary>Replaces the scene: destroys the objects not kept by DontDestroyOnLoad, runs the builder, sends OnLevelWasLoaded.</summary>
		internal static void LoadScene(int index)
		{
			foreach (GameObject go in Objects.ToArray())
				if (go.m_transform.m_parent == null && !go.m_keep && !go.m_asset)
					DestroyNow(go);
			Application.loadedLevelName = s_scenes[index].Key;
			if (s_scenes[index].Value != null)
				s_scenes[index].Value();
			SendToAll("OnLevelWasLoaded", index);
		}

		/// <summary>Sends the message to every enabled behaviour of live objects (only started ones when asked).</summary>
		internal static void SendToAll(string message, object arg = null, bool startedOnly = false)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_on && !b.m_destroyed && (b.m_started || !startedOnly))
					Call(b, message, arg);
		}

		internal static void AddBehaviour(MonoBehaviour b)
		{
			s_behaviours.Add(b);
		}

		// ---- messages

		/// <summary>The instance methods of that name with at most one parameter, most derived first, up to MonoBehaviour.</summary>
		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			if (s_methods.TryGetValue((type, name), out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1
						&& !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			found = list.ToArray();
			s_methods[(type, name)] = found;
			return found;
		}

		static MethodInfo Select(MethodInfo[] methods, object arg)
		{
			if (arg != null)
				foreach (MethodInfo m in methods)
					if (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
						return m;
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0)
					return m;
			return null;
		}

		static void Invoke(MethodInfo m, MonoBehaviour b, object arg)
		{
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, b);
			}
		}

		/// <summary>Calls the behaviour's method of that name, if it has one; exceptions are logged as Unity does.</summary>
		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Select(Methods(b.GetType(), name), arg);
			if (m != null)
				Invoke(m, b, arg);
		}

		/// <summary>
		/// SendMessage, or BroadcastMessage (children too): calls the method of that name, any access level, on
		/// every MonoBehaviour (enabled or not) of the active objects.
		/// </summary>
		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options, bool broadcast)
		{
			List<GameObject> targets = new List<GameObject>();
			if (broadcast)
				Gather(go, targets);
			else
				targets.Add(go);
			bool received = false;
			foreach (GameObject target in targets)
			{
				if (!target.activeInHierarchy || target.m_destroyed)
					continue;
				foreach (Component c in target.m_components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_destroyed)
						continue;
					MethodInfo m = Select(Methods(b.GetType(), name), value);
					if (m == null)
						continue;
					received = true;
					Invoke(m, b, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void Gather(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.m_transform.m_children)
				Gather(t.m_gameObject, into);
		}

		// ---- coroutines

		internal static void AddCoroutine(Coroutine co)
		{
			s_coroutines.Add(co);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines)
				if (ReferenceEquals(co.m_owner, owner))
					co.m_done = true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
				if (!co.m_done && co.Ready(endOfFrame))
					co.Step();
			s_coroutines.RemoveAll(co => co.m_done);
		}

		// ---- destroying

		internal static void QueueDestroy(Object obj)
		{
			s_destroy.Add(obj);
		}

		/// <summary>Destroys an object now: a GameObject with its children (OnDisable, then OnDestroy for awoken scripts), or one component.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.m_dying = true;
				go.Refresh();
				Finish(go);
				Transform p = go.m_transform.m_parent;
				if (p != null)
					p.m_children.Remove(go.m_transform);
			}
			else if (obj is Transform)
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (obj is Component)
			{
				Component c = (Component)obj;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null)
					EndBehaviour(b);
				c.m_destroyed = true;
				if (c.m_gameObject != null)
					c.m_gameObject.m_components.Remove(c);
			}
			else
				obj.m_destroyed = true;
		}

		static void EndBehaviour(MonoBehaviour b)
		{
			StopCoroutines(b);
			if (b.m_on)
			{
				b.m_on = false;
				Call(b, "OnDisable");
			}
			if (b.m_awoken)
			{
				b.m_awoken = false;
				Call(b, "OnDestroy");
			}
		}

		static void Finish(GameObject go)
		{
			go.m_dying = true;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour)
					EndBehaviour((MonoBehaviour)c);
			foreach (Transform t in go.m_transform.m_children.ToArray())
				Finish(t.m_gameObject);
			foreach (Component c in go.m_components)
				c.m_destroyed = true;
			go.m_destroyed = true;
			Objects.Remove(go);
		}
	}
}
