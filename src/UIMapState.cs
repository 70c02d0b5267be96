/*
 * Drives the map-selection panel. Selected resolves the chosen map from the chapter dictionary for
 * the mode into GameManager.CurrentPlayingGameMap, and a coroutine then fills in the mission text,
 * the reward and the recommended gun with its 3D model. The model is kept in a PlayMaker global
 * variable and is replaced on each selection. The class also offers chapter unlock helpers and a
 * layer lookup that the sale panels share.
 */
using UnityEngine;
using NGUITools = NGUITools_Ex;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

public class UIMapState : MonoBehaviour {
	public UILabel lbMissionMain;
	public UILabel lbMission1;
	public UILabel lbMission2;
	public GameObject goReward;
	public UILabel lbReward;
	public UILabel lbRecommendGun;
	public GameObject goModel;
	public GameObject btnGoOn;

	private static UIMapState instance = null;
	public static UIMapState Instance { get { return instance; } }

	public static int UIModelLayer { get { return LayerMask.NameToLayer("UIModel"); } }

	/// <summary>
	/// Singleton: a later copy removes only its own component and leaves the first instance in
	/// place.
	/// </summary>
	void Awake() {
		if(instance)
			Destroy(this);
		else
			instance = this;
	}

	public void Selected(int mode, int chapter, int level, int branch, bool unlock) {
		Dictionary<string, List<GameMapModel>> maps = null;
		if(mode == FSM_Enum.GameMode.Story)
			maps = GameMapDataBase.Instance.chapterMaps;
		else if(mode == FSM_Enum.GameMode.Fruit)
			maps = GameMapDataBase.Instance.fruitChapterMaps;
		else if(mode == FSM_Enum.GameMode.Infinity)
			maps = GameMapDataBase.Instance.infinityChapterMaps;
		GameManager.CurrentPlayingGameMap = maps.GetMap(chapter, level, branch);

		StartCoroutine(refresh(unlock));
		Messenger.Broadcast("WeakGuide");
	}

	private IEnumerator refresh(bool unlock) {
		// Waits one frame before reading the newly set map.
		yield return 0;

		btnGoOn._TweenAlpha(unlock && GameManager.CurrentPlayingGameMap.ChapterIsUnlock, 0);

		OnLocalize();
		goReward.SetActive(GameManager.CurrentPlayingGameMap.Infinity == MapMode.Chapter);
		lbReward.text = GameManager.CurrentPlayingGameMap.Reward.ToString("N0");

		// The previous recommended model is destroyed at once so it never shows next to the new
		// one.
		DestroyImmediate(RecommendGunModel);
		string gunID = GameManager.CurrentPlayingGameMap.RecommendGun;
		GameObject model = Resources.Load<GameObject>(string.Format("Weapons/_Models/{0}", gunID));
		RecommendGunModel = (!model) ? null : GameObjectUtils.Instantiate(model);

		if(RecommendGunModel != null) {
			RecommendGunModel.transform.parent = goModel.transform;
			RecommendGunModel.transform.Rotate(0f, -90f, 0f);
			RecommendGunModel.transform.localScale = Vector3.one * ItemsDataBase.Instance.GetGunByID(gunID).Scale;
		    RecommendGunModel.transform.localPosition = Vector3.zero;
			vp_Layer.Set(RecommendGunModel, UIModelLayer, true);
		}

		lbRecommendGun.text = ItemsDataBase.Instance.GetGunByID(GameManager.CurrentPlayingGameMap.RecommendGun).LocalizedName;
	}

	/// <summary>
	/// Backed by the global FSM variable "UIModel/RecommendGun", so PlayMaker state machines read
	/// the same object.
	/// </summary>
	private GameObject RecommendGunModel {
		get { return FsmVariables.GlobalVariables.GetFsmGameObject("UIModel/RecommendGun").Value; }
		set { FsmVariables.GlobalVariables.GetFsmGameObject("UIModel/RecommendGun").Value = value; }
	}

	public int UnlockLevelOfChapter(int chapter) {
		int max = 0;
		GameMapDataBase.Instance.chapterMaps[chapter.ToChapterString()].ForEach(delegate(GameMapModel map) {
			if(max < map.UnLockIndex)
				max = map.UnLockIndex;
		});
		int unlock = GameManager.ChapterUnlockIndex[chapter.ToChapterString()].CurrentUnlockIndex;
		// Returns the level after the player's unlock index, capped at the chapter's highest
		// UnLockIndex. With a max of 10, an index of 4 gives 5 and an index of 10 gives 10.
		return (unlock < max) ? (unlock + 1) : max;
	}

	public int BranchOfUnlockLevel(int chapter, int level) {
		return 0;
	}

	public int CheckStoryChapter(bool force = false) {
		// Returns -1 when the cache gate refuses and force is false.
		if(CACHE.DoCache(CACHE_ENUM.CheckStoryChapter) || force) {
			int tail = GameManager.ChapterUnlocked;
			int delta = 0;
			try {
				// A finished last-unlocked chapter moves the result one forward, and any exception
				// leaves delta at 0. With 5 chapters, a finished tail of 3 gives 4 and a finished
				// tail of 5 is clamped to 5.
				if(GameManager.IsChapterFinished(tail))
					delta = 1;
			}
			catch { }
			return Mathf.Clamp(tail + delta, 1, GameMapDataBase.Instance.chapterMaps.Count);
		}
		else return -1;
	}

	private void OnLocalize() {
		if(GameManager.CurrentPlayingGameMap != null) {
			lbMissionMain.text = Localization.Get(GameManager.CurrentPlayingGameMap.Infinity == MapMode.Chapter ? "MainMission" : "SpecialMission");
			lbMission1.text = GameManager.CurrentPlayingGameMap.LocalizedMission1Description;
			lbMission2.text = GameManager.CurrentPlayingGameMap.LocalizedMission2Description;
		}
	}
}
