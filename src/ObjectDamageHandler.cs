using UnityEngine;

/// <summary>
/// The damage handler of props (barrels, fruit, boxes). Health works as in vp_DamageHandler; a hit
/// that leaves health sends "GetHurt" to the prop's FSM, and when the health runs out the prop dies
/// once: its death sound plays and its FSM gets "Dead" (a prop without an FSM is deactivated). A
/// dead prop that is enabled again (a pooled one) comes back with full health.
/// </summary>
public class ObjectDamageHandler : vp_DamageHandler
{
	private bool m_Dead;

	protected override void OnEnable()
	{
		base.OnEnable();
		if (m_Dead || CurrentHealth <= 0f)
		{
			CurrentHealth = MaxHealth;
			m_Dead = false;
		}
	}

	public override void Damage(float damage)
	{
		if (!enabled || m_Dead || CurrentHealth <= 0f)
		{
			return;
		}
		base.Damage(damage);
		if (CurrentHealth > 0f)
		{
			SendFsmEvent("GetHurt");
		}
	}

	public override void Die()
	{
		if (m_Dead)
		{
			return;
		}
		m_Dead = true;
		if (DeathSound != null)
		{
			Messenger.Broadcast("PlayAudioEffectAt", DeathSound, transform.position, transform.rotation);
		}
		if (!SendFsmEvent("Dead"))
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sends the event to the prop's FSM; false when the prop has none.
	/// </summary>
	private bool SendFsmEvent(string eventName)
	{
		PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
		if (fsm == null)
		{
			return false;
		}
		fsm.SendEvent(eventName);
		return true;
	}
}
