/*
 * Exercises the player's weapons, shield, reloaders, scopes, weapon settings and projectile pool
 * by building a PlayerRig from named weapons and optional settings, stepping frames with Tick, and
 * then sending activities and messages through the player's FPSEventHandler. Timing is checked by
 * bracketing: one assertion just before a delayed step and one just after it. The timing checks
 * imply that one tick is 1/30 s. The singleton handler, the Messenger listeners and
 * AlliesController.Instance are shared state that a test can change. Most tests end with
 * AssertRanClean.
 */
using System;
using com.lanbenex.fps.AI.Projectiles;
using com.lanbenex.ufps;
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>Job 11: the player's weapons, shield, reloaders and weapon settings.</summary>
public class WeaponTests : GameTest
{
	/// <summary>Weapon 1 is the Halo (two scopes, five rounds), weapon 2 the M4A1 (one scope) when given.</summary>
	static PlayerRig Rig(params object[] settings)
	{
		// The settings list can mix setting names and component types, as the Gatling test shows.
		return new PlayerRig(new[] { "1Rifle", "2Pistol" }, settings);
	}

	[Fact]
	public void WeaponStartBuildsModelAndHandlerSetsStartWeaponLater()
	{
		PlayerRig rig = Rig();
		FPSWeapon rifle = rig.Weapons[0];
		// One tick lets each weapon's Start run. The weapon is then reparented under a group named
		// after it, and that group is parented to the camera.
		Tick();
		Transform group = rifle.transform.parent;
		Transform model = rifle.transform.Find("1RifleModel");
		Assert.Equal("1RifleTransform", group.name);
		Assert.Same(rig.Camera.transform, group.parent);
		Assert.Equal(vp_Layer.LocalPlayer, model.Find("Mesh").gameObject.layer);
		Renderer mesh = Assert.Single(rifle.Renderers);
		Assert.True(mesh.useLightProbes);
		Assert.Same(group, mesh.lightProbeAnchor);
		Assert.Same(model.GetComponent<WeaponEffectF3D>(), rifle.WeaponEffect);
		// Weapons stay inactive until the handler is given a start weapon.
		Assert.All(rig.Weapons, w => Assert.False(w.gameObject.activeSelf));

		rig.Handler.StartWeapon = 2;
		// The switch to weapon 2 completes somewhere between 3 and 9 ticks after StartWeapon is
		// set.
		Tick(3);
		Assert.False(rig.Weapons[1].gameObject.activeSelf);
		Tick(6);
		Assert.True(rig.Weapons[1].gameObject.activeSelf && rig.Weapons[1].Wielded);
		Assert.False(rifle.gameObject.activeSelf);

		// Building the model again destroys the old one on the next frame and creates a
		// replacement with the same name.
		rifle.InstantiateWeaponModel();
		Tick();
		// Unity's overloaded == treats a destroyed object as null even though the reference is
		// still set, so Assert.Null would not work here.
		Assert.True(model == null);
		Assert.NotNull(rifle.transform.Find("1RifleModel"));
		AssertRanClean();
	}

	[Fact]
	public void ZoomStartsScopeAfterDelayFlipsScopesHidesModelAndSwitchCancels()
	{
		PlayerRig rig = Rig("fuqiang05", "zhuqiang03");
		FPSEventHandler p = rig.Player;
		Tick();
		rig.Handler.StartWeapon = 1;
		Tick(10);
		Renderer mesh = rig.Weapons[0].Renderers[0];
		p.Zoom.TryStart();
		// The scope starts between 5 and 10 ticks after zoom begins, and the weapon mesh is hidden
		// while it is active.
		Tick(5);
		Assert.False(p.Scope1.Active);
		Tick(5);
		Assert.True(p.Scope1.Active);
		Assert.False(mesh.enabled);
		// NextScope alternates between the two scopes and keeps the mesh hidden.
		p.NextScope.Send();
		Assert.True(!p.Scope1.Active && p.Scope2.Active && !mesh.enabled);
		p.NextScope.Send();
		Assert.True(p.Scope1.Active && !p.Scope2.Active);
		p.Zoom.TryStop();
		Assert.False(p.Scope1.Active);
		Assert.True(mesh.enabled);

		p.Zoom.TryStart();
		// A weapon switch during a pending zoom leaves both scopes off. Afterwards Scope2 refuses
		// to start directly, while NextScope starts Scope1.
		p.SetWeapon.TryStart(2);
		Tick(20);
		Assert.False(p.Scope1.Active || p.Scope2.Active);
		Assert.False(p.Scope2.TryStart());
		p.NextScope.Send();
		Assert.True(p.Scope1.Active && !p.Scope2.Active);
		AssertRanClean();
	}

	[Fact]
	public void ShieldTakesHitsBreaksWhenAttackingOrEmptyAndRestores()
	{
		// DOTween is initialised because the shield's hit shake is ticked below.
		DOTween.Init();
		NGUIShieldToggle toggle = new GameObject("ShieldToggle").AddComponent<NGUIShieldToggle>();
		PlayerRig rig = Rig();
		FPSShield shield = rig.Shield;
		Material hp = shield.HPEffectRenderer.material;
		int deaths = 0;
		// The counter counts PlayAudioEffectAt messages, and the shield sends one of these when it
		// breaks.
		Messenger.AddListener<AudioClip, Vector3, Quaternion>("PlayAudioEffectAt", (c, at, r) => deaths++);
		Tick();
		toggle.OnClick();
		Assert.True(shield.isActived);
		shield.Damage(25);
		// 25 damage against 100 health leaves 75, so the alpha is 75/100 = 0.75. Each hit also
		// adds a child to the shield.
		Assert.Equal(0.75f, hp.GetFloat("_AlphaMount"), 3);
		Assert.Equal(3, shield.transform.childCount);
		// The hit displaces the shield, and it settles back at zero within 12 ticks.
		Tick(2);
		Assert.NotEqual(Vector3.zero, shield.transform.localPosition);
		Tick(10);
		Assert.Equal(Vector3.zero, shield.transform.localPosition);

		// 80 damage exceeds the remaining 75. The shield breaks, plays one sound, deactivates and
		// drops its alpha to 0.01.
		shield.Damage(80);
		Assert.Equal(1, deaths);
		Assert.False(shield.isActived);
		Assert.Equal(0.01f, hp.GetFloat("_AlphaMount"));
		// Damage to a broken shield still adds a child.
		shield.Damage(10);
		Assert.Equal(4, shield.transform.childCount);
		shield.Restore();
		Assert.Equal(100, shield.CurrentHealth);
		Assert.Equal(1f, hp.GetFloat("_AlphaMount"));

		// Starting an attack drops a raised shield.
		toggle.OnClick();
		rig.Player.Attack.Start();
		Tick();
		Assert.False(shield.isActived);
		AssertRanClean();
	}

	[Fact]
	public void ShieldUpWithEmptyWeaponAutoReloadsAfterASwitchAndTheReloadRefillsIt()
	{
		PlayerRig rig = Rig("fuqiang05");
		// The weapon starts with an empty clip and one spare.
		rig.Ammo.StartRounds = 0;
		rig.Ammo.StartClips = 1;
		Tick();
		// The shield's weapon index must match the slot being switched to for the auto-reload to
		// fire.
		rig.Shield.CurrentWeaponIndex = 1;
		rig.Shield.enabled = true;
		rig.Player.SetWeapon.TryStart(1);
		// The reload begins between 10 and 20 ticks after the switch, and it refills the weapon to
		// 5 rounds.
		Tick(10);
		Assert.False(rig.Player.Reload.Active);
		Tick(10);
		Assert.True(rig.Player.Reload.Active);
		Tick(80);
		Assert.Equal(5, rig.Player.SpecifiedWeaponAmmoCount.Send(1));
		// Switching to another weapon starts no reload.
		rig.Player.SetWeapon.TryStart(2);
		Tick(20);
		Assert.False(rig.Player.Reload.Active);
	}

	[Fact]
	public void ShieldReloaderFillsTheShieldWeaponFromSpareClipsUpToItsBuffedCapacity()
	{
		PlayerRig rig = null;
		// The rig is built inside the scene-load callback, so the ticks that follow drive the load
		// before the rig is used.
		Engine.RegisterScene("Game", () => rig = Rig("fuqiang05", "zhuqiang03"));
		Application.LoadLevelAsync("Game");
		Tick(5);
		FPSEventHandler p = rig.Player;
		AudioClip sound = new AudioClip();
		rig.Shield.CurrentWeaponIndex = 2;
		rig.Shield.CurrentWeaponReloadDuration = 1.5f;
		rig.Shield.CurrentWeaponReloadAudioClip = sound;
		// The reloader is added after the shield values are set, and it copies the duration and
		// clip from them.
		FPSShieldReloader reloader = rig.Shield.gameObject.AddComponent<FPSShieldReloader>();
		Assert.Equal(1.5f, reloader.ReloadDuration);
		Assert.Same(sound, reloader.SoundReload);
		rig.Ammo.StartRounds = 0;
		rig.Ammo.StartClips = 2;
		Assert.True(p.Reload.TryStart());
		Assert.Equal(1.5f, p.Reload.AutoDuration);
		// At 1/30 s per tick, the 1.5 s reload ends between tick 44 and tick 46. It fills 32
		// rounds and uses one of the two clips.
		Tick(44);
		Assert.Equal(0, p.SpecifiedWeaponAmmoCount.Send(2));
		Tick(2);
		Assert.Equal(32, p.SpecifiedWeaponAmmoCount.Send(2));
		Assert.Equal(1, p.SpecifiedWeaponClipCount.Send(2));
		// A reload of a full weapon is refused.
		Assert.False(p.Reload.TryStart());

		// An AmmoBuff of 50 raises the capacity by half, so 32 becomes 48 and a reload is allowed
		// again.
		AllySkills skill = new AllySkills { AmmoBuff = 50 };
		AlliesController.Instance.IncreaseAllySkillBenifits(skill);
		Assert.True(p.Reload.TryStart());
		Tick(46);
		Assert.Equal(48, p.SpecifiedWeaponAmmoCount.Send(2));
		AlliesController.Instance.IncreaseAllySkillBenifits(skill);
		Assert.False(p.Reload.TryStart());

		rig.Shield.CurrentWeaponIndex = 1;
		Assert.True(p.Reload.TryStart());
		// Switching weapons during a reload and then stopping it leaves weapon 1 empty.
		p.SetWeapon.TryStart(1);
		p.Reload.Stop();
		Assert.Equal(0, p.SpecifiedWeaponAmmoCount.Send(1));
	}

	[Fact]
	public void WeaponPartsTakeTheGunsReloadAndCapacityAndTheEffectShowsProgress()
	{
		PlayerRig rig = Rig("zhuqiang03");
		GameObject bar = new GameObject("ReloadBar");
		GameObject go = new GameObject("ReloadEffect");
		go.SetActive(false);
		// The progress bar is assigned while the object is inactive, so it is already set when
		// activation wakes the component. The bar then starts hidden.
		go.AddComponent<FPSReloaderEffect>().progress = bar.AddComponent<UIProgressBar>();
		go.SetActive(true);
		Assert.False(bar.activeSelf);
		Tick();
		rig.Handler.StartWeapon = 1;
		Tick(10);
		// The reload duration and the 32-round capacity come from the named setting.
		Assert.Equal(2.09f, rig.Weapons[0].GetComponent<FPSWeaponReloader>().ReloadDuration, 3);
		Assert.Equal(32, ((vp_UnitBankType)rig.Weapons[0].GetComponent<FPSItemIdentifier>().Type).Capacity);
		rig.Player.Reload.TryStart();
		Assert.Equal(2.09f, rig.Player.Reload.AutoDuration, 3);
		Tick(30);
		Assert.True(bar.activeSelf);
		// 30 ticks are 1 s of the 2.09 s reload, so the bar reads 1/2.09 ≈ 0.48.
		Assert.Equal(1 / 2.09f, bar.GetComponent<UIProgressBar>().value, 2);
		// After 64 ticks in total (more than 2.09 × 30 ≈ 63), the reload is over and the bar is
		// hidden.
		Tick(34);
		Assert.False(rig.Player.Reload.Active);
		Assert.False(bar.activeSelf);
	}

	[Fact]
	public void GatlingAndMeleeSettingsFillTheirGunsAndHandThemToTheWeaponsParts()
	{
		PlayerRig rig = new PlayerRig(new[] { "1Gatling", "2Melee", "3RPG" }, typeof(FPSGatlineSetting), typeof(FPSCloseCombatSetting), "hjt03");
		FPSGatlineSetting gatling = rig.Weapons[0].GetComponent<FPSGatlineSetting>();
		FPSCloseCombatSetting melee = rig.Weapons[1].GetComponent<FPSCloseCombatSetting>();
		// The Gatling and melee weapons get no reload time.
		Assert.All(rig.Weapons.GetRange(0, 2), w => Assert.Equal(0f, w.GetComponent<FPSWeaponReloader>().ReloadDuration));
		Assert.Equal(1050f, gatling.ProjectileInitSetting.Damage);
		Assert.Equal("ProjectileBulletTrailMulti", gatling.ProjectileInitSetting.BulletName);
		Assert.Equal(E_DamageType.Bullet, gatling.ProjectileInitSetting.WeaponType);
		Assert.Equal(E_DamageType.CloseCombat, melee.ProjectileInitSetting.WeaponType);
		ProjectileInitSettings rocket = rig.Weapons[2].GetComponent<FPSGunSetting>().ProjectileInitSetting;
		Assert.Equal(E_DamageType.Explosion, rocket.WeaponType);
		Assert.Equal("Rocket", rocket.BulletName);
	}

	class StateProbe : vp_Component
	{
		public int Refreshed;
		public override void Refresh() { Refreshed++; }
	}

	[Fact]
	public void EventHandlerIsSingleBindsScopesShakesForExplosionsAndRefreshesStateTargets()
	{
		PlayerRig rig = Rig();
		FPSEventHandler p = rig.Player;
		FPSEventHandler copy = new GameObject("Player2").AddComponent<FPSEventHandler>();
		Tick();
		// A second handler is destroyed after one tick, and the static PlayerEventHandler keeps
		// the first one.
		Assert.True(copy == null);
		Assert.Same(p, FPSEventHandler.PlayerEventHandler);

		p.Scope1.Start();
		Tick(5);
		// Scope1 cannot be stopped for at least 5 ticks after it starts, but it can be stopped by
		// tick 7.
		Assert.False(p.Scope1.TryStop());
		Tick(2);
		Assert.True(p.Scope1.TryStop());

		// Each tuple is (distance, scale, factor), and the shake is (1, 1, 0.5) × factor. For
		// example, 16 units at scale 1 gives 2, 64 units gives 1, 0 units gives 3, and 16 units at
		// scale 2 gives 4.
		foreach (var c in new[] { (16f, 1f, 2f), (64f, 1f, 1f), (0f, 1f, 3f), (16f, 2f, 4f) })
		{
			p.ExplosionEarthquake(p.transform.position + new Vector3(0, 0, c.Item1), c.Item2);
			Assert.True(p.Earthquake.Active);
			Assert.Equal(new Vector3(1, 1, 0.5f) * c.Item3, (Vector3)p.Earthquake.Argument);
		}

		GameObject later = Child(p.gameObject, "Later");
		later.SetActive(false);
		StateProbe inside = later.AddComponent<StateProbe>();
		StateProbe outside = new GameObject("Outside").AddComponent<StateProbe>();
		p.Scope2.Start();
		p.Scope2.Stop();
		// A child added after Start is not refreshed until RefreshStateTargets rescans the
		// hierarchy. AddStateTargets adds a component from outside the hierarchy.
		Assert.Equal(0, inside.Refreshed);
		p.RefreshStateTargets();
		p.AddStateTargets(new vp_Component[] { outside });
		int before = outside.Refreshed;
		p.Scope2.Start();
		Assert.Equal(1, inside.Refreshed);
		Assert.Equal(before + 1, outside.Refreshed);
	}

	[Fact]
	public void GunSliderSizesBeyondItsHeadAndClampsValues()
	{
		GameObject go = new GameObject("Slider");
		go.SetActive(false);
		FPSGunSlider slider = go.AddComponent<FPSGunSlider>();
		UISlider bar = go.GetComponent<UISlider>();
		bar.backgroundWidget = Child(go, "Back").AddComponent<UIWidget>();
		bar.backgroundWidget.width = 232;
		slider.subSlider = Child(go, "Sub").AddComponent<UISlider>();
		// The width is a 32 head plus length × 200, clamped to the range 0 to 1. So 0.5 gives 132,
		// 2 clamps to 232 and -1 clamps to 32.
		slider.SetSliderValue(1.5f);
		slider.SetSliderLength(0.5f);
		Assert.Equal(132, bar.backgroundWidget.width);
		slider.SetActive(true);
		slider.SetSliderLength(2f);
		Assert.Equal(232, bar.backgroundWidget.width);
		slider.SetSliderLength(-1f);
		Assert.Equal(32, bar.backgroundWidget.width);
		slider.SetSubSliderValue(0.25f);
		// The main value set earlier as 1.5 was clamped to 1.
		Assert.Equal(1f, bar.value);
		Assert.Equal(0.25f, slider.subSlider.value);
	}

	[Fact]
	public void ProjectileCacheHandsOutParkedNamedProjectilesAndTakesThemBackInactive()
	{
		GameObject prefab = new GameObject("Bullet");
		prefab.AddComponent<Projectile>();
		// The cache type is looked up by name in FPSWeapon's assembly and used through reflection.
		// Its arguments are a name, a prefab, a count of 1 and null.
		Type type = typeof(FPSWeapon).Assembly.GetType("ProjectileCache");
		object cache = Activator.CreateInstance(type, "ProjectileBullet", prefab, 1, null);
		Func<Projectile> get = () => (Projectile)type.GetMethod("Get").Invoke(cache, null);
		var shot = get();
		Assert.True(shot.gameObject.activeSelf);
		// A handed-out projectile is active, parked at z = 10000 and tagged with the cache's name.
		Assert.Equal(new Vector3(0, 0, 10000), shot.transform.position);
		Assert.Equal("ProjectileBullet", shot.ProjectileBulletName);
		// With a count of 1, Get returns null while the only projectile is out.
		Assert.Null(get());
		// A returned projectile is deactivated and handed out again by the next Get.
		type.GetMethod("Return", new[] { shot.GetType() }).Invoke(cache, new object[] { shot });
		Assert.False(shot.gameObject.activeSelf);
		Assert.Same(shot, get());
	}

	[Fact]
	public void WeaponEffectLooksAtItsTargetAndStopsWhenDisabled()
	{
		PlayerRig rig = Rig();
		Tick();
		rig.Handler.StartWeapon = 1;
		Tick(10);
		WeaponEffectF3D effect = (WeaponEffectF3D)rig.Weapons[0].WeaponEffect;
		// Spawning toward a point 10 units along +x turns the effect to face +x. Refresh then
		// turns it away again.
		effect.Spawned(effect.transform.position + new Vector3(10, 0, 0));
		Assert.True(effect.F3DEffect.activeSelf);
		Assert.Equal(1f, effect.transform.forward.x, 3);
		effect.Refresh();
		Assert.Equal(0f, effect.transform.forward.x, 3);
		// Switching away from the weapon disables its effect.
		rig.Player.SetWeapon.TryStart(2);
		Tick(5);
		Assert.False(effect.F3DEffect.activeSelf);
	}
}
