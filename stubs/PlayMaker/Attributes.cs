// Stand-in for PlayMaker (HutongGames.PlayMaker): the editor attributes and enums that actions carry.
using System;

// The attributes only inform PlayMaker's editor: nothing reads them here, so they keep no values.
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
		}

		public ActionCategoryAttribute(ActionCategory category)
		{
		}
	}

	public sealed class ActionSectionAttribute : Attribute
	{
		public ActionSectionAttribute(string sectionName)
		{
		}
	}

	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type0)
		{
		}
	}

	public sealed class CompoundArrayAttribute : Attribute
	{
		public CompoundArrayAttribute(string name, string firstArrayName, string secondArrayName)
		{
		}
	}

	public sealed class ObjectTypeAttribute : Attribute
	{
		public ObjectTypeAttribute(Type objectType)
		{
		}
	}

	public sealed class RequiredFieldAttribute : Attribute
	{
	}

	public sealed class TitleAttribute : Attribute
	{
		public TitleAttribute(string text)
		{
		}
	}

	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text)
		{
		}
	}

	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint)
		{
		}
	}
}
