/*
 * Shows a pooled pickup item after it spawns. When a GamingManager exists, it plays its sound,
 * spawns its effect and spins for 5 seconds to finish facing the "Target" position. It then rises
 * 4 units over 0.8 seconds and despawns itself into POOL_MONSTERS. Despawning kills any running
 * tween and returns the effect to its pool.
 */
using UnityEngine;

using PathologicalGames;
using DG.Tweening;

public class DisplayItem : MonoBehaviour
{
    /// <summary>
    /// 消失時的特效prefab
    /// </summary>
    public Transform Effect;

    public Vector3 EffectOffSet;

    /// <summary>
    /// 道具消失被吃時的音效
    /// </summary>
    public AudioClip AudioClip;

    protected Transform effectInstance;

    /// <summary>
    /// self transform
    /// </summary>
    public Transform Transform { get; protected set; }

    void Awake()
    {
        Transform = transform;
    }

    Tween rotateTween = null;
    Tween upTween = null;

    /// <summary>
    /// Captured once; the position is reused across pool respawns. Without a GamingManager
    /// nothing is captured.
    /// </summary>
    void Start()
    {
        if (playerPosition == Vector3.zero && GamingManager.Instance)
            playerPosition = GamingManager.Instance.AllPositions["Target"].position;
    }

    public void OnSpawned()
    {
        if (GamingManager.Instance)
        {
            // The first spawn comes before Start, so the player's position is captured here.
            Start();
            DoRotateTween();

            SpawnEffect();
        }
    }

    public void OnDespawned()
    {
        // Tweens still running stop here, so they cannot move or despawn the next spawn.
        if (rotateTween != null)
            rotateTween.Kill();
        if (upTween != null)
            upTween.Kill();
        DespawnEffect();
    }

    public void SpawnEffect()
    {
        if (AudioClip != null)
        {
            Messenger.Broadcast<AudioClip>("PlayAudioEffect", AudioClip);
        }

        if (Effect != null)
        {
            // The effect is spawned at the item's position plus EffectOffSet, using the item's
            // rotation. Its handle is kept so DespawnEffect can return it.
            effectInstance = PoolManager.Pools["POOL_PROJECTILE_EFFECT"].Spawn(Effect, Transform.position + EffectOffSet, Transform.rotation);
        }
    }

    public void DespawnEffect()
    {
        if (effectInstance != null)
        {
            PoolManager.Pools["POOL_PROJECTILE_EFFECT"].Despawn(effectInstance);
        }
    }

    private void DoRotateTween()
    {
        direction = playerPosition - Transform.position;
        direction.y = 0;

        // Acos gives radians from 0 to PI, and multiplying by 90/PI*2 (that is, 180/PI) converts
        // to degrees. For example, a direction along +x has a dot product of 0, giving 90 degrees.
        // Because Acos cannot tell left from right, a negative x flips the result to -90.
        float toAngle = Mathf.Acos(Vector3.Dot(Vector3.forward.normalized, direction.normalized)) * 90 / Mathf.PI * 2;
        if (direction.x < 0)
            toAngle *= -1;

        // Adding 720 with FastBeyond360 makes two full turns before the item settles on toAngle.
        rotateTween = Transform.DORotate(new Vector3(0.0f, 720 + toAngle, 0.0f), 5.0f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        rotateTween.OnComplete(DoUpTween);

        // Clearing the field once the tween is killed keeps OnDespawned from holding a stale
        // tween.
        rotateTween.OnKill(() => rotateTween = null);
    }

    private Vector3 direction;

    private void DoUpTween()
    {
        upTween = Transform.DOMove(Transform.position + new Vector3(0, 4.0f, 0), 0.8f, false).SetEase(Ease.Linear);
        upTween.OnComplete(DespawnSelf);

        upTween.OnKill(() => upTween = null);
    }

    private Vector3 playerPosition = Vector3.zero;

    private void DespawnSelf()
    {
        // The activeSelf check skips the despawn call when the item is already inactive.
        if (gameObject.activeSelf)
        {
            PoolManager.Pools["POOL_MONSTERS"].Despawn(Transform);
        }
    }
}
