// Stand-in for PlayMaker (HutongGames.PlayMaker): FSM variables (FsmInt, FsmFloat, ...) and FsmVar.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// A variable an action reads or writes. A variable with a Name is bound to the FSM's (or the
	/// global) variable of that name when its FSM starts; one without a Name holds a plain value.
	/// IsNone is true when the action's field was left unassigned.
	/// </summary>
	[Serializable]
	public abstract class NamedVariable
	{
		public string Name { get; set; }

		public bool IsNone { get; set; }

		/// <summary>The value as an object; setting converts it to the variable's type.</summary>
		internal abstract object RawValue { get; set; }

		/// <summary>The type of Value.</summary>
		internal abstract Type RealType { get; }
	}

	/// <summary>A named variable holding a value of type T.</summary>
	[Serializable]
	public abstract class NamedVariable<T> : NamedVariable
	{
		public T Value { get; set; }

		internal override object RawValue
		{
			get { return Value; }
			set
			{
				if (value == null || value is T)
					Value = value == null ? default(T) : (T)value;
				else
					Value = (T)Convert.ChangeType(value, typeof(T));
			}
		}

		internal override Type RealType
		{
			get { return typeof(T); }
		}
	}

	[Serializable]
	public class FsmBool : NamedVariable<bool>
	{
		public FsmBool()
		{
		}

		public FsmBool(string name)
		{
			Name = name;
		}

		public static implicit operator FsmBool(bool value)
		{
			return new FsmBool { Value = value };
		}
	}

	[Serializable]
	public class FsmInt : NamedVariable<int>
	{
		public FsmInt()
		{
		}

		public FsmInt(string name)
		{
			Name = name;
		}

		public static implicit operator FsmInt(int value)
		{
			return new FsmInt { Value = value };
		}
	}

	[Serializable]
	public class FsmFloat : NamedVariable<float>
	{
		public FsmFloat()
		{
		}

		public FsmFloat(string name)
		{
			Name = name;
		}

		public static implicit operator FsmFloat(float value)
		{
			return new FsmFloat { Value = value };
		}
	}

	[Serializable]
	public class FsmString : NamedVariable<string>
	{
		public FsmString()
		{
		}

		public FsmString(string name)
		{
			Name = name;
		}

		public static implicit operator FsmString(string value)
		{
			return new FsmString { Value = value };
		}
	}

	[Serializable]
	public class FsmGameObject : NamedVariable<GameObject>
	{
		public FsmGameObject()
		{
		}

		public FsmGameObject(string name)
		{
			Name = name;
		}

		public static implicit operator FsmGameObject(GameObject value)
		{
			return new FsmGameObject { Value = value };
		}
	}

	[Serializable]
	public class FsmVector3 : NamedVariable<Vector3>
	{
		public static implicit operator FsmVector3(Vector3 value)
		{
			return new FsmVector3 { Value = value };
		}
	}

	[Serializable]
	public class FsmQuaternion : NamedVariable<Quaternion>
	{
		public static implicit operator FsmQuaternion(Quaternion value)
		{
			return new FsmQuaternion { Value = value };
		}
	}

	/// <summary>A variable holding any engine object; ObjectType names the kind of object it is meant for.</summary>
	[Serializable]
	public class FsmObject : NamedVariable<UnityEngine.Object>
	{
		private Type objectType;

		public FsmObject()
		{
		}

		public FsmObject(string name)
		{
			Name = name;
		}

		public Type ObjectType
		{
			get { return objectType ?? typeof(UnityEngine.Object); }
			set { objectType = value; }
		}

		internal override Type RealType
		{
			get { return ObjectType; }
		}
	}

	[Serializable]
	public class FsmMaterial : FsmObject
	{
		public FsmMaterial()
		{
			ObjectType = typeof(Material);
		}

		public new Material Value
		{
			get { return base.Value as Material; }
			set { base.Value = value; }
		}
	}

	/// <summary>
	/// A value of any variable type: bound to an FSM variable (NamedVar, resolved when the FSM starts)
	/// or, without one, holding its own value.
	/// </summary>
	[Serializable]
	public class FsmVar
	{
		public string variableName;

		public NamedVariable NamedVar;

		private object value;

		public FsmVar()
		{
		}

		public FsmVar(NamedVariable variable)
		{
			NamedVar = variable;
			variableName = variable.Name;
		}

		/// <summary>The type of the value: the bound variable's type, else the held value's.</summary>
		public Type RealType
		{
			get
			{
				if (NamedVar != null && !NamedVar.IsNone)
					return NamedVar.RealType;
				return value != null ? value.GetType() : typeof(object);
			}
		}

		/// <summary>Reads the bound variable's current value.</summary>
		public void UpdateValue()
		{
			if (NamedVar != null && !NamedVar.IsNone)
				value = NamedVar.RawValue;
		}

		public object GetValue()
		{
			return value;
		}

		/// <summary>Holds the value and writes it to the bound variable.</summary>
		public void SetValue(object value)
		{
			this.value = value;
			if (NamedVar != null && !NamedVar.IsNone)
				NamedVar.RawValue = value;
		}
	}
}
