/*
 * Acts as the single player event hub: the first instance stored in Awake becomes the static
 * PlayerEventHandler, and any later copy destroys its own game object before base setup runs. It
 * adds scope activities, values and messages, which weapon, shield and reloader components reach
 * by registering with it. It binds the two scope activities to states and lets callers rebuild or
 * extend the list of state targets. Timers are cancelled globally only when the stored instance is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPSEventHandler : vp_FPPlayerEventHandler
{
	protected static FPSEventHandler m_FPSEventHandler;
	public static FPSEventHandler PlayerEventHandler
	{
		get { return m_FPSEventHandler; }
	}



	public vp_Value<Sprite> CrosshairSprite;
	//=========================================================================================================
	// Scope
	//=========================================================================================================
	public vp_Activity Scope1;
	public vp_Activity Scope2;
	public vp_Message NextScope;

	//=========================================================================================================
	// Event Handler
	//=========================================================================================================
	public vp_Value<Vector2> MouseSensitivity;
    public vp_Message<bool> HUDLowHealthEffect;
    
    public vp_Message<Vector3> SetPlayerPosition;
    public vp_Message<Quaternion> SetPlayerRotation;

	public vp_Value<AudioClip> CurrentWeaponReloadAudioClip;

    public vp_Attempt<int> RefillSpecifiedWeapon;
    public vp_Message<int, int> SpecifiedWeaponAmmoCount;
    public vp_Message<int, int> SpecifiedWeaponMaxAmmoCount;
    public vp_Message<int, int> SpecifiedWeaponClipCount;

	protected override void Awake()
	{
		// store a static instance of root player
		if (m_FPSEventHandler == null)
			m_FPSEventHandler = this;

        // check for accidental duplication of this gameobject
		else
		{
			// Returning here skips base.Awake and the scope bindings, so a duplicate never sets up
			// its events.
			Destroy(gameObject);
			return;
		}

		// call base Awake function
		base.Awake();

		// bind base activities
		BindStateToActivity(Scope1);
		BindStateToActivity(Scope2);

		// custom activy properties
		Scope1.MinDuration = 0.2f;
		Scope2.MinDuration = 0.2f;
	}

    public virtual void RefreshStateTargets()
    {
        // Clearing first means repeated calls don't leave duplicate targets; the true argument
        // also collects components on inactive children.
        m_StateTargets.Clear();
        m_StateTargets.AddRange(GetComponentsInChildren<vp_Component>(true));
    }

    public virtual void AddStateTargets(vp_Component[] toAdd)
    {
        // Appends without checking, so components already in the list are added a second time.
        m_StateTargets.AddRange(toAdd);
    }

    protected virtual void OnDestroy()
	{
		// cancel all timers, unless this is a duplicate that destroyed itself in Awake
		if (m_FPSEventHandler == this)
			vp_Timer.CancelAll();
	}

    public void ExplosionEarthquake(Vector3 explosion, float factor = 1)
    {
        // Stopping first means a running shake restarts with the new argument instead of keeping
        // the old one.
        Earthquake.Stop();
        var distance = Vector3.Distance(explosion, Position.Get());
        // Strength falls with distance and is clamped to 1..3: at 8 units 32/8 = 4 becomes 3, at
        // 16 units it is 2, and at 64 units 0.5 becomes 1; a distance of 0 gives infinity, which
        // clamps to 3.
        var strength = Mathf.Clamp(32f / distance, 1, 3);
        var axisScale = new Vector3(1, 1, 0.5f);
        // The forward axis is halved, so with strength 2 and factor 1 the argument is (2, 2, 1).
        Earthquake.Argument = axisScale * strength * factor;
        Earthquake.Start();
    }
}
