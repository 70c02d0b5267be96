/*
 * Eases the FPS camera toward a locked, living monster each frame. It aims at the monster's chest,
 * or 1 unit higher when head is requested. Lock and Unlock change the target, and a later
 * duplicate removes only itself.
 */
using UnityEngine;
using com.lanbenex.ufps;

/// <summary>
/// FPS相機鎖定目標。
/// 用於自動尋目標瞄準的時候。
/// </summary>
public class FPSCameraLockTarget : MonoBehaviour
{
    public static FPSCameraLockTarget Instance { get; private set; }
    public FPSCamera fpsCamera { get; private set; }

    private Transform mFpsCamera;

    private MonsterInfo lockTarget = null;
    private bool lockHead = false;

    public bool IsLock
    {
        get
        {
            // A target that dies stops the tracking but stays stored until Unlock or Lock replaces
            // it.
            return lockTarget != null && !lockTarget.IsDead; 
        }
    }

    void Awake()
    {
        if (Instance)
        {
            Destroy(this);
            return;
        }

        Instance = this;

        fpsCamera = GetComponent<FPSCamera>();
        mFpsCamera = fpsCamera.Transform;
    }

    void Update()
    {
        if (!IsLock)
            return;
        else
        {
            Vector3 targetPosition = lockTarget.ChestTransform.position + (lockHead ? Vector3.up * 1 : Vector3.zero);
            Quaternion targetRot = Quaternion.LookRotation(targetPosition - mFpsCamera.position);

            // The blend factor is deltaTime times 10, doubled while AutoTrackingAliveMonster is
            // running. At 60 fps that is about 0.17 or 0.33 of the remaining turn per frame.
            Quaternion currentRot = Quaternion.Lerp(mFpsCamera.rotation, targetRot, Time.deltaTime * 10 * (AutoTrackingAliveMonster.Instance.IsRunning ? 2 : 1));

            fpsCamera.Angle = currentRot.eulerAngles;
        }
    }

    public void Lock(MonsterInfo target, bool head = false)
    {
        lockTarget = target;
        lockHead = head;
    }

    public void Unlock()
    {
        lockTarget = null;
    }
}
