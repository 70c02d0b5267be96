/*
 * Builds a three-part boss inside a level scene, sets its phase index by hand, and checks what
 * each phase does to the hit zones, HUD markers, time scale, rim materials and the boss's FSMs.
 * BuildBoss fills the private BossPartsStates fields through PlayerRig.Set while the object is
 * inactive, so every fact must call it first. Markers, Rim and CurrentHP read the results back.
 */
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>Job 9: boss phases arm one weak part each; a hit on it knocks the boss down once.</summary>
public class BossTests : LevelScene
{
	BossPartsStates states;
	BossInfo boss;
	PlayMakerFSM move, attack;
	Animator animator;
	Renderer body;
	BossHitZone[] parts;

	/// <summary>
	/// secondTakeDown becomes the takeDownDuration of the second phase only. Part numbers start at
	/// 1, so part n is parts[n - 1] and highlights material n - 1; that is why Rim(index) reads the
	/// armed part's own material.
	/// </summary>
	void BuildBoss(float secondTakeDown)
	{
		BuildLevel();
		GameObject go = new GameObject("Boss");
		// The object stays inactive until the private fields are set, so its components wake with
		// the sequence, materials, marker prefab and renderer already in place.
		go.SetActive(false);
		Fsm(go, "FSM_Main", "Idle", "GetHurt").Fsm.Variables.GetFsmFloat("CurrentHP");
		move = Fsm(go, "FSM_Move", "Walk");
		attack = Fsm(go, "FSM_Attack", "Aim");
		animator = go.AddComponent<Animator>();
		boss = go.AddComponent<BossInfo>();
		go.AddComponent<AgentEnemy>().AgentType = E_AgentType.Enemy;
		body = go.AddComponent<Renderer>();
		body.sharedMaterials = new[] { new Material(""), new Material(""), new Material("") };
		parts = new[] { "LeftArm", "RightArm", "Back" }.Select(n => Child(go, n).AddComponent<BossHitZone>()).ToArray();
		GameObject marker = new GameObject("Marker");
		marker.SetActive(false);
		marker.AddComponent<UIFollowTarget>();
		states = go.AddComponent<BossPartsStates>();
		PlayerRig.Set(states, "partStateSequence", new[]
		{
			new BossPartsStates.PartState { randomPart = new[] { 1, 2 } },
			new BossPartsStates.PartState { randomPart = new[] { 3 }, takeDownDuration = secondTakeDown },
		});
		PlayerRig.Set(states, "partColliderMaterials", Enumerable.Range(0, 3).Select(i => new BossPartsStates.PartColliderMaterial
		{
			part = i + 1, damageAbleParts = new[] { parts[i] }, highLightMaterialsIndex = new[] { i }, slowPercent = 0.5f,
		}).ToArray());
		PlayerRig.Set(states, "monsterInfo", boss);
		PlayerRig.Set(states, "highLightUIprefab", marker.transform);
		PlayerRig.Set(states, "renderer", body);
		go.SetActive(true);
		boss.MonsterProp = new MonsterProps { Model = "Boss", HP = "5000" };
		animator.SetFloat("Speed", 1);
		Tick();
		// Damage is set after the first Tick, so every shot in these facts starts from 100 before
		// any modifier.
		Gatling.ProjectileInitSetting.Damage = 100;
	}

	Transform[] Markers()
	{
		// Only HUD followers whose name starts with "Marker" count, and their targets are returned
		// so they can be compared with part transforms.
		return HUDRoot.go.GetComponentsInChildren<UIFollowTarget>().Where(f => f.name.StartsWith("Marker")).Select(f => f.target).ToArray();
	}

	float Rim(int material)
	{
		return body.materials[material].GetFloat("_RimPower");
	}

	float CurrentHP
	{
		get { return boss.FSMMainCompo.Fsm.Variables.FindFsmFloat("CurrentHP").Value; }
	}

	[Fact]
	public void EachPhaseArmsOneWeakPartWhoseFirstHitKnocksTheBossDown()
	{
		BuildBoss(3);
		states.CurrentStateSequenceIndex = 0;
		// Phase 0 picks part 1 or 2, so the armed part is found by its flag and never assumed.
		BossHitZone armed = parts.Single(p => p.TakeDownOnDamage);
		int index = System.Array.IndexOf(parts, armed);
		Assert.Equal(2f, armed.DamageModifier);
		Assert.Equal(new[] { armed.transform }, Markers());
		// 0.5 is the slowPercent given to every part in BuildBoss.
		Assert.Equal(0.5f, TimeManager.TimeScale);
		Tick(36);
		Assert.Equal(0.5f, Rim(index), 3);

		// 100 damage times the armed modifier 2 takes 200 HP, so 5000 becomes 4800. The second hit
		// also takes 200 but no longer knocks the boss down.
		armed.OnProjectileHit(Shot(Gatling), null);
		Assert.False(move.enabled || attack.enabled);
		Assert.Equal(0f, animator.GetFloat("Speed"));
		Assert.Equal(4800f, CurrentHP);
		Assert.Equal("GetHurt", boss.FSMMainCompo.ActiveStateName);
		armed.OnProjectileHit(Shot(Gatling), null);
		Assert.Equal(4600f, CurrentHP);
		Assert.False(armed.TakeDownOnDamage);

		// Moving to phase 1 ends the takedown. The old part drops to the 0.5 modifier, and only
		// part 3 is marked.
		states.CurrentStateSequenceIndex = 1;
		Assert.True(move.enabled && attack.enabled);
		Assert.Equal(1f, animator.GetFloat("Speed"));
		Assert.Equal(0.5f, armed.DamageModifier);
		Assert.Equal(new[] { parts[2].transform }, Markers());
		Tick(36);
		Assert.Equal(5f, Rim(index), 3);

		// Index 2 is past the two-entry sequence set in BuildBoss, so no part stays marked or
		// armed.
		states.CurrentStateSequenceIndex = 2;
		Assert.Empty(Markers());
		Assert.False(parts[2].TakeDownOnDamage);
		AssertRanClean();
	}

	[Fact]
	public void APhaseWithoutTakeDownTimeOnlyDisarmsAndResettingItChangesNothing()
	{
		BuildBoss(0);
		// With takeDownDuration 0, a hit on part 3 disarms it and does 200 damage, but move and
		// attack keep running.
		states.CurrentStateSequenceIndex = 1;
		// The same index is set twice to show that a repeat adds no second marker.
		states.CurrentStateSequenceIndex = 1;
		Assert.Single(Markers());
		parts[2].OnProjectileHit(Shot(Gatling), null);
		Assert.True(move.enabled && attack.enabled);
		Assert.False(parts[2].TakeDownOnDamage);
		Assert.Equal(4800f, CurrentHP);
	}

	[Fact]
	public void APartChosenAgainStopsPulsingWhenItsPhaseEndsAndAnEmptyPhaseEndsQuietly()
	{
		BuildBoss(0);
		// Part 3 is picked in two phases in a row, then a phase with no parts follows.
		PlayerRig.Set(states, "partStateSequence", new[]
		{
			new BossPartsStates.PartState { randomPart = new[] { 3 } },
			new BossPartsStates.PartState { randomPart = new[] { 3 } },
			new BossPartsStates.PartState { randomPart = new int[0] },
		});
		// Entry 2 of the material array belongs to part 3, which owns the pulse tween being
		// checked.
		var back = ((BossPartsStates.PartColliderMaterial[])typeof(BossPartsStates).GetField("partColliderMaterials", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(states))[2];
		states.CurrentStateSequenceIndex = 0;
		Tick(36);
		states.CurrentStateSequenceIndex = 1;
		// The tween is captured while phase 1 runs, so the fact can check that phase 2 kills it
		// even though the same part was chosen twice.
		Tween pulse = back.tweenSequence;
		Tick(36);
		states.CurrentStateSequenceIndex = 2;
		Assert.False(pulse.IsActive());
		// Index 3 lies past the end of the three-entry sequence.
		states.CurrentStateSequenceIndex = 3;
		Assert.Empty(Markers());
	}
}
