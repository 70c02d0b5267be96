/*
 * Runs a timed auto-aim session from a cooldown button. A click starts slow motion. Update then
 * locks the camera on a random visible monster, and picks a new one when the target dies, the lock
 * is lost, or a shot follows an elapsed search interval. The total timer's callback, end, restores
 * the UI and starts the cooldown. Death and revive pause and resume both timers and the slow
 * motion.
 */
using System;
using com.lanbenex.ufps;
using HutongGames.PlayMaker;
using UnityEngine;

public class AutoTrackingAliveMonster : CooldownItemButton
{
	public UISprite spProcess;
	public GameObject goCooldown;
	public GameObject goProcess;
	public GameObject icon;
	public GameObject iconCooldown;
	public GameObject iconProcess;
	public UIRect[] controls;
	/// <summary>
	/// Special monster types that are never chosen as a target; each entry is mapped to a model
	/// name through GamingManager.Instance.SpecialModelName.
	/// </summary>
	public GamingManager.SpecialNameType[] exclude;
	
	public float duration = 5f;
	public float interval = 0.5f;
	public float timeScale = 0.5f;

    FPSWeaponHandler weapon;
    Transform mCamera;

    PCT total;
	PCT search;

    MonsterInfo target;

	/// <summary>
	/// fired and timeout must both be true to force a retarget. For example, with interval 0.5, a
	/// shot 0.2 s after locking waits until the search timer raises timeout at 0.5 s.
	/// </summary>
	bool fired;
	bool timeout;

    /// <summary>
    /// In guide level 2 the total timer is not restarted, and the session ends instead once no live
    /// monsters remain.
    /// </summary>
    bool isInfinite
    {
        get
        {
            return GameManager.IsGuideLevel(2);
        }
    }

    public static AutoTrackingAliveMonster Instance { get; private set; }
    public bool IsRunning { get; private set; }

    protected override void Awake()
	{
        base.Awake ();

        Instance = this;

        weapon = (FPSWeaponHandler)GamingManager.Instance.PlayerWeaponHandler;
        mCamera = NGUIControl.player.GetComponentInChildren<FPSCamera>().Transform;

		// total calls end when duration elapses; search only sets timeout, which Update reads
		// together with fired.
		total = PersistentCoroutine.Timer (duration, end, PCTType.Idle, false);
		search = PersistentCoroutine.Timer (interval, () => timeout = true, PCTType.Idle, false);
		cdIsOK ();
	}

	void OnClick()
	{
		if (!cooldown (false) && !IsRunning)
			begin ();
	}
    protected override void cdIsOK()
    {
        this.cdIsOk = true;

		icon.SetActive (true);
		iconCooldown.SetActive (false);
		iconProcess.SetActive (false);

		goCooldown.SetActive (true);
		spCooldown.fillAmount = 0f;
		goProcess.SetActive (false);
		spProcess.fillAmount = 0f;
    }

    public void OnFire()
    {
        if (this.IsRunning)
        {
            this.fired = true;
            NGUIControl.player.RefillCurrentWeapon.Try();
        }
    }

	void OnStart_Dead()
	{
		Pause (true);
	}

    public void OnRevive()
    {
        Pause (false);
    }

	void begin()
	{
		foreach (var ctrl in this.controls)
			ctrl.alpha = 0f;

		// Tagged with this so that end and Pause can stop exactly this slow motion; the
		// float.MaxValue length leaves stopping to them.
		TimeManager.StartSlowTimeWithTag(this, this.timeScale, float.MaxValue, false);

        target = null;
        if (false == this.isInfinite)
			this.total.Restart();

        weapon.autoTrackingCrosshair.SetActive (true);
        weapon.autoTrackingCrosshair.GetComponentInChildren<ParticleSystem>().Play(true);

		icon.SetActive (false);
		iconProcess.SetActive (true);

		goCooldown.SetActive (false);
		goProcess.SetActive (true);

        this.IsRunning = true;
    }

    void end()
	{
		this.IsRunning = false;

		this.goProcess.SetActive (false);
		this.goCooldown.SetActive (true);

		this.iconProcess.SetActive (false);
		this.iconCooldown.SetActive (true);

        weapon.autoTrackingCrosshair.GetComponentInChildren<ParticleSystem>().Stop(true);
        weapon.autoTrackingCrosshair.SetActive (false);

        this.search.Stop ();
        if (target)
            target.ShowAutoTrack(false);
        target = null;

        TimeManager.StopSlowTimeWithTag(this);

		foreach (var ctrl in this.controls)
			ctrl.alpha = 1f;

        this.InitCooldown(true);

        NGUITouchLook.CanControlLook = true;
    }

	public void Pause(bool pause)
	{
		// Does nothing unless total.Enabled is true; Pause(false) also restarts the slow motion
		// that Pause(true) stopped.
		if (total.Enabled)
		{
			if (pause)
			{
				this.IsRunning = false;
				total.Pause ();
				search.Pause ();

				TimeManager.StopSlowTimeWithTag (this);
			}
			else
			{
				TimeManager.StartSlowTimeWithTag (this, timeScale, float.MaxValue, false);
				total.Start ();
				search.Start ();

				this.IsRunning = true;
			}
		}
	}

    void Update()
    {
        if (this.IsRunning)
        {
            // A random pick that fails leaves these conditions true, so the search is retried on
            // the next frame.
            if (null == this.target || target.IsDead ||
                (this.fired && this.timeout) ||
                false == FPSCameraLockTarget.Instance.IsLock)
                this.DoTrackingMonster();

            if (this.isInfinite && GamingManager.Instance.AllLiveMonsters.Count <= 0)
                this.end();
        }

		if (total.Enabled)
			spProcess.fillAmount = total.Elapsed / total.Interval;
    }

    void DoTrackingMonster()
    {
        if (DoSearchMonster())
        {
            NGUITouchLook.CanControlLook = false;
            FPSCameraLockTarget.Instance.Lock(target, true);

            this.fired = this.timeout = false;
            this.search.Restart();
        }
        else
        {
            NGUITouchLook.CanControlLook = true;
        }
    }

    bool DoSearchMonster()
    {
        var monster = vp_Utility.RandomObject(MonsterInfo.Monsters);

        // A candidate is rejected when it is the current target, an excluded model, or hidden; in
        // that case the old target stays locked and highlighted.
        if (monster && monster != target && false == IsExcluded(monster) && false == IsObscured(monster))
        {
            if (target)
                target.ShowAutoTrack(false);

            target = monster;
            target.ShowAutoTrack(true);

            return true;
        }

        return false;
    }

    bool IsExcluded(MonsterInfo monster)
    {
        foreach (var type in this.exclude)
            if (monster.MonsterProp.Model.Equals(GamingManager.Instance.SpecialModelName[type]))
                return true;

        return false;
    }

    bool IsObscured(MonsterInfo monster)
    {
        // Any collider on the Default layer between the camera and a point one unit above the
        // chest hides the monster.
        return Physics.Linecast(mCamera.position, monster.ChestTransform.position + Vector3.up * 1f, 1 << vp_Layer.Default);
    }
}
