/*
 * Spawns a pooled ground explosion effect at this object's position DelayTime seconds after
 * StartExplosion is called. The effect is loaded from Resources in Awake, and nothing spawns if it
 * was not found.
 */
using UnityEngine;


public class C4Explosion : MonoBehaviour 
{
    public float DelayTime;
    private ParticleSystem explosionPrefab;

    void Awake()
    {
        explosionPrefab = Resources.Load<ParticleSystem>("Weapons/_Effects/Explosion_Ground");
    }

	// Use this for initialization
	void Start () 
    {
	    
	}

    public void StartExplosion()
    {
        // vp_Timer.In schedules SpawnExplosion to run once after the delay.
        vp_Timer.In(DelayTime, SpawnExplosion);

    }

    void SpawnExplosion()
    {
        if (explosionPrefab != null)
        {
            PathologicalGames.PoolManager.Pools["POOL_PROJECTILE_EFFECT"].Spawn(explosionPrefab, transform.position, Quaternion.identity);
        }
    }
}
