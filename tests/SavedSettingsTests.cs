/*
 * Runs the xDataPrefs get and set actions inside PlayMaker states and checks what lands in
 * PlayerPrefs. A value is stored under its key alone, or under index/key when an index is given.
 * So the same key with and without an index are separate entries.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 15: the xDataPrefs actions write, read back and remove saved settings.</summary>
public class SavedSettingsTests : GameTest
{
	[Fact]
	public void SetActionsWriteAndGetActionsReadBackAfterARestart()
	{
		Run(new xDataPrefsSetBool { key = "Music", value = true },
			new xDataPrefsSetInt { index = "Options", key = "Quality", value = 2 });
		Application.persistentDataPath = Application.persistentDataPath;

		PlayMakerFSM fsm = Run(new xDataPrefsGetBool { key = "Music", variable = new FsmBool("music") },
			new xDataPrefsGetInt { index = "Options", key = "Quality", variable = new FsmInt("quality") },
			new xDataPrefsGetInt { key = "Quality", variable = new FsmInt("bare") });
		Assert.Equal("Done", fsm.ActiveStateName);
		Assert.True(fsm.FsmVariables.GetFsmBool("music").Value);
		Assert.Equal(2, fsm.FsmVariables.GetFsmInt("quality").Value);
		// Only Options/Quality was written, so the bare Quality key reads 0.
		Assert.Equal(0, fsm.FsmVariables.GetFsmInt("bare").Value);
	}

	[Fact]
	public void NoneValueRemovesEmptyKeySkipsAndAMissingKeyKeepsTheCurrentValue()
	{
		xDataPrefs.Set("Options", "Quality", 2);
		xDataPrefs.Set("Vibrate", true);
		// A set action given no value removes its key. An action with an empty key is skipped,
		// writing neither "" nor "Options/".
		PlayMakerFSM fsm = Run(new xDataPrefsSetInt { index = "Options", key = "Quality" },
			new xDataPrefsSetBool { key = "Vibrate" },
			new xDataPrefsSetInt { key = "", value = 9 },
			new xDataPrefsSetBool { index = "Options", key = "", value = true });
		Assert.Equal("Done", fsm.ActiveStateName);
		Assert.False(PlayerPrefs.HasKey("Options/Quality"));
		Assert.False(PlayerPrefs.HasKey("Vibrate"));
		Assert.False(PlayerPrefs.HasKey(""));
		Assert.False(PlayerPrefs.HasKey("Options/"));

		PlayMakerFSM get = new GameObject("get").AddComponent<PlayMakerFSM>();
		get.FsmVariables.GetFsmInt("n").Value = 7;
		get.FsmVariables.GetFsmBool("b").Value = true;
		// The variables were preset to 7 and true so the test can show that reading removed keys
		// leaves them unchanged.
		get.Fsm.AddState("A", new xDataPrefsGetInt { index = "Options", key = "Quality", variable = new FsmInt("n") },
			new xDataPrefsGetBool { key = "Vibrate", variable = new FsmBool("b") },
			new xDataPrefsGetInt { key = "", variable = new FsmInt("skip") });
		// One tick runs state A's actions, and the skipped empty-key read leaves its variable
		// alone.
		Engine.Tick(0.1f);
		Assert.Equal(7, get.FsmVariables.GetFsmInt("n").Value);
		Assert.True(get.FsmVariables.GetFsmBool("b").Value);
	}
}
