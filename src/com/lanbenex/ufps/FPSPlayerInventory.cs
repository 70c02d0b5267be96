namespace com.lanbenex.ufps
{
	/// <summary>
	/// The player's inventory. It also answers the player's ammo events for a weapon given by index
	/// (1..n, as SetWeapon counts them), which the shield reloader and the weapon handler send for
	/// the weapon the shield holds.
	/// </summary>
	public class FPSPlayerInventory : vp_PlayerInventory
	{
		protected virtual int OnMessage_SpecifiedWeaponAmmoCount(int weaponIndex)
		{
			return GetAmmoCount(weaponIndex);
		}

		protected virtual int OnMessage_SpecifiedWeaponMaxAmmoCount(int weaponIndex)
		{
			return GetCapacity(weaponIndex);
		}

		protected virtual int OnMessage_SpecifiedWeaponClipCount(int weaponIndex)
		{
			return GetClipCount(weaponIndex);
		}

		/// <summary>
		/// Fills the weapon's clip from one spare clip; fails when the clip is full or no spare
		/// clip is left.
		/// </summary>
		protected virtual bool OnAttempt_RefillSpecifiedWeapon(int weaponIndex)
		{
			return TryReload(weaponIndex);
		}
	}
}
