namespace com.lanbenex.ufps
{
	/// <summary>
	/// A part of a weapon (the weapon, its reloader, its item identifier) that takes its values from
	/// the weapon's setting once the setting's gun is known.
	/// </summary>
	public interface IFPSWeaponSetting
	{
		void SetWeaponSetting(FPSWeaponSetting setting);
	}
}
