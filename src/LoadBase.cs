/*
 * Scene-switch actions that all pass through the Loading scene: a subclass picks the target name,
 * and Load stores it in storeLoadSceneName before starting the asynchronous load of Loading.
 */
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// MainMenu → LoadGame → Game
/// Game → LoadUI → UI
/// Game → 改Story → LoadGame → Game
/// Game → Continue
///
/// leaveGameState：如果是Game就不能改，因為設定state跳強制跳轉
/// </summary>
[ActionCategory(ActionCategory.StateMachine)]
public class LoadBase : FsmStateAction {
    [UIHint(UIHint.Scene)]
    [RequiredField]
    public FsmString storeLoadSceneName;

    protected void Load(string name) {
        // The name is stored before the load starts, so it is already set when the Loading scene
        // begins.
        storeLoadSceneName.Value = name;
        Application.LoadLevelAsync("Loading");
    }
}

/// <summary>
/// 在MainMenu按Play時，轉到Loading，Loading再轉到gameScene
/// 然後整個Loading物件會delete掉，不需要reset，因為是在MainMenu創的，Loading寫不了Reset()
/// </summary>
public class LoadGame : LoadBase {
    private string gameScene;

    private int gameMode;
    private int gameChapter;
    private int gameLevel;
    private int gameBranch;

    /// <summary>
    /// The shared mode, chapter, level and branch values are copied only to be logged; only the
    /// scene name affects the load.
    /// </summary>
    public override void OnEnter() {
        gameScene = FSMs.GameScene.Value;

        gameMode = FSMs.GameMode.Value;
        gameChapter = FSMs.GameChapter.Value;
        gameLevel = FSMs.GameLevel.Value;
        gameBranch = FSMs.GameBranch.Value;
        DEBUG.Log(string.Format("Load GameScene:{0} GameMode:{1} GameChapter:{2} GameLevel:{3} GameBranch:{4}", gameScene, gameMode, gameChapter, gameLevel, gameBranch), null);

        Load(gameScene);
    }
}

/// <summary>
/// 在Game時按下暫停，載入UI
/// </summary>
public class LoadUI : LoadBase {
    public override void OnEnter() {
        DEBUG.Log("Load UI", null);
        Load("UI");
    }
}
