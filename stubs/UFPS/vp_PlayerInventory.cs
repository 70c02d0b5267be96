// Stand-in for UFPS: the player's inventory (the rounds in each weapon's clip and its spare clips).
using System.Collections.Generic;

/// <summary>
/// The player's ammunition, a component of the player (registered with its event handler while
/// enabled). For each weapon below the handler (1..n, sorted by name as SetWeapon counts them) it
/// keeps the rounds in the clip and the spare clips. A clip holds the capacity of the weapon's
/// vp_ItemIdentifier (its vp_UnitBankType); a weapon starts with StartRounds and StartClips.
/// RefillCurrentWeapon fills the current weapon's clip from one spare clip.
/// </summary>
public class vp_PlayerInventory : vp_Component
{
	/// <summary>
	/// Rounds in each weapon's clip at the start; below 0 for a full clip.
	/// </summary>
	public int StartRounds = -1;
	/// <summary>
	/// Spare clips each weapon starts with.
	/// </summary>
	public int StartClips;

	readonly Dictionary<vp_Weapon, int[]> m_Ammo = new Dictionary<vp_Weapon, int[]>();

	/// <summary>
	/// The weapons below the handler, sorted by name.
	/// </summary>
	List<vp_Weapon> Weapons()
	{
		List<vp_Weapon> weapons = new List<vp_Weapon>(EventHandler.GetComponentsInChildren<vp_Weapon>(true));
		weapons.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return weapons;
	}

	/// <summary>
	/// Weapon weaponIndex (1..n), or null.
	/// </summary>
	vp_Weapon Weapon(int weaponIndex)
	{
		List<vp_Weapon> weapons = Weapons();
		return weaponIndex >= 1 && weaponIndex <= weapons.Count ? weapons[weaponIndex - 1] : null;
	}

	/// <summary>
	/// The clip size of weapon weaponIndex: its item's unit bank capacity, 0 when it has none.
	/// </summary>
	protected int GetCapacity(int weaponIndex)
	{
		vp_Weapon weapon = Weapon(weaponIndex);
		vp_ItemIdentifier item = weapon != null ? weapon.GetComponent<vp_ItemIdentifier>() : null;
		vp_UnitBankType bank = item != null ? item.Type as vp_UnitBankType : null;
		return bank != null ? bank.Capacity : 0;
	}

	/// <summary>
	/// Rounds in the clip [0] and spare clips [1] of weapon weaponIndex; null for no weapon.
	/// </summary>
	int[] Ammo(int weaponIndex)
	{
		vp_Weapon weapon = Weapon(weaponIndex);
		if (weapon == null)
			return null;
		int[] ammo;
		if (!m_Ammo.TryGetValue(weapon, out ammo))
			m_Ammo[weapon] = ammo = new int[] { StartRounds < 0 ? GetCapacity(weaponIndex) : StartRounds, StartClips };
		return ammo;
	}

	protected int GetAmmoCount(int weaponIndex)
	{
		int[] ammo = Ammo(weaponIndex);
		return ammo != null ? ammo[0] : 0;
	}

	protected int GetClipCount(int weaponIndex)
	{
		int[] ammo = Ammo(weaponIndex);
		return ammo != null ? ammo[1] : 0;
	}

	/// <summary>
	/// Fills the clip of weapon weaponIndex to capacity from one spare clip. Fails for no weapon,
	/// a full clip or no spare clip.
	/// </summary>
	protected bool TryReload(int weaponIndex)
	{
		int[] ammo = Ammo(weaponIndex);
		int capacity = GetCapacity(weaponIndex);
		if (ammo == null || ammo[0] >= capacity || ammo[1] < 1)
			return false;
		ammo[0] = capacity;
		ammo[1]--;
		return true;
	}

	/// <summary>
	/// The current weapon is the wielded one.
	/// </summary>
	bool OnAttempt_RefillCurrentWeapon()
	{
		int current = Weapons().FindIndex(w => w.Wielded);
		return current >= 0 && TryReload(current + 1);
	}
}
