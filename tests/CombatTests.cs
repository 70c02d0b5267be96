/*
 * Fires projectiles and melee or range damage straight into hit zones of monsters, the player and
 * props, then checks HP, FSM states, statistics counters and the floating damage numbers. Each
 * fact builds a level, places its targets and ticks once before any damage, so their components
 * are set up first. Expected values hold the damage arithmetic: base weapon damage, then zone,
 * critical and combo factors. Numbers() returns the labels shown so far, and its last entry is the
 * newest hit.
 */
using System.Linq;
using com.lanbenex.fps.AI.Projectiles;
using com.lanbenex.ufps;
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

	/// <summary>
	/// The colour is a struct passed by value, so the caller's colour is not changed.
	/// </summary>
	static Color A(Color c, float alpha)
	{
		c.a = alpha;
		return c;
	}

	[Fact]
	public void ProjectileHitsDamageByZoneComboAndCriticalUntilTheMonsterDies()
	{
		BuildLevel();
		MonsterInfo soldier = Monster("Soldier01", Props("Soldier01", "5240"), "Head", "Body");
		Tick();
		// The combo is preset so its damage factor applies to the head shot.
		ComboManager.Instance.Combo = 20;

		ZoneOf(soldier, "Head").OnProjectileHit(Shot(Gatling), new HitInfo { point = new Vector3(0, 2, 0) });
		// Weapon damage 1050 times 2 times 1.2 is 2520, leaving 5240 - 2520 = 2720. The label
		// shows the same 2520.
		Assert.Equal(5240 - 1050 * 2 * 1.2f, soldier.HP, 2);
		Assert.Equal("GetHurt", soldier.FSMMainCompo.ActiveStateName);
		Assert.Equal(1, FsmVariables.GlobalVariables.GetFsmInt("GAMING/Statistics/HeadShots").Value);
		UILabel shown = Numbers().Last();
		Assert.Equal("2520", shown.text);
		Assert.Equal(A(Color.yellow, 0.6f), shown.color);
		Assert.Equal(Vector3.one, shown.transform.localScale);

		// The second argument gives a critical shot. It also removes 2520, so 2720 drops to 200,
		// and critical numbers are drawn red and twice as large.
		ZoneOf(soldier, "Body").OnProjectileHit(Shot(Gatling, 1f), new HitInfo());
		Assert.Equal(200f, soldier.HP, 2);
		shown = Numbers().Last();
		Assert.Equal(A(Color.red, 0.8f), shown.color);
		Assert.Equal(Vector3.one * 2, shown.transform.localScale);

		// Death takes the monster out of the live-monster map. The combo ends one above its preset
		// 20.
		ZoneOf(soldier, "Body").OnProjectileHit(Shot(Gatling), new HitInfo());
		Assert.True(soldier.IsDead);
		Assert.Equal("Dead", soldier.FSMMainCompo.ActiveStateName);
		Assert.False(Level.AllLiveMonsters.ContainsKey(soldier.gameObject));
		Assert.Equal(21, ComboManager.Instance.Combo);
		AssertRanClean();
	}

	[Fact]
	public void FriendsDeadMonstersShieldsAndZombieRulesTakeNoDamage()
	{
		BuildLevel();
		MonsterInfo zombie = Monster("Zombie01", Props("Zombie01", "5000"), "Head", "Body", "Shield_Board");
		MonsterInfo friend = Monster("Zombie02", Props("Zombie01", "5000"), "Body");
		FPSWeaponSetting friendGun = Child(friend.gameObject, "Gun").AddComponent<FPSGatlineSetting>();
		Tick();

		// A shot from a monster's own gun does nothing to another monster, and the shield zone
		// absorbs the player's shot.
		ZoneOf(zombie, "Body").OnProjectileHit(Shot(friendGun), null);
		ZoneOf(zombie, "Shield_Board").OnProjectileHit(Shot(Gatling), null);
		// Zombie mode is set only after the first two shots. From then on a Gatling head shot and
		// a knife body hit both do nothing. Only the knife to the head kills, giving the single
		// number.
		GameManager.CurrentPlayingGameMap.LevelMode = LevelMode.Zombie;
		ZoneOf(zombie, "Head").OnProjectileHit(Shot(Gatling), null);
		ZoneOf(zombie, "Body").OnProjectileHit(Shot(Knife), null);
		Assert.Equal(5000f, zombie.HP);
		Assert.Empty(Numbers());

		ZoneOf(zombie, "Head").OnProjectileHit(Shot(Knife), null);
		Assert.True(zombie.IsDead);
		Assert.Single(Numbers());

		// A shot at an already dead monster is still marked processed, but it shows no number and
		// adds no headshot.
		Projectile late = Shot(Gatling);
		ZoneOf(zombie, "Head").OnProjectileHit(late, null);
		Assert.True(late.hitProcessed);
		Assert.Single(Numbers());
		Assert.Equal(1, FsmVariables.GlobalVariables.GetFsmInt("GAMING/Statistics/HeadShots").Value);
	}

	[Fact]
	public void TruckPartsHitTheCarrierCarsTakeShieldHitsAndHostagesOnlyShowNumbers()
	{
		BuildLevel();
		MonsterInfo truck = Monster("Truck01", DatabaseManager.GetByIdAndTable<MonsterProps>("4", "Monsters"), "TRUCK_Wheel", "Body");
		// "500,300" gives the car 500 HP and 300 carrier HP.
		MonsterInfo car = Monster<AgentEnemyCar>("Car01", Props("Soldier01", "500,300"), "Shield_Door", "TRUCK_Hood");
		MonsterInfo hostage = Monster("Hostage01", Props("Hostage", "50"), "Head");
		Tick();
		// Row 4 of the Monsters table gives the truck 700 HP and 440 carrier HP.
		Assert.Equal(700f, truck.HP);
		Assert.Equal(440f, truck.CarrierHP);
		Gatling.ProjectileInitSetting.Damage = 100;

		// A wheel hit takes 100 from carrier HP only, and a body hit takes 100 from HP only.
		ZoneOf(truck, "TRUCK_Wheel").OnProjectileHit(Shot(Gatling), null);
		Assert.Equal(new[] { 700f, 340f }, new[] { truck.HP, truck.CarrierHP });
		ZoneOf(truck, "Body").OnProjectileHit(Shot(Gatling), null);
		Assert.Equal(new[] { 600f, 340f }, new[] { truck.HP, truck.CarrierHP });

		ZoneOf(car, "Shield_Door").OnProjectileHit(Shot(Gatling), null);
		// The shield-door shot and the critical hood shot together take 100 from HP (500 to 400)
		// and 200 from carrier HP (300 to 100).
		ZoneOf(car, "TRUCK_Hood").OnProjectileHit(Shot(Gatling, 1f), null);
		Assert.Equal(new[] { 400f, 100f }, new[] { car.HP, car.CarrierHP });
		UILabel shown = Numbers().Last();
		Assert.Equal(A(Color.red, 1f), shown.color);
		Assert.Equal(Vector3.one * 2.5f, shown.transform.localScale);

		// A hostage keeps its HP, but the hit still shows a number (200 for a 100 shot) and counts
		// as the round's one headshot. The truck and car have no Head zone.
		ZoneOf(hostage, "Head").OnProjectileHit(Shot(Gatling), null);
		Assert.Equal(50f, hostage.HP);
		Assert.Equal("200", Numbers().Last().text);
		Assert.Equal(1, FsmVariables.GlobalVariables.GetFsmInt("GAMING/Statistics/HeadShots").Value);
	}

	[Fact]
	public void PlayerTakesEnemyHitsByZoneRangeOnlyOnTheHeadAndNothingWhenDeadOrWithoutHealth()
	{
		BuildLevel();
		MonsterInfo enemy = Monster("Soldier01", Props("Soldier01", "5000"), "Body");
		FPSWeaponSetting enemyGun = Child(enemy.gameObject, "Gun").AddComponent<FPSGatlineSetting>();
		Agent attacker = enemy.GetComponent<Agent>();
		Tick();
		enemyGun.ProjectileInitSetting.Damage = 10;
		HitZone head = ZoneOf(Player, "Head"), body = ZoneOf(Player, "Body");

		// Enemy damage 10 on a critical head shot takes 20, so 100 becomes 80. The melee-named
		// shot takes 10.
		head.OnProjectileHit(Shot(enemyGun, 1f), null);
		Assert.Equal(80f, PlayerHealth.CurrentHealth);
		Projectile blow = Shot(enemyGun);
		blow.ProjectileBulletName = "Melee";
		head.OnProjectileHit(blow, null);
		Assert.Equal(70f, PlayerHealth.CurrentHealth);
		// Range damage to the body is ignored. Range damage to the head (30) and a melee hit on
		// the body (5) take 70 down to 35.
		body.OnRangeDamage(attacker, 30, Vector3.zero, "rpg", E_DamageType.Explosion);
		Assert.Equal(70f, PlayerHealth.CurrentHealth);
		head.OnRangeDamage(attacker, 30, Vector3.zero, "rpg", E_DamageType.Explosion);
		body.OnMeleeHit(new DamageData { Attacker = attacker, Damage = 5 });
		Assert.Equal(35f, PlayerHealth.CurrentHealth);

		Projectile own = Shot(Gatling);
		// The player's own Gatling shot is marked ignored, not processed.
		Player.OnProjectileHit(own, head);
		Assert.True(own.hitIgnored);
		Assert.False(own.hitProcessed);
		Assert.Equal(35f, PlayerHealth.CurrentHealth);

		PlayerHealth.CurrentHealth = 0;
		Projectile late = Shot(enemyGun);
		head.OnProjectileHit(late, null);
		Assert.False(late.hitProcessed);

		// This player has no health component, so an enemy shot leaves it unprocessed.
		GameObject bare = new GameObject("Bare");
		bare.AddComponent<AgentPlayer>();
		Projectile missed = Shot(enemyGun);
		Zone(bare, "Head", 1f).OnProjectileHit(missed, null);
		Assert.False(missed.hitProcessed);
		AssertRanClean();
	}

	[Fact]
	public void PropsTakeAllHitsAndFruitShowsTheModesPoints()
	{
		BuildLevel(LevelMode.FruitTime);
		new GameObject("FruitManager").AddComponent<FruitManager>();
		DamageableComponent box = Prop<DamageableComponent>("Box");
		FruitDamageableComponent bird = Prop<FruitDamageableComponent>("fruit01");
		FruitDamageableComponent apple = Prop<FruitDamageableComponent>("fruit11");
		FruitDamageableComponent crate = Prop<FruitDamageableComponent>("crate");
		apple.GetComponent<FruitInfo>().CurrentFruitData = new FruitData { Point = 10, PointIncrement = 5, GradeID = 3 };
		Tick();
		Gatling.ProjectileInitSetting.Damage = 10;

		// Prop zones carry a 1.5 factor (see Prop). A critical 10 shot costs 10 × 1.5 × 2 = 30,
		// leaving the box at 70.
		ZoneOf(box, "Body").OnProjectileHit(Shot(Gatling, 1f), null);
		Assert.Equal(70f, Health(box));
		Assert.Equal(A(Color.red, 0.8f), Numbers().Last().color);
		// Range damage 50 and melee damage 5 are applied without the zone factor: 70 - 55 = 15.
		ZoneOf(box, "Body").OnRangeDamage(Player, 50, Vector3.zero, "rpg", E_DamageType.Explosion);
		ZoneOf(box, "Body").OnMeleeHit(new DamageData { Attacker = Player, Damage = 5 });
		Assert.Equal(15f, Health(box));

		ZoneOf(bird, "Body").OnProjectileHit(Shot(Gatling), null);
		Assert.Equal(new[] { "10", Color.red.ToString() }, new[] { Numbers().Last().text, Numbers().Last().color.ToString() });
		ZoneOf(apple, "Body").OnProjectileHit(Shot(Gatling), null);
		// In FruitTime a fruit with set data shows a red-free green label; in FruitHP the same
		// fruit shows "20" in yellow.
		Assert.Equal("1 x 20", Numbers().Last().text);
		Assert.Equal(Color.green, Numbers().Last().color);
		GameManager.CurrentPlayingGameMap.LevelMode = LevelMode.FruitHP;
		ZoneOf(apple, "Body").OnProjectileHit(Shot(Gatling), null);
		Assert.Equal(new[] { "20", Color.yellow.ToString() }, new[] { Numbers().Last().text, Numbers().Last().color.ToString() });
		int shown = Numbers().Length;
		// The crate loses 10 × 1.5 = 15 health but shows no new number.
		ZoneOf(crate, "Body").OnProjectileHit(Shot(Gatling), null);
		Assert.Equal(85f, Health(crate));
		Assert.Equal(shown, Numbers().Length);
	}

	T Prop<T>(string name) where T : DamageableComponent
	{
		// The object is inactive while its components are added, so they all exist before any of
		// them wakes.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<ObjectDamageHandler>();
		go.AddComponent<FruitInfo>();
		T prop = go.AddComponent<T>();
		Zone(go, "Body", 1.5f);
		go.SetActive(true);
		return prop;
	}

	static float Health(Component prop)
	{
		return prop.GetComponent<ObjectDamageHandler>().CurrentHealth;
	}

	[Fact]
	public void ComboMilestonesPlayAndTheComboResetsTenRealSecondsAfterItsLastRise()
	{
		BuildLevel();
		AudioClip played = null;
		Messenger.AddListener<AudioClip>("PlayAudioEffect", c => played = c);
		ComboManager combo = ComboManager.Instance;
		combo.Combo = 9;
		Assert.Null(played);
		// Every tenth combo plays the next clip: 10 plays clip 0 and 90 plays clip 8.
		combo.Combo = 10;
		Assert.Same(combo.audioList[0], played);
		Assert.Equal(10, FsmVariables.GlobalVariables.GetFsmInt("GAMING_COMBO").Value);
		// These ticks run before the combo rises to 90, so the reset timer counts from that last
		// rise and not from the earlier one.
		Tick(270);
		combo.Combo = 90;
		Assert.Same(combo.audioList[8], played);
		Assert.Equal(1.5f, combo.DamageModifier);

		// With the game slowed to 0.1, 285 ticks keep the combo and 20 more clear it. The timer
		// runs on unscaled time, and clearing it also resets the damage factor to 1.
		TimeManager.SlowTime(0.1f, float.MaxValue, true);
		Tick(285);
		Assert.Equal(90, combo.Combo);
		Tick(20);
		Assert.Equal(0, combo.Combo);
		Assert.Equal(1f, combo.DamageModifier);
	}
}
