/*
 * Shows a pooled HUD highlight marker that follows this object. The marker is spawned from the
 * "POOL_NGUI_HUD" pool under HUDRoot.go and despawned when the object is destroyed.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class BarrelInfo : MonoBehaviour 
{
    public Transform highLightPrefab;
    public bool isMonster;

    private Transform highLight;

    void Awake()
    {
        // The marker appears at Awake only for non-monster objects on guide level 3.
        if (!isMonster && GameManager.IsGuideLevel(3))
        {
            OnSpawned();
        }
    }

    void OnDestroy()
    {
        OnDespawned();
    }

    void OnSpawned()
    {
        if (highLightPrefab != null)
        {
            highLight = PoolManager.Pools["POOL_NGUI_HUD"].Spawn(highLightPrefab, HUDRoot.go);
            highLight.localScale = Vector3.one;
            // UIFollowTarget keeps the spawned marker tracking this object's transform.
            UIFollowTarget followTarget = highLight.GetComponent<UIFollowTarget>();
            followTarget.target = transform;
        }
    }

    void OnDespawned()
    {
        if (highLight != null)
        {
            PoolManager.Pools["POOL_NGUI_HUD"].Despawn(highLight);
        }
    }
}
