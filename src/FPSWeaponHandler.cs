/*
 * Player weapon handler that starts with no weapon selected. While no weapon is set, Update calls
 * SetWeapon(0) and schedules a later attempt to wield StartWeapon. After each weapon switch ends,
 * it schedules a check that tries AutoReload when the shield is active and the shield's weapon has
 * no ammo. A sound plays on the first finished switch.
 */
using UnityEngine;
using RPGCore;


public class FPSWeaponHandler : vp_FPWeaponHandler {

	public AudioClip letsGoSound;
	
	public GameObject autoTrackingCrosshair;


	#region Override
	protected override void Awake()
	{
		// With StartWeapon at 0, the timer in Update skips its start attempt, because it only
		// tries when StartWeapon is not 0.
		StartWeapon = 0;
		base.Awake();
		
	}
	
	protected override void Update()
	{

		// ensure we start out with the desired weapon if there is one
		if (this.m_CurrentWeaponIndex == -1) {
						
						this.SetWeapon (0);
					
					vp_Timer.Handle timer = new vp_Timer.Handle ();
					vp_Timer.In (SetWeaponDuration + 0.1f, new vp_Timer.Callback (() => {
							if (StartWeapon != 0 && !m_Player.SetWeapon.TryStart (StartWeapon)) {
								DEBUG.LogWarning ("Warning (" + this + ") Requested 'StartWeapon' (" + m_Weapons [StartWeapon - 1].name + ") was denied, likely by the inventory. Make sure it's present in the inventory from the beginning.");
							}
						}), timer);
					timer.CancelOnLoad = false;
				}
	}
	
	/// <summary>
	/// Cancels all timers associated with this component.
	/// </summary>
	public override void CancelTimers ()
	{
		base.CancelTimers ();
		// Also stops the pending shield ammo check, so it cannot fire after the timers are
		// cancelled.
		m_SetShieldRefreshTimer.Cancel ();

	}

	protected vp_Timer.Handle m_SetShieldRefreshTimer = new vp_Timer.Handle();
	protected override void OnStop_SetWeapon () {

		base.OnStop_SetWeapon();


		vp_Timer.In(SetWeaponRefreshStatesDelay, () => {

			if (FPSShield.Shield.isActived && ((FPSEventHandler)m_Player).SpecifiedWeaponAmmoCount.Send(FPSShield.Shield.CurrentWeaponIndex) == 0 ) {
				m_Player.AutoReload.Try();
			}
		}, m_SetShieldRefreshTimer);
		m_SetShieldRefreshTimer.CancelOnLoad = false;

		// The flag is never cleared here, so the sound plays once per handler instance.
		if (!letsGo) {
			letsGo = true;
			audio.PlayOneShot(letsGoSound);
		}
	}
	
	#endregion
	
	
	

    private bool letsGo;
}
