// Stand-in for UFPS: weapon reloaders (how long a reload takes and what it sounds like).
using UnityEngine;

/// <summary>
/// The reloader of a weapon. While enabled it is registered with the player's event handler in
/// its parents: it answers CurrentWeaponReloadDuration with ReloadDuration, makes the Reload
/// activity last that long and refills the current weapon when the reload ends. Only the game's
/// shield reloader sets SoundReload, and it plays the sound itself.
/// </summary>
public class vp_WeaponReloader : vp_Component
{
	/// <summary>
	/// Seconds a reload lasts.
	/// </summary>
	public float ReloadDuration = 1f;
	public AudioClip SoundReload;

	protected vp_PlayerEventHandler m_Player;
	protected AudioSource m_Audio;

	protected override void Awake()
	{
		base.Awake();
		m_Player = GetComponentInParent<vp_PlayerEventHandler>();
		m_Audio = GetComponent<AudioSource>();
	}

	protected virtual float OnValue_CurrentWeaponReloadDuration
	{
		get { return ReloadDuration; }
	}

	/// <summary>
	/// No reload while a weapon switch is under way.
	/// </summary>
	protected virtual bool CanStart_Reload()
	{
		return !m_Player.SetWeapon.Active;
	}

	protected virtual void OnStart_Reload()
	{
		m_Player.Reload.AutoDuration = m_Player.CurrentWeaponReloadDuration.Get();
	}

	protected virtual void OnStop_Reload()
	{
		m_Player.RefillCurrentWeapon.Try();
	}
}

/// <summary>
/// The first-person player's weapon reloader.
/// </summary>
public class vp_FPWeaponReloader : vp_WeaponReloader
{
}
