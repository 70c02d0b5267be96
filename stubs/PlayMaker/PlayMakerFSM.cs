// Stand-in for PlayMaker (HutongGames.PlayMaker): the PlayMakerFSM component that runs one FSM.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// Runs its Fsm on the object it sits on: Start enters the start state, every frame runs the active
/// state's actions, disabling stops the FSM and enabling again restarts it at its start state.
/// Events sent to a disabled or inactive FSM are dropped.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
	private Fsm fsm = new Fsm();

	public Fsm Fsm
	{
		get { return fsm; }
	}

	/// <summary>The FSM's name ("FSM" unless set), as ActionHelpers.GetGameObjectFsm looks it up.</summary>
	public string FsmName
	{
		get { return fsm.Name; }
		set { fsm.Name = value; }
	}

	public FsmVariables FsmVariables
	{
		get { return fsm.Variables; }
	}

	public string ActiveStateName
	{
		get { return fsm.ActiveStateName; }
	}

	public void SendEvent(string eventName)
	{
		fsm.Event(eventName);
	}

	/// <summary>The FSM components on that object (and below it when children is true).</summary>
	internal static List<PlayMakerFSM> On(GameObject go, bool children)
	{
		List<PlayMakerFSM> found = new List<PlayMakerFSM>();
		if (go == null)
			return found;
		foreach (PlayMakerFSM f in go.transform.GetComponentsInChildren<PlayMakerFSM>(true))
		{
			if (children || f.gameObject == go)
				found.Add(f);
		}
		return found;
	}

	private void Awake()
	{
		fsm.Init(this);
	}

	private void OnEnable()
	{
		if (fsm.Started)
			fsm.Start();
	}

	private void Start()
	{
		if (!fsm.Started)
			fsm.Start();
	}

	private void OnDisable()
	{
		fsm.Stop();
	}

	private void Update()
	{
		fsm.Update(false);
	}

	private void LateUpdate()
	{
		fsm.Update(true);
	}
}
