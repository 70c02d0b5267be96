using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>Job 13: pickups, barrels, markers, C4, the elevator's floor text and the wave rows.</summary>
public class LevelPropTests : LevelScene
{
	static Transform[] Active(string pool)
	{
		// Skip(1) drops the pool's own transform, which GetComponentsInChildren returns first.
		return PoolManager.Pools[pool].GetComponentsInChildren<Transform>().Skip(1).ToArray();
	}

	static GameObject Prefab(string name)
	{
		// Prefabs start inactive so they can be configured before use.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	[Fact]
	public void APickupSpinsToFaceThePlayerRisesAndDespawnsWithItsEffect()
	{
		BuildLevel(LevelMode.Normal, "Target");
		Level.AllPositions["Target"].position = new Vector3(10, 0, 10);
		AudioClip heard = null;
		Messenger.AddListener<AudioClip>("PlayAudioEffect", c => heard = c);
		DisplayItem item = Prefab("Coin").AddComponent<DisplayItem>();
		item.AudioClip = new AudioClip();
		item.Effect = Prefab("Sparkle").transform;

		// Spawning alone plays the pickup's clip and starts its effect. The pool gives the effect
		// the numbered name Sparkle001.
		Transform coin = PoolManager.Pools["POOL_MONSTERS"].Spawn(item.transform, Vector3.zero, Quaternion.identity);
		Assert.Same(item.AudioClip, heard);
		Assert.Equal("Sparkle001", Active("POOL_PROJECTILE_EFFECT").Single().name);
		// After 151 ticks the coin has turned to 45° about y. It stays until tick 171 and is gone
		// by 176, having risen to y 4 and taken its effect with it.
		Tick(151);
		Assert.Equal(45f, coin.eulerAngles.y, 1);
		Tick(20);
		Assert.True(coin.gameObject.activeSelf);
		Tick(5);
		Assert.False(coin.gameObject.activeSelf);
		Assert.Equal(4f, coin.position.y, 2);
		Assert.Empty(Active("POOL_PROJECTILE_EFFECT"));
	}

	[Fact]
	public void BarrelsRollSidewaysToTheirEndAndGoAndMarkersShowInGuideLevelThreeOnly()
	{
		BuildLevel(LevelMode.Normal, "From", "To");
		Level.AllPositions["From"].position = new Vector3(-5, 0, 20);
		Level.AllPositions["To"].position = new Vector3(5, 0, 20);
		BarrelManager[] rolls = new BarrelManager[2];
		for (int i = 0; i < 2; i++)
		{
			rolls[i] = new GameObject("Roll").AddComponent<BarrelManager>();
			rolls[i].StartPosition = "From";
			rolls[i].EndPosition = "To";
			rolls[i].MoveSpeed = 5;
			rolls[i].barrel = Child(rolls[i].gameObject, "Barrel");
		}
		Tick();
		// The roll starts at From, raised 0.5, and faces -z, across the From-to-To line along x.
		Assert.Equal(new Vector3(-5, 0.5f, 20), rolls[0].transform.position);
		Assert.Equal(0f, Vector3.Distance(new Vector3(0, 0, -1), rolls[0].transform.forward), 3);
		// A roll whose barrel is destroyed removes itself by tick 58. The intact one lasts until
		// tick 62 at speed 5. Unity's bool conversion is false for destroyed objects.
		Object.Destroy(rolls[1].barrel);
		Tick(58);
		Assert.False(rolls[1]);
		Assert.True(rolls[0]);
		Tick(4);
		Assert.False(rolls[0]);

		Transform marker = Prefab("Marker").AddComponent<UIFollowTarget>().transform;
		BarrelInfo[] barrels = new BarrelInfo[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Prefab("Barrel");
			barrels[i] = go.AddComponent<BarrelInfo>();
			barrels[i].highLightPrefab = marker;
			barrels[i].isMonster = i == 1;
			// Only barrel 0 is both non-monster and created while guiding, so it is the only one
			// that gets a HUD marker.
			GameManager.IsGuiding = i < 2;
			go.SetActive(true);
		}
		Assert.Equal(barrels[0].transform, HUDRoot.go.GetComponentsInChildren<UIFollowTarget>().Single().target);
		// Destroying the barrel removes its marker one tick later.
		Object.Destroy(barrels[0].gameObject);
		Tick();
		Assert.Empty(HUDRoot.go.GetComponentsInChildren<UIFollowTarget>());
	}

	[Fact]
	public void C4ExplodesWhereItIsAfterItsDelayAndTheFloorTextFollowsTheElevator()
	{
		GameObject fx = Prefab("Explosion_Ground");
		fx.AddComponent<ParticleSystem>();
		Engine.RegisterResource("Weapons/_Effects/Explosion_Ground", fx);
		fx.SetActive(true);
		C4Explosion c4 = new GameObject("C4").AddComponent<C4Explosion>();
		c4.DelayTime = 2;
		// The C4 is moved after StartExplosion, and the blast still appears at the final position,
		// so the position is read when it goes off, between ticks 55 and 65.
		c4.StartExplosion();
		c4.transform.position = new Vector3(3, 0, 4);
		Tick(55);
		Assert.Empty(Active("POOL_PROJECTILE_EFFECT"));
		Tick(10);
		ParticleSystem blast = Active("POOL_PROJECTILE_EFFECT").Single().GetComponent<ParticleSystem>();
		Assert.True(blast.isPlaying);
		Assert.Equal(new Vector3(3, 0, 4), blast.transform.position);

		ElevatorFloorText text = new GameObject("Floor").AddComponent<ElevatorFloorText>();
		text.floorText = text.gameObject.AddComponent<TextMesh>();
		ElevatorLevelManager lift = new GameObject("Lift").AddComponent<ElevatorLevelManager>();
		lift.elevator = new GameObject("Cab").transform;
		Tick();
		Assert.Equal("0", text.floorText.text);
		// The label reads 0 at height 0 and 2 at height 8.
		lift.elevator.position = new Vector3(0, 8, 0);
		Tick();
		Assert.Equal("2", text.floorText.text);
	}

	[Fact]
	public void WaveRowsResolveNamesToPositionsRatesPointsAndCoins()
	{
		BuildLevel(LevelMode.Normal, "Spawn01", "Spawn02", "Spawn03", "Attack01", "Attack02", "Attack03");
		MonsterWaves[] waves = DatabaseManager.GetManyByTable<MonsterWaves>("1", "1", "0", "MonsterWaves");
		// The first argument strings select the rows. Position names resolve to the level points
		// built by BuildLevel, and the third wave has no attack positions.
		Assert.Equal(new[] { 1, 2, 3 }, waves.Select(w => w.WaveID));
		Assert.Equal(new[] { new Vector3(0, 0, 10), new Vector3(1, 0, 10) }, waves[0].SpawnPositionVector);
		Assert.Equal(new[] { new Vector3(4, 0, 10), new Vector3(5, 0, 10) }, waves[1].AttackPositions);
		Assert.Empty(waves[2].AttackPositions);

		FruitWave[] grades = DatabaseManager.GetWaveByTable<FruitWave>("1", "1", "0", "FruitWaves");
		Assert.Equal(new[] { 2, 1 }, grades.Select(g => g.SegmentCount));
		FruitData[] rows = DatabaseManager.GetManyBetweenTable<FruitData>("FruitData", "FruitGrades", "FruitTypes");
		FruitData first = rows.First(), last = rows.Last();
		// The first and last fruit rows give time rate, wave duration, points and coins, joined
		// from three tables.
		Assert.Equal(new[] { 0f, 6f, 10f, 1f }, new[] { first.TimeRate, first.WaveDuration, first.GetPoints, first.GetCoins });
		Assert.Equal(new[] { 0.5f, 4f, 70f, 7f }, new[] { last.TimeRate, last.WaveDuration, last.GetPoints, last.GetCoins });
	}
}
