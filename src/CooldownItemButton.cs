using System.Collections;
using UnityEngine;

/// <summary>
/// A power-up button with a cooldown. <see cref="InitCooldown"/>(true) makes it unusable for
/// <see cref="cooldownTime"/> seconds of game time while <see cref="spCooldown"/>'s fill runs down
/// from 1 to 0; then <see cref="cdIsOK"/> marks it ready. While enabled, the button is registered
/// with the player's event handler, so subclasses receive the player's events (OnStart_Dead...).
/// </summary>
public class CooldownItemButton : MonoBehaviour
{
	/// <summary>
	/// Seconds the button stays unusable after use.
	/// </summary>
	public float cooldownTime = 30f;

	/// <summary>
	/// The sprite whose fill shows the cooldown left.
	/// </summary>
	[SerializeField]
	protected UISprite spCooldown;

	/// <summary>
	/// True when the button is ready.
	/// </summary>
	protected bool cdIsOk = true;

	private float cooldownLeft;
	/// <summary>
	/// Number of the running countdown; a countdown whose number is no longer current ends.
	/// </summary>
	private int countdown;
	private FPSEventHandler registeredPlayer;

	/// <summary>
	/// Links NGUIControl.player to the scene's player, which subclasses read in their Awake.
	/// </summary>
	protected virtual void Awake()
	{
		NGUIControl.Bind();
	}

	protected virtual void OnEnable()
	{
		registeredPlayer = NGUIControl.Bind();
		if (registeredPlayer != null)
		{
			registeredPlayer.Register(this);
		}
		// A cooldown interrupted by deactivation goes on from where it stopped.
		if (!cdIsOk)
		{
			StartCountdown();
		}
	}

	protected virtual void OnDisable()
	{
		if (registeredPlayer != null)
		{
			registeredPlayer.Unregister(this);
			registeredPlayer = null;
		}
		// The countdown stops with the object and goes on when it is enabled again.
		countdown++;
	}

	/// <summary>
	/// Whether the button is cooling down (the callers only ask, with start false).
	/// </summary>
	protected bool cooldown(bool start)
	{
		return !cdIsOk;
	}

	/// <summary>
	/// With start true, begins a full cooldown.
	/// </summary>
	protected void InitCooldown(bool start)
	{
		if (start)
		{
			cdIsOk = false;
			cooldownLeft = cooldownTime;
			SetFill(1f);
			if (enabled && gameObject.activeInHierarchy)
			{
				StartCountdown();
			}
		}
	}

	/// <summary>
	/// Called when the cooldown is over: the button is ready and the fill is empty.
	/// </summary>
	protected virtual void cdIsOK()
	{
		cdIsOk = true;
		SetFill(0f);
	}

	private void StartCountdown()
	{
		countdown++;
		StartCoroutine(Countdown(countdown));
	}

	/// <summary>
	/// Each frame lowers the time left by the frame's game time and updates the fill; at zero the
	/// button becomes ready.
	/// </summary>
	private IEnumerator Countdown(int number)
	{
		while (true)
		{
			yield return null;
			if (number != countdown || cdIsOk)
			{
				yield break;
			}
			cooldownLeft -= TimeManager.DeltaTime(true);
			if (cooldownLeft <= 0f)
			{
				cooldownLeft = 0f;
				cdIsOK();
				yield break;
			}
			SetFill(cooldownTime > 0f ? cooldownLeft / cooldownTime : 0f);
		}
	}

	private void SetFill(float value)
	{
		if (spCooldown != null)
		{
			spCooldown.fillAmount = value;
		}
	}
}
