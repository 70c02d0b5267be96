// Stand-in for UFPS: the weapon handler (which weapon the player holds, and switching).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's weapons (every vp_Weapon below it, sorted by name) and keeps exactly the
/// current one active and wielded. Weapon 0 is none; 1..n are the sorted weapons. Switching goes
/// through the player's SetWeapon activity: it lasts SetWeaponDuration and sets the weapon named
/// by its argument when it stops.
/// </summary>
public abstract class vp_WeaponHandler : vp_Component
{
	/// <summary>
	/// The weapon (1..n) the player switches to once the handler starts; 0 for none.
	/// </summary>
	public int StartWeapon;
	/// <summary>
	/// Seconds a weapon switch lasts.
	/// </summary>
	public float SetWeaponDuration = 0.1f;
	/// <summary>
	/// Seconds after a switch until the new weapon's states settle.
	/// </summary>
	public float SetWeaponRefreshStatesDelay = 0.5f;

	protected int m_CurrentWeaponIndex = -1;
	protected vp_PlayerEventHandler m_Player;
	protected List<vp_Weapon> m_Weapons = new List<vp_Weapon>();

	protected override void Awake()
	{
		base.Awake();
		m_Player = GetComponentInParent<vp_PlayerEventHandler>();
		m_Weapons = new List<vp_Weapon>(GetComponentsInChildren<vp_Weapon>(true));
		m_Weapons.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
	}

	protected override void OnDisable()
	{
		CancelTimers();
		base.OnDisable();
	}

	/// <summary>
	/// On the first frame: no weapon, then a switch to StartWeapon once a switch could be done.
	/// </summary>
	protected abstract void Update();

	/// <summary>
	/// Makes weapon weaponIndex (0 = none, 1..n) the current one at once: it alone is active and
	/// wielded. An index out of range is ignored.
	/// </summary>
	public virtual void SetWeapon(int weaponIndex)
	{
		if (weaponIndex < 0 || weaponIndex > m_Weapons.Count)
			return;
		m_CurrentWeaponIndex = weaponIndex;
		for (int i = 0; i < m_Weapons.Count; i++)
		{
			vp_Weapon weapon = m_Weapons[i];
			if (weapon == null)
				continue;
			bool current = i == weaponIndex - 1;
			weapon.m_Wielded = current;
			weapon.gameObject.SetActive(current);
		}
	}

	/// <summary>
	/// Cancels the handler's waiting timers; the base handler keeps none.
	/// </summary>
	public virtual void CancelTimers()
	{
	}

	/// <summary>
	/// A switch needs a valid index other than the current weapon.
	/// </summary>
	bool CanStart_SetWeapon()
	{
		if (!(m_Player.SetWeapon.Argument is int))
			return false;
		int index = (int)m_Player.SetWeapon.Argument;
		return index >= 0 && index <= m_Weapons.Count && index != m_CurrentWeaponIndex;
	}

	/// <summary>
	/// A switch starts by putting the current weapon away; it lasts SetWeaponDuration.
	/// </summary>
	void OnStart_SetWeapon()
	{
		CancelTimers();
		m_Player.SetWeapon.AutoDuration = SetWeaponDuration > 0 ? SetWeaponDuration : 0.001f;
		if (m_CurrentWeaponIndex > 0 && m_CurrentWeaponIndex <= m_Weapons.Count && m_Weapons[m_CurrentWeaponIndex - 1] != null)
			m_Weapons[m_CurrentWeaponIndex - 1].m_Wielded = false;
	}

	/// <summary>
	/// A switch ends with the requested weapon made current.
	/// </summary>
	protected virtual void OnStop_SetWeapon()
	{
		if (m_Player.SetWeapon.Argument is int)
			SetWeapon((int)m_Player.SetWeapon.Argument);
	}

	/// <summary>
	/// An automatic reload is an attempt to start the Reload activity.
	/// </summary>
	bool OnAttempt_AutoReload()
	{
		return m_Player.Reload.TryStart();
	}
}

/// <summary>
/// The first-person player's weapon handler.
/// </summary>
public abstract class vp_FPWeaponHandler : vp_WeaponHandler
{
}
