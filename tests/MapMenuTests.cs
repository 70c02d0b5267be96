/*
 * Builds map screens from bare templates under an inactive root and checks the chapter grid, level
 * nodes, star states, unlock flags and the selected-level panel. The data comes from saved unlock
 * progress and GameMapDataBase. Screen wires an InitStoryMaps or InitInfinityMaps action into a
 * root FSM, and State builds the level-node template with the map-state action in its FSM.
 * Activating the root and ticking lets those actions clone templates into chapters and nodes.
 * UIMapState.Selected fills its labels a tick after the map is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 3: the map screen's chapters and level nodes, level selection and unlock rules.</summary>
public class MapMenuTests : GameTest
{
	public override void Dispose()
	{
		// Clearing the CheckStoryChapter cache keeps one fact's chapter result from leaking into
		// the next.
		CACHE.UndoCache(CACHE_ENUM.CheckStoryChapter);
		base.Dispose();
	}

	/// <summary>
	/// The node template holds a stars FSM with states 0–3, each reached by the global event
	/// "Stars/&lt;n&gt;". It also has Locked, New, Icon and Name children, and a FSM_Level whose
	/// Show state runs the given map-state action. Locked nodes are coloured red and unlocked ones
	/// white, so AssertNode can tell them apart.
	/// </summary>
	static T State<T>(T state, Transform parent) where T : AbstractMapState
	{
		GameObject level = Child(parent.gameObject, "Level");
		level.AddComponent<UISprite>();
		state.goStars = Child(level, "Stars");
		PlayMakerFSM stars = state.goStars.AddComponent<PlayMakerFSM>();
		stars.FsmName = "FSM_Stars";
		stars.Fsm.AddState("Idle");
		for (int i = 0; i <= 3; i++)
		{
			stars.Fsm.AddState(i.ToString());
			stars.Fsm.AddGlobalTransition("Stars/" + i, i.ToString());
		}
		state.goLocked = Child(level, "Locked");
		state.goUnlocked = Child(level, "New");
		state.goUnlocked.SetActive(false);
		state.spLevel = Child(level, "Icon").AddComponent<UISprite>();
		GameObject label = Child(level, "Name");
		label.AddComponent<UILabel>();
		state.lclName = label.AddComponent<UILocalize>();
		state.colorLocked = Color.red;
		state.colorUnlock = Color.white;
		PlayMakerFSM fsm = level.AddComponent<PlayMakerFSM>();
		fsm.FsmName = "FSM_Level";
		fsm.Fsm.AddState("Show", state);
		return state;
	}

	/// <summary>A map screen under an inactive root: grid, slider, templates and anchors a1..a3 per chapter.</summary>
	static void Screen(InitMaps init, AbstractMapState node)
	{
		GameObject root = new GameObject("MapScreen");
		root.SetActive(false);
		init.mapGrid = Child(root, "Grid").AddComponent<UIGrid>();
		init.mapSlider = Child(root, "Slider").AddComponent<ItemsSlider>();
		init.mapSlider.content = init.mapGrid.transform;
		init.templateChapter = Child(init.mapGrid.gameObject, "Chapter").transform;
		if (init is InitStoryMaps)
			init.templateChapter.gameObject.AddComponent<UIMapChapter>().lblTitle = Child(init.templateChapter.gameObject, "Title").AddComponent<UILabel>();
		State(node, root.transform);
		init.templateLevel = root.transform.Find("Level");
		// Anchor aN of set c sits at (100N + c, 50N), so a node's x shows which anchor set placed
		// it. Story screens get only set 0, and infinity screens get both sets.
		Transform[] anchors = new Transform[2];
		for (int c = 0; c < 2; c++)
		{
			anchors[c] = Child(root, "Anchors" + c).transform;
			for (int i = 1; i <= 3; i++)
				Child(anchors[c].gameObject, "a" + i).transform.localPosition = new Vector3(100 * i + c, 50 * i, 0);
		}
		if (init is InitStoryMaps)
			((InitStoryMaps)init).anchors = anchors[0];
		else
			((InitInfinityMaps)init).anchors = anchors;
		init.gameMode = new FsmInt("GameMode");
		init.gameChapter = new FsmInt("GameChapter");
		root.AddComponent<PlayMakerFSM>().Fsm.AddState("Init", init);
		root.SetActive(true);
		// The ticks let the Init and Show actions run after activation.
		Tick(3);
	}

	static PlayMakerFSM Fsm(Transform node)
	{
		return ActionHelpers.GetGameObjectFsm(node.gameObject, "FSM_Level");
	}

	static void AssertNode(Transform node, bool unlock, bool isNew)
	{
		// A node counts as unlocked when its sprite is white, Locked is hidden, Stars is shown and
		// its FSM's unlock flag is set. New is checked on its own.
		Assert.Equal(unlock ? Color.white : Color.red, node.GetComponent<UISprite>().color);
		Assert.Equal(!unlock, node.Find("Locked").gameObject.activeSelf);
		Assert.Equal(unlock, node.Find("Stars").gameObject.activeSelf);
		Assert.Equal(unlock, Fsm(node).FsmVariables.GetFsmBool("unlock").Value);
		Assert.Equal(isNew, node.Find("New").gameObject.activeSelf);
	}

	[Fact]
	public void StoryScreenBuildsChaptersAndNodesFromMapsAndProgress()
	{
		// Progress 1 in chapter 1 and 2 stars on map-1-1. Chapter 2 is selected, which shifts the
		// grid to x -1024.
		xDataPrefs.Set(GameManager.UserDocument, "UnlockIndex_Chapter1", 1);
		xDataPrefs.Set(GameManager.UserDocument, "MapStars_map-1-1", 2);
		FSMs.GameMode.Value = FSM_Enum.GameMode.Story;
		FSMs.GameChapter.Value = 2;
		InitStoryMaps init = new InitStoryMaps();
		Screen(init, new StoryMapState());

		Assert.False(init.templateChapter.gameObject.activeSelf);
		Assert.False(init.templateLevel.gameObject.activeSelf);
		Transform c1 = init.mapGrid.transform.Find("1"), c2 = init.mapGrid.transform.Find("2");
		// The grid holds the hidden template plus chapters 1 and 2, and chapter 2 sits one 200
		// step along.
		Assert.Equal(3, init.mapGrid.transform.childCount);
		Assert.Equal(new Vector3(200, 0, 0), c2.localPosition);
		Assert.Equal(-1024f, init.mapGrid.transform.localPosition.x);
		Assert.Equal("Chapter 1: Outbreak", c1.GetComponentInChildren<UILabel>().text);
		// Four children: the title and three level nodes, each named "level.branch".
		Assert.Equal(4, c1.childCount);

		Transform n1 = c1.Find("1.0");
		// The first node sits on anchor a1 of set 0, at (100, 50).
		Assert.Equal(new Vector3(100, 50, 0), n1.localPosition);
		Assert.Equal(new Vector3(200, 100, 0), c1.Find("2.0").localPosition);
		FsmVariables v = Fsm(n1).FsmVariables;
		Assert.Equal(new[] { 0, 1, 1, 0 }, new[] { v.GetFsmInt("mode").Value, v.GetFsmInt("chapter").Value, v.GetFsmInt("level").Value, v.GetFsmInt("branch").Value });
		Assert.Equal("Level_1_1", v.GetFsmString("scene").Value);
		Assert.Equal("map-1-1", n1.GetComponentInChildren<UILocalize>().key);
		Assert.Equal("First Contact", n1.Find("Name").GetComponent<UILabel>().text);
		Assert.Equal("icon_map_1_1", n1.Find("Icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("2", n1.Find("Stars").GetComponent<PlayMakerFSM>().ActiveStateName);

		// With unlock index 1, levels 1 and 2 are open and only level 2 is marked new. Level 3 and
		// all of chapter 2 stay locked.
		AssertNode(n1, true, false);
		AssertNode(c1.Find("2.0"), true, true);
		AssertNode(c1.Find("3.0"), false, false);
		AssertNode(c2.Find("1.0"), false, false);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[Exception]") || l.StartsWith("[Error]"));
	}

	[Fact]
	public void ModeNodesFollowTheModeFlagAndAFailedLookupHidesTheNode()
	{
		xDataPrefs.Set(GameManager.UserDocument, "UnlockIndex_Chapter1", 3);
		xDataPrefs.Set(GameManager.UserDocument, "UnlockIndex_Chapter2", 2);
		FSMs.GameMode.Value = FSM_Enum.GameMode.Infinity;
		FSMs.GameChapter.Value = 2;
		InitStoryMaps story = new InitStoryMaps();
		Screen(story, new StoryMapState());
		// In Infinity mode the story grid is not shifted to the selected chapter.
		Assert.Equal(0f, story.mapGrid.transform.localPosition.x);
		InitInfinityMaps init = new InitInfinityMaps();
		Screen(init, new InfinityMapState());

		Transform node = init.mapGrid.transform.Find("1").Find("1.0");
		Assert.Equal(new Vector3(100, 50, 0), node.localPosition);
		Assert.Equal(FSM_Enum.GameMode.Infinity, Fsm(node).FsmVariables.GetFsmInt("mode").Value);
		Assert.Equal("icon_infinity_1", node.Find("Icon").GetComponent<UISprite>().spriteName);
		AssertNode(node, true, false);

		// A fruit node whose variables name no map is hidden, the lookup logged, and nothing more read.
		GameObject root = new GameObject("Root");
		root.SetActive(false);
		FruitMapState fruit = State(new FruitMapState(), root.transform);
		// Chapter 9 names no map, so the lookup fails. The node hides itself and logs an error
		// naming the chapter.
		Fsm(fruit.goLocked.transform.parent).FsmVariables.GetFsmInt("chapter").Value = 9;
		root.SetActive(true);
		Tick(2);
		Assert.False(fruit.goLocked.transform.parent.gameObject.activeSelf);
		Assert.Contains(Engine.Log, l => l.StartsWith("[Error]") && l.Contains("chapter 9"));
		AssertRanClean();
	}

	[Fact]
	public void SelectingALevelSetsTheMapThenFillsThePanelAFrameLater()
	{
		Engine.RegisterResource("Weapons/_Models/zhuqiang03", new GameObject("zhuqiang03"));
		GameObject go = new GameObject("MapPanel");
		UIMapState ui = go.AddComponent<UIMapState>();
		ui.lbMissionMain = go.AddComponent<UILabel>();
		ui.lbMission1 = Child(go, "M1").AddComponent<UILabel>();
		ui.lbMission2 = Child(go, "M2").AddComponent<UILabel>();
		ui.goReward = Child(go, "Reward");
		ui.lbReward = ui.goReward.AddComponent<UILabel>();
		ui.lbRecommendGun = Child(go, "Gun").AddComponent<UILabel>();
		ui.goModel = Child(go, "Model");
		ui.btnGoOn = Child(go, "GoOn");
		UISprite goOn = ui.btnGoOn.AddComponent<UISprite>();

		// The current map is set at once, but the labels stay empty until the next tick.
		ui.Selected(FSM_Enum.GameMode.Story, 1, 1, 0, true);
		Assert.Equal("map-1-1", GameManager.CurrentPlayingGameMap.ID);
		Assert.True(string.IsNullOrEmpty(ui.lbMission1.text));
		Tick();
		Assert.Equal(new[] { "Main Mission", "Kill all enemies", "Make 3 headshots", "500", "M4A1" },
			new[] { ui.lbMissionMain.text, ui.lbMission1.text, ui.lbMission2.text, ui.lbReward.text, ui.lbRecommendGun.text });
		Assert.True(ui.goReward.activeSelf);
		Assert.Equal(1f, goOn.alpha);
		Transform model = ui.goModel.transform.GetChild(0);
		// The recommended gun model is cloned under goModel, scaled by 300 and moved to the
		// UIModel layer.
		Assert.Equal(Vector3.one * 300, model.localScale);
		Assert.Equal(LayerMask.NameToLayer("UIModel"), model.gameObject.layer);

		// Chapter 2 is still locked and its gun has no model; fruit maps give no reward.
		ui.Selected(FSM_Enum.GameMode.Story, 2, 1, 0, true);
		Tick();
		Assert.Equal(0f, goOn.alpha);
		Assert.Equal(0, ui.goModel.transform.childCount);
		Assert.Null(FsmVariables.GlobalVariables.GetFsmGameObject("UIModel/RecommendGun").Value);
		ui.Selected(FSM_Enum.GameMode.Fruit, 1, 1, 0, true);
		Tick();
		Assert.Equal("Special Mission", ui.lbMissionMain.text);
		Assert.False(ui.goReward.activeSelf);
		AssertRanClean();
	}

	[Fact]
	public void UnlockRulesFollowChapterProgress()
	{
		var story = GameMapDataBase.Instance.chapterMaps;
		GameMapModel m11 = story.GetMap(1, 1, 0), m12 = story.GetMap(1, 2, 0), m21 = story.GetMap(2, 1, 0);
		GameMapModel fruit = GameMapDataBase.Instance.fruitChapterMaps.GetMap(1, 1, 0);
		GameMapModel endless = GameMapDataBase.Instance.infinityChapterMaps.GetMap(1, 1, 0);
		UIMapState ui = new GameObject("MapPanel").AddComponent<UIMapState>();
		// The cache is cleared after the panel is created so that the first CheckStoryChapter
		// computes its answer from the current progress.
		CACHE.UndoCache(CACHE_ENUM.CheckStoryChapter);

		Assert.Equal(new[] { true, false, false, false, false, false }, new[] { m11.Unlock, m12.Unlock, m21.Unlock, m21.ChapterIsUnlock, fruit.ChapterIsUnlock, endless.ChapterIsUnlock });
		Assert.Equal(1, ui.UnlockLevelOfChapter(1));
		Assert.Equal(1, ui.CheckStoryChapter());

		// Unlock index 3 opens map 2-1 and the chapter-2 and fruit chapters, but not the infinity
		// chapter or map 2-2. CheckStoryChapter then returns -1 without its flag and 2 with it.
		xDataPrefs.Set(GameManager.UserDocument, "UnlockIndex_Chapter1", 3);
		Assert.Equal(new[] { true, true, true, false }, new[] { m21.Unlock, m21.ChapterIsUnlock, fruit.ChapterIsUnlock, endless.ChapterIsUnlock });
		Assert.False(story.GetMap(2, 2, 0).Unlock);
		Assert.Equal(3, ui.UnlockLevelOfChapter(1));
		Assert.Equal(-1, ui.CheckStoryChapter());
		Assert.Equal(2, ui.CheckStoryChapter(true));
		// Progress in chapter 2 is what opens the infinity chapter.
		xDataPrefs.Set(GameManager.UserDocument, "UnlockIndex_Chapter2", 2);
		Assert.True(endless.ChapterIsUnlock);
		Assert.Equal(2, ui.CheckStoryChapter(true));

		Assert.Equal("Score 5000 points", fruit.LocalizedMission1Description);
	}
}
