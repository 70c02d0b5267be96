/*
 * Runs one map node's PlayMaker state: on entry it looks up the node's map model by the FSM
 * chapter, level and branch variables in the dictionary chosen by Mode, then fills the name label,
 * icon and stars. Subclasses supply Mode, call base.OnEnter and then set Unlock, which recolours
 * the node and toggles its lock and star objects.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections.Generic;

[ActionCategory("UI/MapState")]
public abstract class AbstractMapState : FsmStateAction
{
	public GameObject goStars;
	[RequiredField]public GameObject goLocked;
	public GameObject goUnlocked;
	[RequiredField]public UISprite spLevel;
	[RequiredField]public UILocalize lclName;

	public Color colorLocked;
	public Color colorUnlock;

	protected abstract MapMode Mode{get;}
	protected GameMapModel MapModel;

	private bool unlock;
	protected virtual bool Unlock {
		get { 
			return unlock;
		}
		set {
			unlock = value;
			Owner.GetComponent<UISprite>().color = value ? colorUnlock : colorLocked;
			goLocked.SetActive(!value);
			if(goStars){
				goStars.SetActive(value);
			}
			// Mirrors the state into the FSM bool "unlock" so later FSM states can branch on it.
			Fsm.Variables.GetFsmBool("unlock").Value = value;
		}
	}

	protected int Stars {
		set { 
			// With a value of 3 this sends the event "Stars/3" to the FSM_Stars machine on
			// goStars.
			if(goStars)Fsm.SendEventToFsmOnGameObject(goStars, "FSM_Stars", string.Format("Stars/{0}", value));
		}
	}

	void init ()
	{
		try {
			Dictionary<string, List<GameMapModel>> chapterMaps = null;
			switch(Mode){
			case MapMode.Chapter:
				chapterMaps = GameMapDataBase.Instance.chapterMaps;
				break;
			case MapMode.Fruit:
				chapterMaps = GameMapDataBase.Instance.fruitChapterMaps;
				break;
			case MapMode.Infinity:
				chapterMaps = GameMapDataBase.Instance.infinityChapterMaps;
				break;
			}
			MapModel = chapterMaps.GetMap(Fsm.Variables.GetFsmInt("chapter").Value,
				Fsm.Variables.GetFsmInt("level").Value,
				Fsm.Variables.GetFsmInt("branch").Value);
		} catch(System.Exception e) {
			// On a failed lookup the node is hidden and MapModel stays unset.
			Fsm.GameObject.SetActive(false);
			DEBUG.LogError(e.Message);
		}
	}

	public override void OnEnter ()
	{
		init();
		if(MapModel == null){
			return;
		}

		lclName.key = MapModel.ID;
		// OnLocalize is sent so the label uses the new key right away; a missing receiver is not
		// an error.
		lclName.SendMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
		// An empty Icon keeps the sprite the template already had.
		if(!string.IsNullOrEmpty(MapModel.Icon)){
			spLevel.spriteName = MapModel.Icon;
			spLevel.MakePixelPerfect();
		}
		Stars = MapModel.PlayerMap.MapValue;
	}
}
