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
		Model(1).IdxEquiped = 1;
		Model(2).IdxEquiped = 2;
		for (int id = 1; id <= 2; id++)
		{
			GameObject prefab = new GameObject("ally0" + id);
			prefab.SetActive(false);
			Fsm(prefab, "FSM_Main", "Idle", "StartAttack", "GetHurt", "OnRevive").Fsm.Variables.GetFsmFloat("CurrentHP").Value = 100;
			Fsm(prefab, "FSM_Attack", "Aim");
			prefab.AddComponent<AllyInfo>();
			Engine.RegisterResource("Prefabs/ally0" + id, prefab);
			prefab.SetActive(true);
		}
		BuildLevel(LevelMode.Normal, "Ally1", "Ally2", "Target");
		AlliesController controller = new GameObject("Allies").AddComponent<AlliesController>();
		Tick();
		foreach (AllyInfo ally in controller.AllAllies)
		{
			ally.FSMAttackCompo = ally.GetComponents<PlayMakerFSM>()[1];
		}
		return controller;
	}

	public override void Dispose()
	{
		Model(1).IdxEquiped = 0;
		Model(2).IdxEquiped = 0;
		base.Dispose();
	}

	[Fact]
	public void EquippedAlliesComeWithTheirLevelsPropsTakePositionsAttackAndLeaveWithTheController()
	{
		float hp = Model(1).CurrentParam(AllyModel.Attributes.HP), damage = Model(2).CurrentParam(AllyModel.Attributes.Damage);
		AlliesController controller = StartLevel();
		AllyInfo[] allies = controller.AllAllies;
		Assert.Equal(new[] { 1, 2 }, allies.Select(a => a.No));
		Assert.Equal(new[] { hp, damage }, new[] { allies[0].AllyProps.HP, allies[1].AllyProps.Damage });
		Assert.Equal(new[] { "Leadership", "Field Medic" }, allies.Select(a => a.AllySkills.Name));

		controller.SetAlliesPositions(new[] { Level.AllPositions["Ally1"], Level.AllPositions["Ally2"] });
		Assert.Equal(new[] { new Vector3(0, 0, 10), new Vector3(1, 0, 10) }, allies.Select(a => a.transform.position));
		controller.StartCoroutine(controller.StartAttack());
		Tick(31);
		Assert.All(allies, a => Assert.Equal("StartAttack", a.FSMMainCompo.ActiveStateName));
		controller.StopAttack();
		Assert.All(allies, a => Assert.False(a.FSMAttackCompo.enabled));

		Object.DontDestroyOnLoad(controller.gameObject);
		Engine.RegisterScene("Next", () => { });
		Application.LoadLevelAsync("Next");
		Tick(5);
		Assert.All(allies, a => Assert.True(a));
		Object.Destroy(controller.gameObject);
		Tick(2);
		Assert.All(allies, a => Assert.False(a));

		AlliesController again = new GameObject("Allies").AddComponent<AlliesController>();
		new GameObject("Level").AddComponent<GamingManager>().AllPositions = Level.AllPositions;
		Tick();
		Assert.Equal(hp, again.AllAllies[0].AllyProps.HP);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[Exception]"));
	}
}
