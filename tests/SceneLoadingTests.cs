using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 2: a menu FSM state loads its scene through the Loading scene.</summary>
public class SceneLoadingTests : GameTest
{
	/// <summary>A kept object that notes each level loaded.</summary>
	private class LevelProbe : MonoBehaviour
	{
		public List<string> levels = new List<string>();

		private void OnLevelWasLoaded(int level)
		{
			levels.Add(Application.loadedLevelName);
		}
	}

	private Transform indicator;

	/// <summary>
	/// Registers the Loading scene (its FSM runs the Loading action on the shared "LoadScene"
	/// variable) and the target, and enters a menu state holding the load action. Ticks until the
	/// Loading scene is in.
	/// </summary>
	private LevelProbe EnterLoading(LoadBase load, string target, Loading loading)
	{
		FsmVariables.GlobalVariables.GetFsmString("LoadScene");
		Engine.RegisterScene("Loading", delegate
		{
			indicator = new GameObject("Indicator").transform;
			loading.loadSceneName = new FsmString("LoadScene");
			loading.progress = indicator.gameObject;
			new GameObject("Loading").AddComponent<PlayMakerFSM>().Fsm.AddState("Load", loading);
		});
		Engine.RegisterScene(target, () => new GameObject(target));
		LevelProbe probe = new GameObject("Kept").AddComponent<LevelProbe>();
		Object.DontDestroyOnLoad(probe);

		load.storeLoadSceneName = new FsmString("LoadScene");
		PlayMakerFSM menu = new GameObject("Menu").AddComponent<PlayMakerFSM>();
		menu.Fsm.AddState("Idle");
		menu.Fsm.AddState("Load", load);
		menu.Fsm.AddTransition("Idle", "Load", "Load");
		Tick();
		menu.SendEvent("Load");
		Assert.Equal(target, FsmVariables.GlobalVariables.GetFsmString("LoadScene").Value);
		Tick(3);
		Assert.Equal("Loading", Application.loadedLevelName);
		return probe;
	}

	[Fact]
	public void LoadGameActivatesTheGameOnlyWhenTheDisplayReaches100()
	{
		FSMs.GameScene.Value = "Game";
		LevelProbe probe = EnterLoading(new LoadGame(), "Game", new Loading { speed = new Vector3(0f, 0f, 90f) });
		// Display d is reached d frames after the Loading scene came in; the indicator turns every frame.
		Tick(30);
		Assert.Equal(93f, indicator.localEulerAngles.z, 2);
		Tick(70);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Game"));

		Tick();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Game"));
		Assert.Null(GameObject.Find("Loading"));
		Assert.Equal(new[] { "Loading", "Game" }, probe.levels);
		AssertRanClean();
	}

	[Fact]
	public void LoadUiInRealTimeSlerpsTheIndicatorWithTheDisplay()
	{
		Loading loading = new Loading { RealTime = true, original = new Vector3(0f, 0f, 10f), target = new Vector3(0f, 0f, 90f) };
		LevelProbe probe = EnterLoading(new LoadUI(), "UI", loading);
		Assert.Equal(10f, indicator.localEulerAngles.z, 2);
		Tick(50);
		Assert.Equal(50f, indicator.localEulerAngles.z, 2);
		Tick(51);
		Assert.Equal(new[] { "Loading", "UI" }, probe.levels);
	}
}
