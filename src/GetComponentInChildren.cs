/*
 * PlayMaker action that finds a component of the store variable's Object Type on the target
 * GameObject or its children. It writes the result into that variable, once on entering the state
 * or every frame when everyFrame is set.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.UnityObject)]
public class GetComponentInChildren : FsmStateAction
{
	public FsmOwnerDefault gameObject;

	[UIHint(UIHint.Variable)]
	[Tooltip("Store the component in an Object variable.\nNOTE: Set theObject variable's Object Type to get a component of that type. E.g., set Object Type to UnityEngine.AudioListener to get the AudioListener component on the camera.")]
	public FsmObject storeComponent;

	[Tooltip("Repeat every frame.")]
	public bool everyFrame;

	public override void Reset()
	{
		this.gameObject = null;
		this.storeComponent = null;
		this.everyFrame = false;
	}

	public override void OnEnter()
	{
		this.DoGetComponent();
		if (!this.everyFrame)
		{
			// Finishing here stops OnUpdate from running; with everyFrame set, the action stays
			// active and repeats the lookup.
			base.Finish();
		}
	}

	public override void OnUpdate()
	{
		this.DoGetComponent();
	}

	private void DoGetComponent()
	{
		if (this.storeComponent == null)
		{
			// Without a store variable there is neither a type to search for nor a place to write.
			return;
		}
		GameObject ownerDefaultTarget = base.Fsm.GetOwnerDefaultTarget(this.gameObject);
		if (ownerDefaultTarget == null)
		{
			// If the owner target resolves to nothing, the variable keeps its previous value.
			return;
		}
		// If nothing of that type is found, null is stored.
		this.storeComponent.Value = ownerDefaultTarget.GetComponentInChildren(this.storeComponent.ObjectType);
	}
}
