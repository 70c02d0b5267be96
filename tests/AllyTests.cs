/*
 * Builds a level with two equipped allies, each made from a registered prefab that holds a main
 * FSM, an attack FSM and AllyInfo. The tests check how AlliesController creates, places, buffs and
 * removes the allies, and how an ally shoots, takes damage and revives. StartLevel is the shared
 * setup. Dispose undoes the equipping it does through ItemsDataBase.Instance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 10: the level's allies, their skills, their pistol and their health.</summary>
public class AllyTests : LevelScene
{
	static AllyModel Model(int id)
	{
		return ItemsDataBase.Instance.GetAlly(id.ToString());
	}

	/// <summary>Equips both allies and registers their prefabs (main FSM, attack FSM, AllyInfo).</summary>
	AlliesController StartLevel()
	{
		// Ally 1 goes to slot 1 and ally 2 to slot 2.
		Model(1).IdxEquiped = 1;
		Model(2).IdxEquiped = 2;
		for (int id = 1; id <= 2; id++)
		{
			GameObject prefab = new GameObject("ally0" + id);
			prefab.SetActive(false);
			// Each ally starts at 100 CurrentHP, the figure the damage test counts down from.
			Fsm(prefab, "FSM_Main", "Idle", "StartAttack", "GetHurt", "OnRevive").Fsm.Variables.GetFsmFloat("CurrentHP").Value = 100;
			Fsm(prefab, "FSM_Attack", "Aim");
			prefab.AddComponent<AllyInfo>();
			Engine.RegisterResource("Prefabs/ally0" + id, prefab);
			prefab.SetActive(true);
		}
		BuildLevel(LevelMode.Normal, "Ally1", "Ally2", "Target");
		AlliesController controller = new GameObject("Allies").AddComponent<AlliesController>();
		Tick();
		// Where(a => a) drops empty slots through Unity's object truth test. Each ally's second
		// PlayMakerFSM is the FSM_Attack added second above.
		foreach (AllyInfo ally in controller.AllAllies.Where(a => a))
		{
			ally.FSMAttackCompo = ally.GetComponents<PlayMakerFSM>()[1];
		}
		return controller;
	}

	/// <summary>
	/// Clears the slots StartLevel set, since the models are reached through the static
	/// ItemsDataBase.Instance.
	/// </summary>
	public override void Dispose()
	{
		Model(1).IdxEquiped = 0;
		Model(2).IdxEquiped = 0;
		base.Dispose();
	}

	[Fact]
	public void EquippedAlliesComeWithTheirLevelsPropsTakePositionsAttackAndLeaveWithTheController()
	{
		// Read from the models before the level starts, to compare with the props the allies
		// receive.
		float hp = Model(1).CurrentParam(AllyModel.Attributes.HP), damage = Model(2).CurrentParam(AllyModel.Attributes.Damage);
		AlliesController controller = StartLevel();
		AllyInfo[] allies = controller.AllAllies;
		Assert.Equal(new[] { 1, 2 }, allies.Select(a => a.No));
		Assert.Equal(new[] { hp, damage }, new[] { allies[0].AllyProps.HP, allies[1].AllyProps.Damage });
		Assert.Equal(new[] { "Leadership", "Field Medic" }, allies.Select(a => a.AllySkills.Name));

		// Ally1 and Ally2 are the positions BuildLevel named, and the allies take them in order.
		controller.SetAlliesPositions(new[] { Level.AllPositions["Ally1"], Level.AllPositions["Ally2"] });
		Assert.Equal(new[] { new Vector3(0, 0, 10), new Vector3(1, 0, 10) }, allies.Select(a => a.transform.position));
		controller.StartCoroutine(controller.StartAttack());
		// After 31 ticks of StartAttack, every main FSM is in its StartAttack state.
		Tick(31);
		Assert.All(allies, a => Assert.Equal("StartAttack", a.FSMMainCompo.ActiveStateName));
		controller.StopAttack();
		Assert.All(allies, a => Assert.False(a.FSMAttackCompo.enabled));

		// Kept across the scene load, the controller's allies survive it; destroying the
		// controller takes them along two ticks later.
		Object.DontDestroyOnLoad(controller.gameObject);
		Engine.RegisterScene("Next", () => { });
		Application.LoadLevelAsync("Next");
		Tick(5);
		Assert.All(allies, a => Assert.True(a));
		Object.Destroy(controller.gameObject);
		Tick(2);
		Assert.All(allies, a => Assert.False(a));

		// A new controller in a level whose GamingManager has the same positions rebuilds the
		// allies with the same HP.
		AlliesController again = new GameObject("Allies").AddComponent<AlliesController>();
		new GameObject("Level").AddComponent<GamingManager>().AllPositions = Level.AllPositions;
		Tick();
		Assert.Equal(hp, again.AllAllies[0].AllyProps.HP);
		AssertRanClean();
	}

	[Fact]
	public void NoAllyLevelsCreateNoAlliesAndTheLockHidesThem()
	{
		// On a no-ally level every slot stays null; AllyLock then hides its objects and clears the
		// hard-guide mission id set here.
		GameManager.IsNoAllyLevel = true;
		GameManager.MissionIsHardGuidingID = "fuqiang01";
		AlliesController controller = StartLevel();
		Assert.All(controller.AllAllies, a => Assert.Null(a));

		GameObject slot = new GameObject("AllySlot");
		Run(new AllyLock { gos = new[] { slot } });
		Assert.False(slot.activeSelf);
		Assert.Null(GameManager.MissionIsHardGuidingID);
	}

	[Fact]
	public void SkillBuffsAddAndCancelWhileHealingIsReplaced()
	{
		AlliesController controller = StartLevel();
		AllySkills leader = controller.AllAllies[0].AllySkills, medic = controller.AllAllies[1].AllySkills;
		int changes = 0;
		System.Action counted = () => changes++;
		AlliesController.OnAlliesEffectChange += counted;
		controller.IncreaseAllySkillBenifits(leader);
		controller.IncreaseAllySkillBenifits(medic);
		controller.IncreaseAllySkillBenifits(medic);
		AlliesController.OnAlliesEffectChange -= counted;
		Assert.Equal(3, changes);
		// Leader once and medic twice gives three change events. Attack ×1.1 comes from the
		// leader's +10%, and critical 1 + 2 × 0.05 = 1.1 and magazine 1 + 2 × 0.2 = 1.4 stack.
		// Healing stays at 5 HP every 10 s, so the second medic add replaced it.
		Assert.Equal(new[] { 1.1f, 1.1f, 1.4f, 10f, 5f }, new[] { controller.AttackBuff, controller.CriticalBuff, controller.AmmoBuff, controller.RestoreHPFrequency, controller.RestoreHPBuff });
		// One decrease each: critical and magazine drop one step to 1.05 and 1.2, attack goes back
		// to 1, and healing goes to 0 although it was added twice.
		controller.DecreaseAllySkillBenifits(medic);
		controller.DecreaseAllySkillBenifits(leader);
		Assert.Equal(new[] { 1f, 1.05f, 1.2f, 0f, 0f }, new[] { controller.AttackBuff, controller.CriticalBuff, controller.AmmoBuff, controller.RestoreHPFrequency, controller.RestoreHPBuff });
	}

	[Fact]
	public void APistolShotThatPassesItsRollHitsALiveMonsterAndAlliesGetHurtDieAndRevive()
	{
		AllyInfo ally = StartLevel().AllAllies[0];
		MonsterInfo monster = Monster("Soldier01", new MonsterProps { Model = "Soldier01", HP = "100" }, "Body");
		monster.transform.position = new Vector3(0, 0, 10);
		Tick();
		Vector3 from = new Vector3(0, 0, 3);
		// A hit rate of 0 misses, and 100 hits once for the ally's Damage.
		ally.AllyProps.HitRate = 0;
		ally.Attack(from, monster.transform.position);
		Assert.Equal(100f, monster.HP);
		ally.AllyProps.HitRate = 100;
		ally.Attack(from, monster.transform.position);
		Assert.Equal(100f - ally.AllyProps.Damage, monster.HP);
		// A shot away from the monster, and then one after the monster has left the live list,
		// both leave its HP unchanged.
		ally.Attack(from, new Vector3(0, 0, -10));
		Level.AllLiveMonsters.Clear();
		ally.Attack(from, monster.transform.position);
		Assert.Equal(100f - ally.AllyProps.Damage, monster.HP);

		// From 100 HP, 30 damage leaves 70, switches to GetHurt and stops the attack FSM. Another
		// 80 takes HP below zero and the ally dies, and Revive returns it to StartAttack.
		ally.TakeDamage(30);
		Assert.Equal(70f, ally.FSMMainCompo.Fsm.Variables.FindFsmFloat("CurrentHP").Value);
		Assert.Equal("GetHurt", ally.FSMMainCompo.ActiveStateName);
		Assert.False(ally.IsDead || ally.FSMAttackCompo.enabled);
		ally.TakeDamage(80);
		Assert.True(ally.IsDead);
		ally.Revive();
		Assert.False(ally.IsDead);
		Assert.Equal("StartAttack", ally.FSMMainCompo.ActiveStateName);
	}
}
