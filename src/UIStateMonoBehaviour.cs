/*
 * Base for components that react to UI state changes: each subscribes OnStateChange to the nearest
 * parent UIStateChange and unsubscribes when destroyed.
 */
using UnityEngine;

public abstract class UIStateMonoBehaviour : MonoBehaviour {
	protected UIStateChange uiMonitor;
	
	protected virtual void Awake() {
		// The parent lookup runs through a zero-delay timer instead of directly in Awake, and the
		// lambda reports whether a monitor was found.
		PersistentCoroutine.Timer2(0, () => {
			uiMonitor = GetComponentInParent<UIStateChange>();
			if(uiMonitor)
				uiMonitor.OnStateChange += OnStateChange;
			return uiMonitor;
		}).Start();
	}

	protected virtual void OnDestroy() {
		if(uiMonitor)
			uiMonitor.OnStateChange -= OnStateChange;
	}

	protected abstract void OnStateChange(UIState state);
}
