/*
 * Calls a named public method, through reflection, on a named component of the chosen object,
 * passing the FSM variables listed in parameters. DoCache looks up the component, MethodInfo and
 * parameter list once, and later calls reuse them, including every-frame updates. The return value
 * goes to storeResult, and a bool result also fires trueEvent or falseEvent. ErrorCheck runs the
 * same lookup to report count, type and return mismatches.
 */
using System;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUILayout)]
public class ExecuteMethod : FsmStateAction
{
	[RequiredField]
	public FsmOwnerDefault gameObject;
	[UIHint(UIHint.Script)]
	[RequiredField]
	public FsmString behaviour;
	[UIHint(UIHint.Method)]
	[RequiredField]
	public FsmString methodName;
	
	[Tooltip("Method paramters. NOTE: these must match the method's signature!")]
	public FsmVar[] parameters;
	
	[Tooltip("Send event if the result is bool.")]
	[ActionSection("Bool Result Event")]
	public FsmEvent trueEvent;
	public FsmEvent falseEvent;

	[Tooltip("Store the result of the method call.")]
	[ActionSection("Store Result")]
	[UIHint(UIHint.Variable)]
	public FsmVar storeResult;

	[Tooltip("Repeat every frame.")]
	public bool everyFrame;

	/// <summary>
	/// Null until DoCache succeeds; while it is null, DoMethodExecute retries the lookup.
	/// </summary>
	private UnityEngine.Object cachedBehaviour;
	private Type cachedType;
	private MethodInfo cachedMethodInfo;
	private ParameterInfo[] cachedParameterInfo;
	private object[] parametersArray;
	
	/// <summary>
	/// Collects DoCache messages and is cleared before each lookup, so old messages don't pile up.
	/// </summary>
	private string errorString;
	
	public override void Reset()
	{
		gameObject = null;
		behaviour = null;
		methodName = string.Empty;
		parameters = null;
		everyFrame = false;
	}
	
	public override void OnEnter()
	{
		// create object array to hold parameters
		parametersArray = new object[parameters.Length];
		
		// Errors during the first call, including those thrown by the invoked method, are logged
		// instead of propagated.
		try {
			DoMethodExecute();
		} catch ( System.Exception e ) {
			DEBUG.LogError( e.ToString() );
		}

		// repeat?
		if (!everyFrame)
		{
			Finish();
		}
	}
	
	public override void OnUpdate()
	{
		DoMethodExecute();
	}

	private void DoMethodExecute()
	{
		// return if required fields are not set up correctly
		if (string.IsNullOrEmpty(behaviour.Value))
		{
			Finish();
			return;
		}

		// cache behaviour and methodInfo
		if (cachedBehaviour == null)
		{
			errorString = string.Empty;
			if (!DoCache())
			{
				DEBUG.LogError(errorString);
				Finish();
				return;
			}
		}
		
		// get parameters
		// update values in case they are variables
		object result = null;

		// With no declared parameters, null is passed and the parameters array is not read.
		if (cachedParameterInfo.Length == 0)
		{
			result = cachedMethodInfo.Invoke(cachedBehaviour, null);
		}
		else
		{
			for (int i = 0; i < parameters.Length; i++)
			{
				FsmVar param = parameters[i];
				// UpdateValue re-reads the bound FSM variable, so each call uses its current
				// value.
				param.UpdateValue();
				parametersArray[i] = param.GetValue();
			}
			
			result = cachedMethodInfo.Invoke(cachedBehaviour, parametersArray);
		}
		
		// store result
		storeResult.SetValue(result);
		
		// check for true/false result
		if (result is bool)
		{
			// The event is sent after the result is stored, and it is picked by the boxed bool's
			// value.
			Fsm.Event(System.Convert.ToBoolean(result) == true ? trueEvent : falseEvent);
		}
	}
	
	private bool DoCache()
	{
		// Looks the component up by type name; the cast leaves null when no component of that name
		// exists or it is not a MonoBehaviour.
		cachedBehaviour = Fsm.GetOwnerDefaultTarget(gameObject).GetComponent(behaviour.Value) as MonoBehaviour;
		if (cachedBehaviour == null)
		{
			errorString += "Behaviour is invalid!\n";
			Finish();
			return false;
		}
		
		cachedType = cachedBehaviour.GetType();
		// GetMethod with only a name finds public methods only and throws AmbiguousMatchException
		// when the name is overloaded.
		cachedMethodInfo = cachedType.GetMethod(methodName.Value);
		if (cachedMethodInfo == null)
		{
			errorString += "Method Name is invalid: " + methodName.Value + "\n";
			Finish();
			return false;
		}
		cachedParameterInfo = cachedMethodInfo.GetParameters();
		
		return true;
	}

	public override string ErrorCheck()
	{
		errorString = string.Empty;
		DoCache();
		
		// return if method info is not found
		if (!string.IsNullOrEmpty(errorString))
		{
			return errorString;
		}

		// validate parameter count match
		if (parameters.Length != cachedParameterInfo.Length)
		{
			return "Parameter count does not match method.\n" +
				"Method has " + cachedParameterInfo.Length + " parameters.\n" +
					"You specified " + parameters.Length + " paramaters.";
		}
		
		// validate parameter type match
		for (int i = 0; i < parameters.Length; i++)
		{
			FsmVar param = parameters[i];
			Type paramType = param.RealType;
			Type methodType = cachedParameterInfo[i].ParameterType;
			// Types must be identical, so a derived type, or an int given for a float, is reported
			// as a mismatch.
			if (!ReferenceEquals(paramType, methodType))
			{
				return "Parameters do not match method signature.\n" +
					"Parameter " + (i+1) + " (" + paramType +") should be of type: " + methodType;
			}
		}
		
		// validate return type match
		if (ReferenceEquals(cachedMethodInfo.ReturnType, typeof(void)))
		{
			if (!string.IsNullOrEmpty(storeResult.variableName))
			{
				return "Method does not have return.\nSpecify 'none' in Store Result.";
			}
		}
		else if (!ReferenceEquals(cachedMethodInfo.ReturnType, storeResult.RealType))
		{
			return "Store Result is of the wrong type.\n" +
				"It should be of type: " + cachedMethodInfo.ReturnType;
		}

		return string.Empty;
	}
}
