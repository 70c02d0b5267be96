namespace com.lanbenex.ufps
{
	/// <summary>
	/// The setting of a weapon that fires a store gun: the gun with <see cref="GunID"/> from the
	/// items database.
	/// </summary>
	public class FPSGunSetting : FPSWeaponSetting
	{
		/// <summary>
		/// The store gun's id (a Guns row), set on the weapon's prefab.
		/// </summary>
		public string GunID;

		#region implemented abstract members of FPSWeaponSetting

		protected override void Awake ()
		{
			Gun = ItemsDataBase.Instance.GetGunByID(GunID);
			SetProjectileInitSetting();
			IFPSWeaponSetting[] settings = GameObjectUtils.GetComponentsInChildrenWithInterface<IFPSWeaponSetting>(gameObject,true);
			for (int i = settings.Length -1; i >= 0; i--) {
				settings[i].SetWeaponSetting(this);
			}
		}

		#endregion
	}
}
