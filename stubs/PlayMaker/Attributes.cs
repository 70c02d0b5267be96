// Stand-in for PlayMaker (HutongGames.PlayMaker): the editor attributes and enums that actions carry.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>Category an action is listed under in the action browser.</summary>
	public enum ActionCategory
	{
		GUILayout,
		Material,
		Math,
		Physics,
		StateMachine,
		Time,
		UnityObject
	}

	/// <summary>How the editor shows a field.</summary>
	public enum UIHint
	{
		FsmBool,
		FsmInt,
		Method,
		Scene,
		Script,
		Variable
	}

	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category)
		{
			Category = category;
		}

		public ActionCategoryAttribute(ActionCategory category)
		{
			Category = category.ToString();
		}

		public string Category { get; private set; }
	}

	public sealed class ActionSectionAttribute : Attribute
	{
		public ActionSectionAttribute(string sectionName)
		{
			Section = sectionName;
		}

		public string Section { get; private set; }
	}

	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type0)
		{
			Type0 = type0;
		}

		public Type Type0 { get; private set; }
	}

	public sealed class CompoundArrayAttribute : Attribute
	{
		public CompoundArrayAttribute(string name, string firstArrayName, string secondArrayName)
		{
			Name = name;
			FirstArrayName = firstArrayName;
			SecondArrayName = secondArrayName;
		}

		public string Name { get; private set; }
		public string FirstArrayName { get; private set; }
		public string SecondArrayName { get; private set; }
	}

	public sealed class ObjectTypeAttribute : Attribute
	{
		public ObjectTypeAttribute(Type objectType)
		{
			ObjectType = objectType;
		}

		public Type ObjectType { get; private set; }
	}

	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	public sealed class TitleAttribute : Attribute
	{
		public TitleAttribute(string text)
		{
			Text = text;
		}

		public string Text { get; private set; }
	}

	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text)
		{
			Text = text;
		}

		public string Text { get; private set; }
	}

	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint)
		{
			Hint = hint;
		}

		public UIHint Hint { get; private set; }
	}
}
