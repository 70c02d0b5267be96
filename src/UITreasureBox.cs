/*
 * Shows a treasure box for each queued request. Static Show calls enqueue a duration. OnUpdate
 * takes at most one task per frame, has the model draw, hides its object and stores the duration
 * in the FSM float "duration". It then sends "TreasureBox/Show" for the FSM to play. openBox
 * forwards to the model and closeBox sends "TreasureBox/Hide". OnEnter purges the model when one
 * is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

using HutongGames.PlayMaker; 

[ActionCategory("UI")]
public class UITreasureBox : FsmStateAction 
{
	class Task {
		public string msg;
		public string sprite;
		public float duration;
	}

	public TreasureBoxModel model;

	public float defaultDuration = 2;

	static Queue<Task> taskQueue = new Queue<Task>();

	public override void OnUpdate() 
	{
		if (taskQueue.Count > 0) 
		{
			var task = taskQueue.Dequeue();

			model.Draw(this);
			model.gameObject.SetActive(false);

			// A duration of zero or less falls back to defaultDuration, so Show("x") waits 2.
			Fsm.GetFsmFloat("duration").Value = task.duration > 0 ? task.duration : defaultDuration;

			Fsm.Event("TreasureBox/Show");
		}
	}

	public void openBox() {
		model.OpenTreasureBox();
	}

	public void closeBox() {
		Fsm.Event("TreasureBox/Hide");
	}

	static public void Show(string msg, string sprite = null, float duration = 0) {
		taskQueue.Enqueue(new Task() {
			msg = msg,
			sprite = sprite,
			duration = duration
		});
	}

	static public void Show(string msg, float duration) {
		Show(msg, null, duration);
	}

	public override void OnEnter()
	{
		if (model != null)
		{
			model.Purge();
		}
	}
}
