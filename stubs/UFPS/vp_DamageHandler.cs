// Stand-in for UFPS: damage handlers (health that damage lowers, and death at zero).
using UnityEngine;

/// <summary>
/// Health of an object. Damage lowers CurrentHealth; reaching 0 calls Die. Starts (Awake) and
/// resets at MaxHealth. While enabled it is registered with the event handler in its parents, if
/// any.
/// </summary>
public abstract class vp_DamageHandler : MonoBehaviour
{
	public float MaxHealth = 100f;
	public float CurrentHealth;
	public AudioClip DeathSound;

	vp_EventHandler m_EventHandler;

	protected virtual void Awake()
	{
		CurrentHealth = MaxHealth;
	}

	protected virtual void OnEnable()
	{
		m_EventHandler = GetComponentInParent<vp_EventHandler>();
		if (m_EventHandler != null)
			m_EventHandler.Register(this);
	}

	protected virtual void OnDisable()
	{
		if (m_EventHandler != null)
			m_EventHandler.Unregister(this);
	}

	/// <summary>
	/// Lowers the health (never above MaxHealth); at 0 or below the object dies. Ignored while
	/// disabled or already dead.
	/// </summary>
	public virtual void Damage(float damage)
	{
		if (!enabled || CurrentHealth <= 0)
			return;
		CurrentHealth = Mathf.Min(CurrentHealth - damage, MaxHealth);
		if (CurrentHealth <= 0)
			Die();
	}

	/// <summary>
	/// What happens at 0 health; each kind of handler says.
	/// </summary>
	public abstract void Die();

	/// <summary>
	/// Restores full health.
	/// </summary>
	protected virtual void Reset()
	{
		CurrentHealth = MaxHealth;
	}
}

/// <summary>
/// The player's health: dying starts the player's Dead activity instead of deactivating the
/// player, and the end of that activity restores full health.
/// </summary>
public class vp_PlayerDamageHandler : vp_DamageHandler
{
	public override void Die()
	{
		vp_PlayerEventHandler player = GetComponentInParent<vp_PlayerEventHandler>();
		if (player != null)
			player.Dead.Start();
	}

	void OnStop_Dead()
	{
		Reset();
	}
}

/// <summary>
/// The first-person player's health.
/// </summary>
public class vp_FPPlayerDamageHandler : vp_PlayerDamageHandler
{
}
