/*
 * Damage handler for the player's shield. While health remains, each hit spawns a pooled impact
 * effect at a random point in the box between the TopLeft and BottomRight markers, fades a
 * material property toward the remaining health fraction, and shakes the shield. It keeps a static
 * instance exposed as Shield and tracks whether it is enabled. Dying and a started attack both
 * call the shield toggle's OnClick, and Reset sets the material back to full.
 */
using UnityEngine;
using RPGCore;
using DG.Tweening;
using PathologicalGames;
using com.lanbenex.ufps;

public class FPSShield : vp_DamageHandler
{
	private static FPSShield instance;

	public ParticleSystem dankongParticle;
	public Transform dankongPrefab;
	public Transform BottomRight;
	public Transform TopLeft;
	public Renderer HPEffectRenderer;

	protected Material HPEffectMat;
    public bool isActived{ get; private set;}
    
    //==================================================================================
	//HOLDER properties
	//==================================================================================
	public int CurrentWeaponIndex;
	public float CurrentWeaponReloadDuration;
	public AudioClip CurrentWeaponReloadAudioClip;

    protected override void OnEnable()
    {
        isActived = true;
        base.OnEnable();
		// Enabling a shield that already has no health makes it die straight away.
		if (CurrentHealth <= 0)
		{
			Die();
		}
    }
    
    protected override void OnDisable()
    {
        isActived = false;
        base.OnDisable();
    }
    
    
	#region Setup
	#region implemented abstract members of vp_Component

	protected override void Awake()
	{
		instance = this;
		// Cached in the Transform property, which Damage, Die and the spawned effects use.
		Transform = base.transform;
        
		// Renderer.material gives this renderer its own material instance, so the health fade
		// doesn't change other renderers that share the asset.
		HPEffectMat = HPEffectRenderer.material;
		base.Awake();
	}


	#endregion
	#endregion
	#region override

	public override void Damage(float damage){
		// Hits on a shield with no health are ignored, so no effects spawn after it is emptied.
		if (CurrentHealth > 0) {
			base.Damage(damage);
			// calculate a world position within the damage box area
			Vector3 pos = new Vector3(	Random.Range(TopLeft.position.x, BottomRight.position.x), 
				Random.Range(BottomRight.position.y, TopLeft.position.y),
				TopLeft.position.z);

			// Only the X tilt of TopLeft is used for the effect's rotation.
			Quaternion rot = Quaternion.Euler(TopLeft.eulerAngles.x,0,0);
			if (dankongParticle != null)
			{
				Transform part = PoolManager.Pools["POOL_PROJECTILE_EFFECT"].Spawn(dankongParticle, pos, rot).transform;
				part.parent = Transform;
			}
			else
			{
				Transform part = PoolManager.Pools["POOL_PROJECTILE_EFFECT"].Spawn(dankongPrefab, pos, rot);
				part.parent = Transform;
				// Prefab effects also get a random spin about the up axis.
				part.Rotate(Vector3.up,Random.Range(0,360));
			}
			// At 250 of 1000 health the property is 0.25; at 0 health the lower bound holds it at
			// 0.01 instead of 0.
			HPEffectMat.SetFloat("_AlphaMount", Mathf.Clamp(CurrentHealth / MaxHealth, 0.01f, 1f));
			Transform.DOShakePosition(0.3f, new Vector3(0.1f, 0.05f, 0f), 10, 90, false);
		}
	}
	#endregion
	public override void Die()
    {
		Messenger.Broadcast("PlayAudioEffectAt", DeathSound, Transform.position, Transform.rotation);
		NGUIShieldToggle.Instance.OnClick ();
    }
	protected virtual void Update()
	{
		// Starting an attack while the toggle exists triggers its OnClick.
		if (NGUIShieldToggle.Instance != null && NGUIShieldToggle.Instance.Player.Attack.Active) {
			NGUIShieldToggle.Instance.OnClick();
		}
	}

	#region RESET / RESTORE
	protected override void Reset()
	{
		base.Reset();
		HPEffectMat.SetFloat("_AlphaMount", 1f);
	}

	public virtual void Restore()
	{
		Reset();
	}
	#endregion
	protected virtual void OnDestroy()
	{
		instance = null;
	}
	public Transform Transform { get; private set; }
	public static FPSShield Shield { get { return instance; } }
}
