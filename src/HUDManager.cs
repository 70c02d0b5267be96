using UnityEngine;

/// <summary>
/// Floating messages over the 3D scene (damage numbers, fruit points). Each message is a label under
/// the HUD root that follows a point in the world, rises and fades out, then removes itself.
/// </summary>
public static class HUDManager
{
	/// <summary>
	/// Seconds a message stays on screen.
	/// </summary>
	const float DURATION = 1f;

	/// <summary>
	/// World units a message rises while it fades.
	/// </summary>
	const float RISE = 1f;

	/// <summary>
	/// Message size that shows at scale 1.
	/// </summary>
	const float BASE_SIZE = 20f;

	/// <summary>
	/// Shows the message at the world position: a number as a whole number, two numbers as
	/// "a x b" (in the order given: the fruit mode gives its multiplier, then the points), anything
	/// else as its text. Nothing is shown when the scene has no HUD root.
	/// </summary>
	public static void ShowMessageAt(object message, Color color, int size, Vector3 position)
	{
		Transform root = HUDRoot.go;
		if (root == null)
		{
			return;
		}

		GameObject anchor = new GameObject("HUDMessageTarget");
		anchor.transform.position = position;

		GameObject go = new GameObject("HUDMessage");
		go.transform.parent = root;
		go.transform.localScale = Vector3.one * (size / BASE_SIZE);

		UILabel label = go.AddComponent<UILabel>();
		label.text = Format(message);
		label.color = color;
		label.alpha = color.a;

		go.AddComponent<UIFollowTarget>().target = anchor.transform;
		go.AddComponent<FloatingMessage>().Begin(anchor.transform, label, color.a);
	}

	/// <summary>
	/// The text shown for a message.
	/// </summary>
	private static string Format(object message)
	{
		if (message is float)
		{
			return Mathf.RoundToInt((float)message).ToString();
		}
		float[] pair = message as float[];
		if (pair != null && pair.Length == 2)
		{
			return string.Format("{0:0.#} x {1:0.#}", pair[0], pair[1]);
		}
		return message != null ? message.ToString() : string.Empty;
	}

	/// <summary>
	/// Moves a shown message's target up, fades the label and removes both when the time is up.
	/// Runs on unscaled time, so slow motion does not hold messages longer.
	/// </summary>
	private class FloatingMessage : MonoBehaviour
	{
		private Transform target;
		private UILabel label;
		private float startAlpha;
		private float elapsed;

		public void Begin(Transform target, UILabel label, float startAlpha)
		{
			this.target = target;
			this.label = label;
			this.startAlpha = startAlpha;
			elapsed = 0f;
		}

		void Update()
		{
			float delta = TimeManager.DeltaTime(false);
			elapsed += delta;
			if (target != null)
			{
				target.position = target.position + Vector3.up * (RISE * delta / DURATION);
			}
			label.alpha = startAlpha * Mathf.Clamp01(1f - elapsed / DURATION);
			if (elapsed >= DURATION)
			{
				if (target != null)
				{
					Destroy(target.gameObject);
				}
				Destroy(gameObject);
			}
		}
	}
}
