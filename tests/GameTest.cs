using System;
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: an empty scene, fresh time and input, and saved data in a new folder,
/// as on a fresh install.
/// </summary>
public abstract class GameTest : IDisposable
{
	private readonly string dataPath = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		DEBUG.Disabled = false;
		PopupFsm.Clear();
		Directory.CreateDirectory(dataPath);
		Application.persistentDataPath = dataPath;
	}

	/// <summary>Runs frames of the given length.</summary>
	public static void Tick(int frames = 1, float deltaTime = 1f / 30f)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Tick(deltaTime);
		}
	}

	/// <summary>Runs the actions in state "A" of a new FSM for two frames; FINISHED goes on to "Done".</summary>
	protected static PlayMakerFSM Run(params FsmStateAction[] actions)
	{
		PlayMakerFSM fsm = new GameObject("Run").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("A", actions);
		fsm.Fsm.AddState("Done");
		fsm.Fsm.AddTransition("A", Fsm.FinishedEvent, "Done");
		Tick(2);
		return fsm;
	}

	/// <summary>A new object under <paramref name="parent"/>, at its position.</summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	/// <summary>Nothing the test drove threw.</summary>
	protected static void AssertRanClean()
	{
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[Exception]"));
	}

	/// <summary>Restores the game's static state that tests change, then empties the scene.</summary>
	public virtual void Dispose()
	{
		GameManager.CurrentPlayingGameMap = null;
		GameManager.IsGuiding = GameManager.IsNoAllyLevel = false;
		TimeManager.ForceStopTimeScale();
		NGUITouchLook.CanControlLook = true;
		Engine.Reset();
		Directory.Delete(dataPath, true);
	}
}
