/*
 * Shows a beam effect aimed at a target point, switching its child effect object on at spawn and
 * off at despawn.
 */
using UnityEngine;

public class WeaponEffectF3D : WeaponEffectBase {
    public GameObject F3DEffect;

    Transform mTransform;
    void Awake()
    {
        mTransform = transform;
        // Includes inactive children, so every beam is switched to laser mode.
        foreach (var item in mTransform.GetComponentsInChildren<F3DBeam>(true))
        {
            item.fxType = F3DFXType.LASER;
        }
    }

    void OnDisable()
    {
        Despawned();
    }

    public override void Refresh()
    {
        Transform parent = mTransform.parent;
        // Unparenting first makes the scale of one apply in world space; reattaching keeps that
        // world scale.
        mTransform.parent = null;
        mTransform.localScale = Vector3.one;
        mTransform.parent = parent;
        mTransform.localPosition = Vector3.zero;
        mTransform.localRotation = Quaternion.identity;
    }

    public override void Spawned(object arg)
    {
        // The argument must be a boxed Vector3; any other type throws InvalidCastException.
        mTransform.LookAt((Vector3)arg);
        F3DEffect.SetActive(true);
        F3DEffect.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
    }

    public override void Despawned()
    {
        F3DEffect.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
        F3DEffect.SetActive(false);
    }
}
