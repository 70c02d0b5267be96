// Stand-in for the Unity engine (UnityEngine): the copying behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Clones objects as Instantiate does. A GameObject (or a component's GameObject) is cloned with its whole
	/// hierarchy; every instance field of every component is copied: references to engine objects inside the
	/// cloned hierarchy point at the clones, others stay; arrays, List and Dictionary are copied element by
	/// element by the same rule; objects of classes marked [Serializable] (on themselves or a base class,
	/// outside the core library) are deep-copied the same way, shared references staying shared; other
	/// references and delegates are shared. Awake/OnEnable run on the clone once it is complete.
	/// </summary>
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? ((Component)original).m_gameObject;
			GameObject root = Build(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component)
					CopyComponent((Component)kv.Key, (Component)kv.Value, map);
			root.m_asset = false;
			root.Refresh();
			return (Object)map[original];
		}

		/// <summary>Creates the clone's objects and components (no messages yet: the root stays out of the scene).</summary>
		static GameObject Build(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, true);
			go.m_activeSelf = source.m_activeSelf;
			go.layer = source.layer;
			map[source] = go;
			if (parent != null)
			{
				go.m_transform.m_parent = parent;
				parent.m_children.Add(go.m_transform);
				go.m_asset = false;
			}
			foreach (Component c in source.m_components)
				if (!c.m_destroyed)
					map[c] = c is Transform ? go.m_transform : go.AddRaw(c.GetType());
			foreach (Transform child in source.m_transform.m_children)
				Build(child.m_gameObject, go.m_transform, map);
			return go;
		}

		static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
		{
			Transform t = from as Transform;
			if (t != null)
			{
				Transform u = (Transform)to;
				u.localPosition = t.localPosition;
				u.localRotation = t.localRotation;
				u.localScale = t.localScale;
				return;
			}
			if (from is Behaviour)
				((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
			CopyFields(from, to, map);
		}

		/// <summary>The instance fields of a type and its bases, without those of the engine's own base classes.</summary>
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			if (s_fields.TryGetValue(type, out fields))
				return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					list.Add(f);
			fields = list.ToArray();
			s_fields[type] = fields;
			return fields;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, CloneValue(f.GetValue(from), map));
		}

		static bool IsSerializable(Type t)
		{
			if (t.Assembly == typeof(object).Assembly)
				return false;
			for (; t != null && t != typeof(object); t = t.BaseType)
				if (t.IsDefined(typeof(SerializableAttribute), false))
					return true;
			return false;
		}

		/// <summary>The value a clone holds in place of v (see the class summary).</summary>
		static object CloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is Delegate || v is Type || v is MemberInfo)
				return v;
			Type type = v.GetType();
			if (type.IsPrimitive || type.IsEnum)
				return v;
			object done;
			if (map.TryGetValue(v, out done))
				return done;
			if (v is Object)
				return v;
			if (type.IsValueType && !IsSerializable(type))
				return v;
			Array array = v as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				map[v] = copy;
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CloneValue(array.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
			{
				object copy = Activator.CreateInstance(type);
				map[v] = copy;
				if (v is IList)
					foreach (object item in (IList)v)
						((IList)copy).Add(CloneValue(item, map));
				else
					foreach (DictionaryEntry e in (IDictionary)v)
						((IDictionary)copy).Add(CloneValue(e.Key, map), CloneValue(e.Value, map));
				return copy;
			}
			if (!IsSerializable(type))
				return v;
			object clone = RuntimeHelpers.GetUninitializedObject(type);
			map[v] = clone;
			CopyFields(v, clone, map);
			return clone;
		}
	}
}
