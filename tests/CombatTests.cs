using System.Linq;
using com.lanbenex.fps.AI.Projectiles;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Job 8: hits arriving through hit zones turn into damage, numbers, headshots and combos.</summary>
public class CombatTests : LevelScene
{
	static MonsterProps Props(string model, string hp)
	{
		return new MonsterProps { Model = model, HP = hp };
	}

	static Color A(Color c, float alpha)
	{
		c.a = alpha;
		return c;
	}

	[Fact]
	public void ProjectileHitsDamageByZoneComboAndCriticalUntilTheMonsterDies()
	{
		BuildLevel();
		MonsterInfo soldier = Monster("Soldier01", Props("Soldier01", "5000"), "Head", "Body");
		Tick();
		ComboManager.Instance.Combo = 20;

		ZoneOf(soldier, "Head").OnProjectileHit(Shot(Gatling), new HitInfo(new Vector3(0, 2, 0)));
		Assert.Equal(5000 - 1000 * 2 * 1.2f, soldier.HP, 2);
		Assert.Equal("GetHurt", soldier.FSMMainCompo.ActiveStateName);
		Assert.Equal(1, FsmVariables.GlobalVariables.GetFsmInt("GAMING/Statistics/HeadShots").Value);
		UILabel shown = Numbers().Last();
		Assert.Equal("2400", shown.text);
		Assert.Equal(A(Color.yellow, 0.6f), shown.color);
		Assert.Equal(Vector3.one, shown.transform.localScale);

		ZoneOf(soldier, "Body").OnProjectileHit(Shot(Gatling, 1f), new HitInfo());
		Assert.Equal(200f, soldier.HP, 2);
		shown = Numbers().Last();
		Assert.Equal(A(Color.red, 0.8f), shown.color);
		Assert.Equal(Vector3.one * 2, shown.transform.localScale);

		ZoneOf(soldier, "Body").OnProjectileHit(Shot(Gatling), new HitInfo());
		Assert.True(soldier.IsDead);
		Assert.Equal("Dead", soldier.FSMMainCompo.ActiveStateName);
		Assert.False(Level.AllLiveMonsters.ContainsKey(soldier.gameObject));
		Assert.Equal(21, ComboManager.Instance.Combo);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[Exception]"));
	}
}
