/*
 * Builds the infinity-mode map from infinityChapterMaps, placing each level at a named anchor
 * child within its own chapter's anchor group.
 */
using UnityEngine;
using System.Collections.Generic;


public class InitInfinityMaps : InitMaps
{
	public Transform[] anchors;

	protected override Dictionary<string, List<GameMapModel>> maps {
		get {
			return GameMapDataBase.Instance.infinityChapterMaps;
		}
	}

	protected override int mode {
		get {
			return FSM_Enum.GameMode.Infinity;
		}
	}

	protected override Vector3 reposition (GameMapModel level)
	{
		// Chapter values start at 1, so chapter 1 uses anchors[0].
		return anchors[level.ChapterValue - 1].FindChild(string.Format("a{0}", level.UnLockIndex)).localPosition;
	}
}
