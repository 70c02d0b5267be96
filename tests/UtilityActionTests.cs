/*
 * Runs utility FSM actions inside a real state and checks their effect on the objects they target.
 * Fsm puts the actions into state A of a new FSM on the given object, with an Exit event leading
 * to an empty state B, so behaviour on leaving a state can be observed. Calculator provides public
 * methods for ExecuteMethod to find by name. Tests cover NGUI widgets, localization, Messenger
 * broadcasts, small math and physics actions, and method calls by name.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

/// <summary>Job 17: the utility actions, each in an FSM state on stand-in objects.</summary>
public class UtilityActionTests : GameTest
{
	/// <summary>An FSM on go whose state "A" holds the actions; "Exit" leaves it for state "B".</summary>
	static PlayMakerFSM Fsm(GameObject go, params FsmStateAction[] actions)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("A", actions);
		fsm.Fsm.AddState("B");
		fsm.Fsm.AddTransition("A", "Exit", "B");
		return fsm;
	}

	/// <summary>A component whose public methods ExecuteMethod calls.</summary>
	public class Calculator : MonoBehaviour
	{
		public int Add(int a, int b)
		{
			return a + b;
		}

		public bool IsEven(int n)
		{
			return n % 2 == 0;
		}
	}

	[Fact]
	public void ToggleAlphaAndLocalizeActionsDriveTheirWidgets()
	{
		GameObject toggle = new GameObject("toggle");
		// The toggle starts on, so the getter's read and the setter's write can be told apart.
		toggle.AddComponent<UIToggle>().value = true;
		UISprite sprite = new GameObject("sprite").AddComponent<UISprite>();
		UIPanel panel = new GameObject("panel").AddComponent<UIPanel>();
		UILabel label = new GameObject("label").AddComponent<UILabel>();
		UILocalize localize = label.gameObject.AddComponent<UILocalize>();
		UILabel keyed = toggle.AddComponent<UILabel>();
		toggle.AddComponent<UILocalize>();
		PlayMakerFSM fsm = Fsm(toggle,
			new NGUIToggleGetValue { storeValue = new FsmBool("on") },
			new NGUIToggleSetValue { newValue = false },
			new NGUIAlpha { target = sprite.gameObject, AlphaOnEnter = 0.5f, AlphaOnExit = 0f, duration = 1f },
			new NGUIAlpha { target = panel.gameObject, AlphaOnExit = 0.2f },
			new NGUIRectAlpha { Rect = panel, AlphaOnEnter = 0.6f },
			new NGUILocalize { localize = localize, key = "lb-quit-game" },
			new UILocalizeSetKey { key = "msg-quit-game" },
			new LocalizationString { key = "lb-quit-game", result = new FsmString("text") });
		// Two seconds is past the one-second fade, so the sprite has settled at 0.5.
		Tick(4, 0.5f);

		// Actions run in list order: the value was read as true before the setter turned it off.
		Assert.True(fsm.FsmVariables.GetFsmBool("on").Value);
		Assert.False(toggle.GetComponent<UIToggle>().value);
		Assert.Equal(0.5f, sprite.alpha);
		// Two actions write this panel's alpha on enter; the later NGUIRectAlpha's 0.6 is what
		// remains.
		Assert.Equal(0.6f, panel.alpha);
		Assert.Equal("Quit Game", label.text);
		// UILocalizeSetKey works on the FSM's own object, whose label now shows the new key's
		// text.
		Assert.Equal("Do you really want to quit the game?", keyed.text);
		Assert.Equal("Quit Game", fsm.FsmVariables.GetFsmString("text").Value);

		fsm.SendEvent("Exit");
		// AlphaOnExit applies to the panel at once, while the sprite's exit fade takes its full
		// duration.
		Assert.Equal(0.2f, panel.alpha);
		Tick(4, 0.5f);
		Assert.Equal(0f, sprite.alpha);
	}

	[Fact]
	public void LanguageStateSetsTheLanguageAndTheAboutButtonFollows()
	{
		GameObject about = new GameObject("about");
		about.AddComponent<AboutButtonController>();
		Tick();
		// The about button hides itself under English.
		Assert.False(about.activeSelf);

		PlayMakerFSM fsm = new GameObject("lang").AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("English");
		fsm.Fsm.AddState("Chinese", new LocalizationSelection());
		fsm.Fsm.AddGlobalTransition("CN", "Chinese");
		Tick();
		// Entering the Chinese state runs LocalizationSelection, which sets Chinese, and the about
		// button shows.
		fsm.SendEvent("CN");
		Assert.Equal("Chinese", Localization.language);
		Assert.True(about.activeSelf);
	}

	[Fact]
	public void MessengerActionsBroadcastOnceEveryFrameOrEveryNSeconds()
	{
		List<string> heard = new List<string>();
		AudioClip clip = new AudioClip();
		// Listeners differ by signature, so the one- and three-argument broadcasts on Clip reach
		// different listeners.
		Messenger.AddListener<AudioClip>("Clip", c => heard.Add(c == clip ? "clip" : "other"));
		Messenger.AddListener<AudioClip, Vector3, Quaternion>("Clip", (c, p, r) => heard.Add("at " + p.x));
		Messenger.AddListener<Vector3, Quaternion>("Pose", (p, r) => heard.Add("pose " + p.y));
		Messenger.AddListener<AudioClip>("Cn", c => heard.Add("cn"));
		Messenger.AddListener<AudioClip>("Each", c => heard.Add("each"));
		Messenger.AddListener<AudioClip>("Timed", c => heard.Add("timed"));
		Fsm(new GameObject("m"),
			new MessengerPlayAudioClip { messengerEvent = "Clip", audioClip = new FsmObject { Value = clip } },
			new MessengerPlayAudioClip { messengerEvent = "Clip", audioClip = new FsmObject { Value = clip }, position = new Vector3(3, 0, 0), rotation = Quaternion.identity },
			new MessengerVector3AndQuaternion { messengerEvent = "Pose", position = new Vector3(0, 2, 0) },
			new MessengerPlayAudioClipChinese { messengerEvent = "Cn", audioClip = new FsmObject { Value = clip } },
			new MessengerPlayAudioClip { audioClip = new FsmObject { Value = clip } },
			new MessengerPlayAudioClip { messengerEvent = "Each", audioClip = new FsmObject { Value = clip }, everyFrame = true },
			new MessengerPlayAudioClip { messengerEvent = "Timed", audioClip = new FsmObject { Value = clip }, everySeconds = 1f });
		Tick(8, 0.25f);

		// Enter-time broadcasts arrive in action order: clip alone, clip with position x 3, then
		// the pose with y 2.
		Assert.Equal(new[] { "clip", "at 3", "pose 2" }, heard.GetRange(0, 3));
		// The Chinese variant stays silent while the language is English.
		Assert.DoesNotContain("cn", heard);
		// The action with no event name logs a Messenger error instead of broadcasting.
		Assert.Contains("[Log] Messenger error!", Engine.Log);
		// everyFrame: once on enter and once on each of the 8 frames, 9 in all.
		Assert.Equal(9, heard.FindAll(h => h == "each").Count);
		// everySeconds 1 over 2 s: once on enter and once more after the interval.
		Assert.Equal(2, heard.FindAll(h => h == "timed").Count);
		// Entered late, the timed broadcast still waits its interval after the one on enter.
		Messenger.AddListener<AudioClip>("Late", c => heard.Add("late"));
		Fsm(new GameObject("late"), new MessengerPlayAudioClip { messengerEvent = "Late", audioClip = new FsmObject { Value = clip }, everySeconds = 1f });
		Tick(3, 0.25f);
		// 0.75 s is under the interval, so only the enter broadcast happened.
		Assert.Single(heard.FindAll(h => h == "late"));

		Localization.language = "Chinese";
		Fsm(new GameObject("cn"), new MessengerPlayAudioClipChinese { messengerEvent = "Cn", audioClip = new FsmObject { Value = clip } });
		Tick();
		Assert.Contains("cn", heard);
	}

	[Fact]
	public void MathMaterialRagdollComponentParticleAndToggleActionsDoTheirStep()
	{
		Material mat = new Material("m");
		GameObject body = new GameObject("body");
		GameObject bone = Child(body, "bone");
		Rigidbody rb = bone.AddComponent<Rigidbody>();
		rb.isKinematic = true;
		Animator animator = body.AddComponent<Animator>();
		ParticleSystem ps = bone.AddComponent<ParticleSystem>();
		FsmObject found = new FsmObject("found") { ObjectType = typeof(Rigidbody) };
		PlayMakerFSM fsm = Fsm(body,
			new IntRemainder { integer1 = -7, integer2 = 3, storeResult = new FsmInt("rem") },
			new CompareMaterial { materialVariable = new FsmMaterial { Value = mat }, compareTo = new FsmMaterial { Value = new Material(mat) }, storeResult = new FsmBool("same"), equalEvent = new FsmEvent("Exit") },
			new EnableRigdoll { enable = true },
			new GetComponentInChildren { storeComponent = found },
			new PlayParticleSystem { ps = ps },
			new AudioToggle { toggle = false },
			new EveryplayToggle { toggle = true });
		fsm.Fsm.AddState("Same", new CompareMaterial { materialVariable = new FsmMaterial { Value = mat }, compareTo = new FsmMaterial { Value = mat }, equalEvent = new FsmEvent("Back") });
		fsm.Fsm.AddState("Off", new EnableRigdoll { enable = false });
		fsm.Fsm.AddTransition("Same", "Back", "Off");
		fsm.Fsm.AddGlobalTransition("Same", "Same");
		try
		{
			Tick();
			// C# remainder keeps the dividend's sign: -7 % 3 is -1.
			Assert.Equal(-1, fsm.FsmVariables.GetFsmInt("rem").Value);
			// A copied material is a different object, so the comparison fails, no Exit is sent
			// and the FSM stays in A.
			Assert.False(fsm.FsmVariables.GetFsmBool("same").Value);
			// Ragdoll on: the child rigidbody stops being kinematic and the Animator is turned
			// off.
			Assert.False(rb.isKinematic);
			Assert.False(animator.enabled);
			// The component search uses the FsmObject's ObjectType and finds the child's
			// Rigidbody.
			Assert.Same(rb, found.Value);
			Assert.True(ps.isPlaying);
			Assert.Equal("A", fsm.ActiveStateName);
			// AudioToggle with false turns mute on.
			Assert.True(AudioController.Mute);
			Assert.True(GameManager.EnableEveryplay);

			fsm.SendEvent("Same");
			// Comparing a material with itself sends Back, so Same passes straight to Off, where
			// the ragdoll is turned off again.
			Assert.Equal("Off", fsm.ActiveStateName);
			Assert.True(rb.isKinematic);
			Assert.True(animator.enabled);
		}
		finally
		{
			// Everyplay is switched back off even if an assertion fails.
			GameManager.EnableEveryplay = false;
		}
	}

	[Fact]
	public void ExecuteMethodCallsByNameStoresTheResultAndSendsBoolEvents()
	{
		GameObject go = new GameObject("calc");
		go.AddComponent<Calculator>();
		PlayMakerFSM fsm = Fsm(go,
			new ExecuteMethod { behaviour = "Calculator", methodName = "Add", parameters = new[] { new FsmVar(new FsmInt("x")), new FsmVar(new FsmInt("y")) }, storeResult = new FsmVar(new FsmInt("sum")) },
			new ExecuteMethod { behaviour = "Calculator", methodName = "IsEven", parameters = new[] { new FsmVar(new FsmInt("x")) }, trueEvent = new FsmEvent("Exit"), falseEvent = new FsmEvent("Odd") });
		fsm.Fsm.AddState("Odd", new ExecuteMethod { behaviour = "Missing", methodName = "Add" },
			new ExecuteMethod { behaviour = "Calculator", methodName = "Subtract" });
		fsm.Fsm.AddTransition("A", "Odd", "Odd");
		// Variables are set before the first tick, so the actions read 3 and 4 on enter.
		fsm.FsmVariables.GetFsmInt("x").Value = 3;
		fsm.FsmVariables.GetFsmInt("y").Value = 4;
		Tick();

		Assert.Equal(7, fsm.FsmVariables.GetFsmInt("sum").Value);
		// 3 is odd, so IsEven's false event leads to Odd.
		Assert.Equal("Odd", fsm.ActiveStateName);
		// An unknown behaviour name and an unknown method each log an error, and the FSM carries
		// on.
		Assert.Contains("[Error] Behaviour is invalid!\n", Engine.Log);
		Assert.Contains("[Error] Method Name is invalid: Subtract\n", Engine.Log);
		AssertRanClean();
	}
}
