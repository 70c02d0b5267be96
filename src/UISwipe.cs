/*
 * On entry, turns the current touch's total horizontal drag into a left or right swipe event, then
 * finishes at once.
 */
using UnityEngine;

using HutongGames.PlayMaker;

[ActionCategory("UI")]
public class UISwipe : FsmStateAction
{
	public float SwipeThreadHold;

	public FsmEvent OnSwipeLeft;
	public FsmEvent OnSwipeRight;

	private float pixelSizeAdjustment = 1.0f;
	
	public override void Awake()
	{
		if (Application.isPlaying)
			pixelSizeAdjustment = UIRoot.GetPixelSizeAdjustment(Owner);
	}

	public override void OnEnter()
	{
		Vector2 delta = UICamera.currentTouch.totalDelta;
		// Scales the drag by the UIRoot adjustment so the threshold holds across screen sizes.
		delta *= pixelSizeAdjustment;
		// A drag within ±SwipeThreadHold fires nothing; with a threshold of 50, delta.x -80 goes
		// left.
		if (delta.x < -SwipeThreadHold)
		{
			Fsm.Event(OnSwipeLeft);
		}
		else if (delta.x > SwipeThreadHold)
		{
			Fsm.Event(OnSwipeRight);
		}

		Finish();
	}
}
