using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// The PlayMaker globals that drive the game flow: what to load and play, and which UI screens are
/// active.
/// </summary>
public static class FSMs
{
	/// <summary>
	/// Event sent to the active screens when the game is over.
	/// </summary>
	private const string FINISH_GAME_EVENT = "GAME/FINISH";

	/// <summary>
	/// Global int that holds the FSM_Enum.UI screen to open after the game.
	/// </summary>
	private const string FINISH_GAME_UI = "GAME/FinishUI";

	/// <summary>
	/// Scene to load for the game.
	/// </summary>
	public static FsmString GameScene
	{
		get { return FsmVariables.GlobalVariables.GetFsmString("GameScene"); }
	}

	/// <summary>
	/// One of the FSM_Enum.GameMode values.
	/// </summary>
	public static FsmInt GameMode
	{
		get { return FsmVariables.GlobalVariables.GetFsmInt("GameMode"); }
	}

	public static FsmInt GameChapter
	{
		get { return FsmVariables.GlobalVariables.GetFsmInt("GameChapter"); }
	}

	public static FsmInt GameLevel
	{
		get { return FsmVariables.GlobalVariables.GetFsmInt("GameLevel"); }
	}

	public static FsmInt GameBranch
	{
		get { return FsmVariables.GlobalVariables.GetFsmInt("GameBranch"); }
	}

	/// <summary>
	/// Host FSM of the active major screen, or null when there is none (or it was destroyed).
	/// </summary>
	public static PlayMakerFSM ActiveFSM_Major
	{
		get { return ActiveHost(UIType.Major); }
	}

	/// <summary>
	/// Host FSM of the active minor screen, or null.
	/// </summary>
	public static PlayMakerFSM ActiveFSM_Minor
	{
		get { return ActiveHost(UIType.Minor); }
	}

	/// <summary>
	/// Reads the global "ActiveUI/{type}" that UIBase.ActiveUI writes.
	/// </summary>
	private static PlayMakerFSM ActiveHost(UIType type)
	{
		GameObject ui = FsmVariables.GlobalVariables.GetFsmGameObject(string.Format("ActiveUI/{0}", type)).Value;
		if (ui)
			return ActionHelpers.GetGameObjectFsm(ui, "UI_FSM_Host");
		return null;
	}

	/// <summary>
	/// Stores the screen to open after the game (an FSM_Enum.UI value) and tells the active minor
	/// and major screens that the game is over.
	/// </summary>
	public static void FinishGame(int ui)
	{
		FsmVariables.GlobalVariables.GetFsmInt(FINISH_GAME_UI).Value = ui;

		PlayMakerFSM minor = ActiveFSM_Minor;
		if (minor)
			minor.SendEvent(FINISH_GAME_EVENT);
		PlayMakerFSM major = ActiveFSM_Major;
		if (major)
			major.SendEvent(FINISH_GAME_EVENT);
	}
}
