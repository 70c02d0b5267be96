/*
 * Story map node state whose unlock flag comes from its own map model.
 */
using UnityEngine;

public class StoryMapState : AbstractMapState
{
	protected override MapMode Mode {
		get {
			return MapMode.Chapter;
		}
	}

	protected override bool Unlock {
		get {
			return base.Unlock;
		}
		set {
			base.Unlock = value;
			
			// The unlocked marker shows only for an unlocked level in the latest unlocked chapter
			// whose index is past that chapter's current unlock index.
			if(goUnlocked)goUnlocked.SetActive(value && MapModel.ChapterValue == GameManager.ChapterUnlocked &&
			                                   MapModel.UnLockIndex > GameManager.ChapterUnlockIndex[MapModel.Chapter].CurrentUnlockIndex);
		}
	}

	public override void OnEnter ()
	{
		base.OnEnter();

		Unlock = MapModel.Unlock;

		Finish();
	}
}
