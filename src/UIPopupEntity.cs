/*
 * Fires the FSM event "UI_Popup_Result/Cancel" whenever a statically registered predicate returns
 * true. Register stores the predicate and a polling interval. OnEnter checks it once, and OnUpdate
 * checks it every _frameCount frames. OnExit clears both values, so a predicate must be registered
 * again before the state is next entered.
 */
using System;
using UnityEngine;

using HutongGames.PlayMaker;

[ActionCategory("UI/UIPopup")]
public class UIPopupEntity : FsmStateAction
{
    const int DEFAULT_FRAME_COUNT = 30;

    /// <summary>
    /// Static, so one registration is shared by every instance of this action.
    /// </summary>
    static Func<bool> _func;
    static int _frameCount;

    #region static function
    public static void Register(Func<bool> func, int frameCount = DEFAULT_FRAME_COUNT)
    {
        _func = func;
        _frameCount = frameCount;
    }
    #endregion

    #region private function
    void execute()
    {
        if (_func != null)
        { 
            if (_func() == true)
            {
                Fsm.Event("UI_Popup_Result/Cancel");
            }
        }
    }
    #endregion

    #region override function
    public override void OnEnter()
    {
        execute();
    }

    public override void OnExit()
    { 
        _func = null;
        _frameCount = 0;
    }

    public override void OnUpdate()
    {
        // Zero after OnExit; returning here also avoids a modulo by zero.
        if (_frameCount <= 0)
        {
            return;
        }

        // With the default 30, this checks on frames 30, 60, 90 and so on.
        if (Time.frameCount % _frameCount == 0)
        {
            execute();
        }
    }
    #endregion
}
