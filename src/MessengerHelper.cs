/*
 * Persists across scene loads and calls Messenger.Cleanup whenever this component is disabled.
 */
using System;
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public void OnDisable()
	{
		Messenger.Cleanup();
	}
}
