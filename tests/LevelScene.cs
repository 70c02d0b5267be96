using System;
using com.lanbenex.fps.AI.Projectiles;
using com.lanbenex.ufps;
using UnityEngine;

/// <summary>
/// Base of the level tests: a game scene as a level holds it (the map being played, the HUD root,
/// the combo manager, the level's GamingManager with its named positions, the player with its
/// damage handler and weapons), monsters with their FSMs and hit zones, and shots fired from the
/// player's weapon settings. Restores the session flags and the game clock afterwards.
/// </summary>
public abstract class LevelScene : GameTest
{
	protected GamingManager Level;
	protected AgentPlayer Player;
	protected vp_FPPlayerDamageHandler PlayerHealth;
	protected FPSWeaponSetting Gatling, Knife;

	/// <summary>Builds the level (with a fixed random seed); position i stands at (i, 0, 10) until a test moves it.</summary>
	protected void BuildLevel(LevelMode mode = LevelMode.Normal, params string[] positions)
	{
		UnityEngine.Random.seed = 11;
		GameManager.CurrentPlayingGameMap = new GameMapModel { LevelMode = mode, Chapter = "Chapter1", UnLockIndex = 3 };
		new GameObject("HUDRoot").AddComponent<HUDRoot>();
		ComboManager combo = new GameObject("ComboManager").AddComponent<ComboManager>();
		for (int i = 1; i <= 9; i++)
		{
			combo.audioList.Add(new AudioClip { name = "combo" + i * 10 });
		}
		GameObject level = new GameObject("Level");
		level.SetActive(false);
		GameObject root = Child(level, "Positions");
		for (int i = 0; i < positions.Length; i++)
		{
			Child(root, positions[i]).transform.position = new Vector3(i, 0, 10);
		}
		Level = level.AddComponent<GamingManager>();
		level.SetActive(true);

		GameObject player = new GameObject("Player");
		player.SetActive(false);
		PlayerHealth = player.AddComponent<vp_FPPlayerDamageHandler>();
		Player = player.AddComponent<AgentPlayer>();
		Zone(player, "Head", 2f);
		Zone(player, "Body", 1f);
		Gatling = Child(player, "Gatling").AddComponent<FPSGatlineSetting>();
		Knife = Child(player, "Knife").AddComponent<FPSCloseCombatSetting>();
		player.SetActive(true);
	}

	/// <summary>A monster with its main FSM ("GetHurt", "Dead", "CurrentHP"), hit zones and props.</summary>
	protected MonsterInfo Monster(string name, MonsterProps props, params string[] zones)
	{
		return Monster<AgentEnemy>(name, props, zones);
	}

	protected MonsterInfo Monster<TAgent>(string name, MonsterProps props, params string[] zones) where TAgent : AgentEnemy
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		PlayMakerFSM fsm = Fsm(go, "FSM_Main", "Idle", "GetHurt", "Dead");
		fsm.Fsm.Variables.GetFsmFloat("CurrentHP");
		MonsterInfo info = go.AddComponent<MonsterInfo>();
		go.AddComponent<TAgent>().AgentType = E_AgentType.Enemy;
		foreach (string zone in zones)
		{
			Zone(go, zone, zone == "Head" ? 2f : 1f);
		}
		go.SetActive(true);
		info.MonsterProp = props;
		return info;
	}

	/// <summary>An FSM whose events each lead to the state of that name.</summary>
	protected static PlayMakerFSM Fsm(GameObject go, string name, string start, params string[] events)
	{
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.FsmName = name;
		fsm.Fsm.AddState(start);
		foreach (string e in events)
		{
			fsm.Fsm.AddState(e);
			fsm.Fsm.AddGlobalTransition(e, e);
		}
		fsm.Fsm.StartState = start;
		return fsm;
	}

	protected static HitZone Zone(GameObject owner, string name, float modifier)
	{
		GameObject go = Child(owner, name);
		go.AddComponent<BoxCollider>();
		HitZone zone = go.AddComponent<HitZone>();
		zone.DamageModifier = modifier;
		return zone;
	}

	protected static HitZone ZoneOf(Component owner, string name)
	{
		return owner.transform.Find(name).GetComponent<HitZone>();
	}

	/// <summary>A projectile fired with the weapon's settings; critical 0 never crits, 1 always.</summary>
	protected static Projectile Shot(FPSWeaponSetting weapon, float critical = 0f)
	{
		weapon.ProjectileInitSetting.CriticalRating = critical;
		Projectile shot = new GameObject("Bullet").AddComponent<Projectile>();
		shot.Init(weapon.ProjectileInitSetting);
		return shot;
	}

	/// <summary>The damage numbers shown so far, oldest first.</summary>
	protected static UILabel[] Numbers()
	{
		return HUDRoot.go.GetComponentsInChildren<UILabel>();
	}

	public override void Dispose()
	{
		MonsterInfo.Monsters.Clear();
		base.Dispose();
	}
}
