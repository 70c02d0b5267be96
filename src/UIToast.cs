/*
 * Shows queued toast messages. Static Show calls capture the message, sprite name and mouse
 * position at call time. OnUpdate takes at most one task per frame and fills the label and sprite.
 * It then passes the converted position through the FSM floats "X" and "Y" and sends
 * "UI_Toast/Show" so the FSM plays the toast. The queue is static, so callers need no instance.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

[ActionCategory("UI")]
public class UIToast : FsmStateAction {
    class Task {
        public string msg;
        public string sprite;
        public Vector3 position;
    }

    public Camera uiCamera;
    public UILabel msg;
    public UISprite sprite;

    static Queue<Task> taskQueue = new Queue<Task>();

    public override void OnUpdate() {
        if (taskQueue.Count > 0) {
            var task = taskQueue.Dequeue();

            // Null or empty messages are looked up as the empty string.
            msg.text = Localization.Get(string.IsNullOrEmpty(task.msg) ? string.Empty : task.msg);
            sprite.spriteName = task.sprite;

            var position = ConvertPosition(task.position);
            Fsm.GetFsmFloat("X").Value = position.x;
            Fsm.GetFsmFloat("Y").Value = position.y;

            Fsm.Event("UI_Toast/Show");
        }
    }

    /// <summary>
    /// Screen pixels become clamped viewport coordinates, then uiCamera world coordinates with z
    /// dropped, then local coordinates of the FSM object's parent; mouse (960,540) on 1920×1080
    /// gives viewport (0.5,0.5).
    /// </summary>
    private Vector2 ConvertPosition(Vector3 mouse) {
        mouse.x = Mathf.Clamp01(mouse.x / Screen.width);
        mouse.y = Mathf.Clamp01(mouse.y / Screen.height);

        var uiPoint = uiCamera.ViewportToWorldPoint(mouse);
        var point = new Vector3(uiPoint.x, uiPoint.y, 0);

        var parent = Fsm.GameObject.transform.parent;
        var result = parent.InverseTransformPoint(point);
        return new Vector3(result.x, result.y);
    }

    static public void Show(string msg, string sprite = null) {
        taskQueue.Enqueue(new Task() {
            msg = msg,
            sprite = sprite,
            position = Input.mousePosition
        });
    }

    /// <summary>
    /// Produces a toast such as "-5" with the "gems" sprite.
    /// </summary>
    static public void ShowUseDiamonds(int nums) {
        Show("-" + nums, "gems");
    }

    static public void ShowUseCoins(int nums) {
        Show("-" + nums, "coins");
    }
}
