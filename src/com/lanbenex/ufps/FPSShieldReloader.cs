/*
 * Reloader used with the shield. It copies the shield's reload time and sound when enabled and
 * clears them when disabled. Its checks and refill use the shield's CurrentWeaponIndex through
 * player messages, not the wielded weapon.
 */
using UnityEngine;

namespace com.lanbenex.ufps
{
    public class FPSShieldReloader : vp_FPWeaponReloader
    {
		FPSEventHandler player
		{
			get { return FPSEventHandler.PlayerEventHandler; }
		}

		FPSShield shield
		{
			get { return FPSShield.Shield; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (shield)
			{
				ReloadDuration = shield.CurrentWeaponReloadDuration;
				SoundReload = shield.CurrentWeaponReloadAudioClip;
			}
		}
		protected override void OnDisable()
		{
			base.OnDisable();
			ReloadDuration = 0;
			SoundReload = null;
		}
		protected override bool CanStart_Reload()
		{
			// Refuses when the weapon is already full, unless its max is 0, or when it has no
			// clips; for example, 30 of 30 refuses, while 12 of 30 with one clip is allowed.
			if ((player.SpecifiedWeaponMaxAmmoCount.Send(shield.CurrentWeaponIndex) != 0) &&
			    (player.SpecifiedWeaponAmmoCount.Send(shield.CurrentWeaponIndex) == player.SpecifiedWeaponMaxAmmoCount.Send(shield.CurrentWeaponIndex)))
			{
				return false;
			}
			if (player.SpecifiedWeaponClipCount.Send(shield.CurrentWeaponIndex) < 1)
			{
				return false;
			}
			return true;
		}
		protected override void OnStart_Reload()
		{
			this.m_Player.Reload.AutoDuration = this.m_Player.CurrentWeaponReloadDuration.Get();
			if (this.m_Audio != null)
			{
				// Pitch follows timeScale, so the sound matches slowed or sped-up time.
				this.m_Audio.pitch = Time.timeScale;
				this.m_Audio.PlayOneShot(this.SoundReload);
			}
		}
		protected override void OnStop_Reload()
		{
			// No refill happens if a weapon switch is under way when the reload ends.
			if (this.m_Player.SetWeapon.Active)
				return;

			player.RefillSpecifiedWeapon.Try(shield.CurrentWeaponIndex);
		}

    }
}
