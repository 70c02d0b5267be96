/*
 * Abstract contract for weapon effects: refresh, spawn with an argument, and despawn.
 */
using UnityEngine;

public abstract class WeaponEffectBase : MonoBehaviour
{

    public abstract void Refresh();
    
    public abstract void Spawned(object arg);
    
    public abstract void Despawned();
}
