using System.Collections.Generic;
using HutongGames.PlayMaker;

/// <summary>
/// The "new weapon" notice that drops down from the top. Requests queue and the FSM state running
/// this action shows one per frame.
/// </summary>
[ActionCategory("UI")]
public class UIDropDown : FsmStateAction
{
	public UILabel lblName;
	public UISprite sprite;

	/// <summary>
	/// Static so a notice can be queued from anywhere before the action runs.
	/// </summary>
	static Queue<GunModel> taskQueue = new Queue<GunModel>();

	public override void OnUpdate()
	{
		if (taskQueue.Count > 0)
		{
			GunModel gun = taskQueue.Dequeue();
			lblName.text = gun.LocalizedName;
			// Gun icons are named by gun ID.
			if (sprite)
				sprite.spriteName = gun.ID;
			Fsm.Event("UI_DropDown/Show");
		}
	}

	/// <summary>
	/// Queues the notice for a gun the player just got.
	/// </summary>
	public static void ShowGetNewWeapon(GunModel gun)
	{
		taskQueue.Enqueue(gun);
	}
}
