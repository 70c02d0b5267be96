/*
 * Scene loader with a progress indicator: OnEnter starts an async load with activation held back,
 * and each OnUpdate moves a displayed percentage toward the real one and turns the progress
 * object, allowing activation at 100.
 */
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
///     1. 顯示進度條進度正確
///     2. 完整進入場景
/// </summary>
[ActionCategory(ActionCategory.StateMachine)]
public class Loading : FsmStateAction {
    [RequiredField]
    [UIHint(UIHint.Scene)]
    public FsmString loadSceneName;

    public GameObject progress;
    public bool RealTime;

    [ActionSection("RealTime = false")]
    public Vector3 speed;

    [ActionSection("RealTime = true")]
    public Vector3 original;

    public Vector3 target;
    private Quaternion from;
    private Quaternion to;
    private AsyncOperation op;

    /// <summary>
    ///     要顯示的進度
    /// </summary>
    private int displayProgress;

    /// <summary>
    ///     實際進度
    /// </summary>
    private int toProgress;

    public override void Reset() {
        loadSceneName = null;
        progress = null;
    }

    public override void OnEnter() {
        from = Quaternion.Euler(original);
        to = Quaternion.Euler(target);
        progress.transform.localEulerAngles = original;

        displayProgress = toProgress = 0;
        op = Application.LoadLevelAsync(loadSceneName.Value);
        // Holding back activation keeps the new scene from replacing this one before the displayed
        // progress reaches 100.
        op.allowSceneActivation = false;
    }

    public override void OnUpdate() {
        // Unity stops reporting progress at 0.9 while activation is held, so 0.9 or more counts as
        // 100; for example, 0.456 gives 45.
        toProgress = op.progress >= 0.9f ? 100 : (int)(op.progress * 100f);

        if (displayProgress < toProgress) {
            // Displayed progress rises by at most one per frame, so reaching 100 takes at least
            // 100 updates even when loading is already done.
            displayProgress++;
        }
        // With RealTime, the rotation follows the displayed fraction between original and target;
        // otherwise it spins at speed degrees per second.
        if (RealTime) {
            progress.transform.localRotation = Quaternion.Slerp(from, to, displayProgress / 100f);
        } else {
            progress.transform.Rotate(speed * Time.deltaTime);
        }
        if (displayProgress == 100) {
            op.allowSceneActivation = true;
            Finish();
        }
    }
}
