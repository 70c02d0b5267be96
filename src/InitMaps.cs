/*
 * Clones chapter and level templates to build a map screen from a chapter dictionary, mode number
 * and per-level position that subclasses supply. On entry each chapter gets a clone holding one
 * level clone per in-range level, and each level's FSM_Level machine receives mode, chapter,
 * level, branch and scene before it is shown; the slider then opens on the player's current
 * chapter.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;

[ActionCategory("UI/MapState")]
public abstract class InitMaps : FsmStateAction
{
	[UIHint(UIHint.Variable)] public FsmInt gameMode;
	[UIHint(UIHint.Variable)] public FsmInt gameChapter;
	[UIHint(UIHint.Variable)] public FsmInt gameLevel;
	[UIHint(UIHint.Variable)] public FsmInt gameBranch;

	public ItemsSlider mapSlider;
	public UIGrid mapGrid;
	public Transform templateChapter;
	public Transform templateLevel;

	protected abstract Dictionary<string, List<GameMapModel>> maps {get;}
	protected abstract int mode{get;}
	protected abstract Vector3 reposition(GameMapModel level);

	public override void Awake ()
	{
		// Templates are hidden so only clones appear; clones made from them start inactive.
		if(!Application.isPlaying)return;
		templateChapter.gameObject.SetActive(false);
		templateLevel.gameObject.SetActive(false);
	}

	public override void OnEnter ()
	{
		if(!Application.isPlaying)return;
		buildMaps();

		Finish();
	}

	private void buildMaps()
	{
		foreach(var chapter in maps)
		{
			buildLevel(chapter);
		}
		
		mapGrid.Reposition();
		// Opens at zero-based page chapter minus 1 when the stored mode is this one, so chapter 3
		// gives page 2; otherwise page 0.
		mapSlider.Show(gameMode.Value == mode ? gameChapter.Value - 1 : 0, maps.Count);
	}

	protected void buildLevel(KeyValuePair<string, List<GameMapModel>> chapter)
	{
		int chapterUnlockValue = chapter.Key.ToChapterValue();
		Transform chapterTransform = UnityEngine.Object.Instantiate(templateChapter);
		chapterTransform.name = chapterUnlockValue.ToString();
		chapterTransform.parent = templateChapter.parent;
		chapterTransform.localPosition = templateChapter.localPosition;
		chapterTransform.localRotation = templateChapter.localRotation;
		chapterTransform.localScale = templateChapter.localScale;

		foreach(var level in chapter.Value)
		{
			// Only indexes 1 to Count are placed: with 8 levels, an index of 0 or 9 is skipped.
			if(level.UnLockIndex < 1 || level.UnLockIndex > chapter.Value.Count){
				continue;
			}

			Transform levelTransform = UnityEngine.Object.Instantiate(templateLevel);
			levelTransform.name = string.Format("{0}.{1}", level.UnLockIndex, level.Branch);
			levelTransform.parent = chapterTransform;
			levelTransform.localPosition = reposition(level);
			levelTransform.localRotation = templateLevel.localRotation;
			levelTransform.localScale = templateLevel.localScale;
			
			PlayMakerFSM fsm = ActionHelpers.GetGameObjectFsm(levelTransform.gameObject, "FSM_Level");
			fsm.FsmVariables.GetFsmInt("mode").Value = mode;
			fsm.FsmVariables.GetFsmInt("chapter").Value = chapterUnlockValue;
			fsm.FsmVariables.GetFsmInt("level").Value = level.UnLockIndex;
			fsm.FsmVariables.GetFsmInt("branch").Value = level.Branch;
			fsm.FsmVariables.GetFsmString("scene").Value = level.Scene;
			// Activated only after its FSM variables are filled in.
			levelTransform.gameObject.SetActive(true);
		}
		chapterTransform.gameObject.SetActive(true);
		// UIMapChapter is only initialised for story chapters.
		if(mode == FSM_Enum.GameMode.Story) {
			chapterTransform.GetComponent<UIMapChapter> ().Initialize (chapterUnlockValue);
		}
	}
}
