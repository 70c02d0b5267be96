/*
 * First-person weapon that builds its own view rig at Start. It clones the weapon model, wraps the
 * weapon transform in a new group object, creates position and rotation springs on the group and
 * the weapon, and anchors its renderers' light probes to the group. A weapon setting tells it how
 * many scopes the gun has (zero to two). The zoom and next-scope handlers then start or stop the
 * matching scope activity on the player event handler, either at once or after a timer. While a
 * scope is active the weapon is not rendered.
 */
using UnityEngine;
using com.lanbenex.fps.AI.Projectiles;
using com.lanbenex.ufps;

public class FPSWeapon : vp_FPWeapon,IFPSWeaponSetting
{
    public WeaponEffectBase WeaponEffect
    {
        get;
        protected set;
    }

    protected override void Awake()
    {

        base.Awake(); // Caches components
    }
   
    protected override void Start()
    {
        
        ResetState();

        // load the weapon model
        this.InstantiateWeaponModel();
        
        
        // create weapon root to allow panning the weapon
        m_WeaponGroup = new GameObject(name + "Transform");
		this.m_WeaponGroupTransform = m_WeaponGroup.transform;
        // The group takes the weapon's old parent and the offset position, and the weapon becomes
        // its child, so moving the group carries the weapon, which then sits at local zero.
        m_WeaponGroupTransform.parent = Transform.parent;
        m_WeaponGroupTransform.localPosition = PositionOffset;
        Transform.parent = m_WeaponGroupTransform;

        // align weapon model to account for anchoring errors
        Transform.localPosition = Vector3.zero;

        // snap weapon to spawn rotation (this can be useful for adding weapon kick)
        m_WeaponGroupTransform.localEulerAngles = RotationOffset;

        // make sure weapon is on the local layer
        vp_Layer.Set(gameObject, vp_Layer.LocalPlayer, true);
        
        // create springs at runtime
        m_PositionSpring = new vp_Spring(m_WeaponGroup.gameObject.transform, vp_Spring.UpdateMode.Position, true);
        // Group springs rest at the position and rotation offsets, and the weapon's own springs
        // rest at the pivot; the two additive springs add on top of these with a very small
        // minimum velocity.
        m_PositionSpring.RestState = PositionOffset;
        m_PositionPivotSpring = new vp_Spring(Transform, vp_Spring.UpdateMode.Position, true);
		m_PositionPivotSpring.RestState = PositionPivot;
        m_PositionSpring2 = new vp_Spring(Transform, vp_Spring.UpdateMode.PositionAdditive, true);
        m_PositionSpring2.MinVelocity = 0.00001f;
        m_RotationSpring = new vp_Spring(m_WeaponGroup.gameObject.transform, vp_Spring.UpdateMode.Rotation, true);
        m_RotationSpring.RestState = RotationOffset;
        m_RotationPivotSpring = new vp_Spring(Transform, vp_Spring.UpdateMode.Rotation, true);
		m_RotationPivotSpring.RestState = RotationPivot;
        m_RotationSpring2 = new vp_Spring(m_WeaponGroup.gameObject.transform, vp_Spring.UpdateMode.RotationAdditive, true);
        m_RotationSpring2.MinVelocity = 0.00001f;
       
        SnapSprings();
        Refresh();


        EnableRendersLightProbs();


        // Looked up after the model is cloned under this transform, so effect components inside
        // the cloned model are found.
        WeaponEffect = GetComponentInChildren<WeaponEffectBase>();
    }

    protected virtual void EnableRendersLightProbs()
    {
        int i = Renderers.Count;
        while (i > 0)
        {
            // The pre-decrement makes the first index Count-1, and the loop ends after index 0; an
            // empty list runs no steps.
            Renderers[--i].useLightProbes = true;
            Renderers[i].lightProbeAnchor = m_WeaponGroupTransform;
        }
    }

    private int scopeCount = 0;

	public void SetWeaponSetting(FPSWeaponSetting setting)
	{
        // Reset, then count each non-empty scope name, giving 0, 1 or 2; a gun with only Scope2
        // set still counts 1, so only scope 1 can start.
        scopeCount = 0;
		if(!string.IsNullOrEmpty(setting.Gun.Scope1)){
            scopeCount++;
        }
        if(!string.IsNullOrEmpty(setting.Gun.Scope2)){
            scopeCount++;
        }
	}

    protected FPSEventHandler Player
    {
        get
        {
            // Cast once and cached; if EventHandler is not an FPSEventHandler the cast gives null,
            // and the lookup is tried again on the next access.
            if (m_FPSPlayer == null && EventHandler != null)
                m_FPSPlayer = EventHandler as FPSEventHandler;
            return m_FPSPlayer;
        }
    }

    private FPSEventHandler m_FPSPlayer;

	public virtual void OnStart_SetWeapon()
	{
        // Drops any pending delayed scope start when a weapon switch begins.
        CancelTimers();
	}


	//-------------------------------------------------------------------------------------
	// Scope
	//-------------------------------------------------------------------------------------
	public virtual void OnStart_Zoom()
	{
        // Zoom starts the selected scope after ScopeDelay through scopeTimer, while stopping zoom
        // stops it at once.
        StartScope(ScopeDelay);
	}

	public virtual void OnStop_Zoom()
	{
		StartScope(0, false);
	}

    /// <summary>
    /// Clamped to 0..scopeCount before each use, so a weapon with no scopes ends up at 0.
    /// </summary>
    private int currentScope = 1;

	public virtual void OnMessage_NextScope()
	{
		StartScope(0, false);
        // Toggles between 1 and 2. On a one-scope gun it goes to 2, StartScope clamps it back to
        // 1, and scope 1 restarts. On a gun with no scopes it is already 0, so nothing starts.
        if (currentScope == 1) {
            currentScope = 2;
        } else if (currentScope == 2) {
            currentScope = 1;
        }
        StartScope(0);
	}

	public float ScopeDelay = 0.3f;

	protected virtual void StartScope(float delay, bool start = true)
	{

		// Cancelling the pending call lets a stop or a new start replace a delayed start.
		scopeTimer.Cancel();

        currentScope = Mathf.Clamp(currentScope, 0, scopeCount);

        vp_Timer.Callback scopeCall = null;

		// Value 0 matches no case, so scopeCall stays null and nothing runs.
		switch (currentScope)
		{
		    case 1:

                    if (start)
                    {
                        scopeCall = (()=>{Player.Scope1.Start();});
                    }
                    else {
                        scopeCall = (()=>{Player.Scope1.Stop();});
                    }

		        break;
            case 2:

                    if (start)
                    {
                        scopeCall = (()=>{Player.Scope2.Start();});
                    }
                    else {
                       scopeCall = (()=>{Player.Scope2.Stop();});
                    }

		        break;
		}
        

		// A positive delay schedules the call on scopeTimer and zero runs it now; a negative delay
		// runs nothing.
		if (scopeCall!=null && delay > 0)
		{
			vp_Timer.In(delay, scopeCall, scopeTimer);
		}
		else if (scopeCall!=null && delay == 0)
		{
			scopeCall();
		}
	}
    
     private void CancelTimers()
     {
         scopeTimer.Cancel();
     }

	protected vp_Timer.Handle scopeTimer = new vp_Timer.Handle();

	public virtual void OnStart_Scope1()
	{
        // The weapon is hidden while scope 1 is active, and the matching stop handler shows it
        // again.
        Rendering = false;
	}
    
    public virtual void OnStop_Scope1()
    {
        Rendering = true;
    }
	public virtual void OnStart_Scope2()
	{
        Rendering = false;
	}

	public virtual void OnStop_Scope2()
	{
        Rendering = true;
	}
    
    public override bool Wielded {
        get {
            return m_Wielded;
        }
    }
	protected virtual bool CanStart_Scope1()
	{
		// A start is refused if the scope is already active or lies beyond the weapon's scope
		// count.
		if (Player.Scope1.Active)
		{
			return false;
		}

        return scopeCount>=1;
	}

    protected virtual bool CanStart_Scope2()
    {
        if (Player.Scope2.Active)
        {
            return false;
        }

        return scopeCount >= 2;
    }

    /// <summary>
	/// instantiates (clones) the weapon model to act as an animation
	/// layer that can move freely on top of the first person controller. if this
	/// unit has an animation state, it will also be assigned to the weapon model
	/// </summary>
	public override void InstantiateWeaponModel()
	{
		if (WeaponPrefab != null)
		{
			if (m_WeaponModel != null && m_WeaponModel != gameObject)
				Destroy(m_WeaponModel);
			// An earlier clone is destroyed first, but never the weapon's own object, which serves
			// as the model when there is no prefab.
			m_WeaponModel = GameObjectUtils.Instantiate(WeaponPrefab);
			m_WeaponModel.transform.parent = transform;
			m_WeaponModel.transform.localPosition = Vector3.zero;
            // Position and rotation are reset to the parent's, and Z scale comes from
            // RenderingZScale.
            m_WeaponModel.transform.localScale = new Vector3(1, 1, RenderingZScale);
			m_WeaponModel.transform.localEulerAngles = Vector3.zero;
            // The clone is moved to the weapon layer only when a weapon camera exists and is
            // active.
            if ((m_WeaponCamera != null) && vp_Utility.IsActive(m_WeaponCamera.gameObject))
                vp_Layer.Set(m_WeaponModel, vp_Layer.Weapon, true);
		}
		else
			m_WeaponModel = gameObject;

		CacheRenderers();
	}

}
