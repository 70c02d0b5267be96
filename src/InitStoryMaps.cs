/*
 * Builds the story map from chapterMaps; every chapter shares one anchor set, so a level's
 * position depends only on its unlock index.
 */
using UnityEngine;
using System.Collections.Generic;


public class InitStoryMaps : InitMaps
{
	public Transform anchors;

	protected override Dictionary<string, List<GameMapModel>> maps {
		get {
			return GameMapDataBase.Instance.chapterMaps;
		}
	}

	protected override int mode {
		get {
			return FSM_Enum.GameMode.Story;
		}
	}

	protected override Vector3 reposition (GameMapModel level)
	{
		return anchors.FindChild(string.Format("a{0}", level.UnLockIndex)).localPosition;
	}
}
