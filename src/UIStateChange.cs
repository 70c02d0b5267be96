/*
 * Stores the latest UIState and notifies subscribers, such as UIStateMonoBehaviour, on each Call.
 */
using System;
using UnityEngine;

public class UIStateChange : MonoBehaviour {
	public Action<UIState> OnStateChange;
	public UIState uiState;

	public void Call(UIState state) {
		uiState = state;
		if(OnStateChange != null)
			OnStateChange(state);
	}
}
