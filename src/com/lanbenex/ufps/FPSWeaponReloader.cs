using UnityEngine;

namespace com.lanbenex.ufps
{
	public class FPSWeaponReloader : vp_FPWeaponReloader,IFPSWeaponSetting
	{
		public virtual void SetWeaponSetting(com.lanbenex.ufps.FPSWeaponSetting setting)
		{
            // The reload length is the gun's reload time at its level, as the store shows it.
            ReloadDuration=setting.Gun.CurrentReloadDuration;
		}

        /// <summary>
        /// Used for summary effect to determine which clip did the weapon use.
        /// </summary>
        protected virtual AudioClip OnValue_CurrentWeaponReloadAudioClip
        {
            // Exposes this reloader's clip as the CurrentWeaponReloadAudioClip value.
            get { return this.SoundReload; }
        }
	}
}
