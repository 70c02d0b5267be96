using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using PathologicalGames;
using com.lanbenex.fps.AI.Projectiles;

/// <summary>
/// A monster's state: its props, its health (and its carrier's, for the truck) and its PlayMaker
/// FSMs. While alive and active it is listed in <see cref="Monsters"/> and in
/// <see cref="GamingManager.AllLiveMonsters"/>; when its health runs out it leaves both lists, raises
/// the player's combo and sends "Dead" to its main FSM. Each hit that does not kill sends "GetHurt".
/// The FSMs are found by name: "FSM_Main" (else the first FSM on the monster), "FSM_Move" and
/// "FSM_Attack".
/// </summary>
public class MonsterInfo : MonoBehaviour
{
	private const string FSM_MAIN = "FSM_Main";
	private const string FSM_MOVE = "FSM_Move";
	private const string FSM_ATTACK = "FSM_Attack";

	/// <summary>
	/// Every live monster in the scene, in registration order.
	/// </summary>
	public static List<MonsterInfo> Monsters = new List<MonsterInfo>();

	/// <summary>
	/// HUD mark shown over the chest while auto tracking aims at this monster.
	/// </summary>
	public Transform autoTrackPrefab;

	[SerializeField]
	protected Transform chest;

	protected MonsterProps monsterProp;

	private bool isDead;
	private PlayMakerFSM fsmMain;
	private PlayMakerFSM fsmMove;
	private PlayMakerFSM fsmAttack;
	private Transform autoTrackMark;

	/// <summary>
	/// Setting the props (when the monster is spawned) fills its health from
	/// <see cref="MonsterProps.GroupHP"/> ([0] the body, [1] the carrier) and brings it back to life.
	/// </summary>
	public MonsterProps MonsterProp
	{
		get { return monsterProp; }
		set
		{
			monsterProp = value;
			if (monsterProp == null)
			{
				return;
			}
			float[] hp = monsterProp.GroupHP;
			HP = hp[0];
			CarrierHP = hp[1];
			isDead = false;
			SyncFsmHP();
			if (gameObject.activeInHierarchy)
			{
				Register();
			}
		}
	}

	/// <summary>
	/// Health left.
	/// </summary>
	public float HP { get; private set; }

	/// <summary>
	/// Health left of the carrier (the truck); 0 for monsters without one.
	/// </summary>
	public float CarrierHP { get; private set; }

	public bool IsDead
	{
		get { return isDead; }
	}

	public PlayMakerFSM FSMMainCompo
	{
		get
		{
			if (fsmMain == null)
			{
				fsmMain = ActionHelpers.GetGameObjectFsm(gameObject, FSM_MAIN);
				if (fsmMain == null)
				{
					fsmMain = GetComponent<PlayMakerFSM>();
				}
			}
			return fsmMain;
		}
	}

	public PlayMakerFSM FSMMoveCompo
	{
		get
		{
			if (fsmMove == null)
			{
				fsmMove = ActionHelpers.GetGameObjectFsm(gameObject, FSM_MOVE);
			}
			return fsmMove;
		}
	}

	public PlayMakerFSM FSMAttackCompo
	{
		get
		{
			if (fsmAttack == null)
			{
				fsmAttack = ActionHelpers.GetGameObjectFsm(gameObject, FSM_ATTACK);
			}
			return fsmAttack;
		}
	}

	/// <summary>
	/// The chest bone aimed at by the camera lock: the assigned one, else the first child whose
	/// name contains "chest", else the monster itself.
	/// </summary>
	public Transform ChestTransform
	{
		get
		{
			if (chest == null)
			{
				Transform[] children = GetComponentsInChildren<Transform>(true);
				for (int i = 0; i < children.Length && chest == null; i++)
				{
					if (children[i].name.ToUpper().Contains("CHEST"))
					{
						chest = children[i];
					}
				}
				if (chest == null)
				{
					chest = transform;
				}
			}
			return chest;
		}
	}

	public Vector3 ChestPosition
	{
		get { return ChestTransform.position; }
	}

	protected virtual void OnEnable()
	{
		if (!isDead)
		{
			Register();
		}
	}

	protected virtual void OnDisable()
	{
		Unregister();
		ShowAutoTrack(false);
	}

	protected virtual void OnDestroy()
	{
		Unregister();
	}

	/// <summary>
	/// Lowers the health by the damage; a one-hit kill (otk) takes all of it. Dead monsters take no
	/// damage.
	/// </summary>
	public virtual void TakeDamage(float damage, bool otk = false)
	{
		if (isDead)
		{
			return;
		}
		HP = otk ? 0f : Mathf.Clamp(HP - damage, 0f, float.MaxValue);
		SyncFsmHP();
		if (HP <= 0f)
		{
			Die();
		}
		else if (FSMMainCompo != null)
		{
			FSMMainCompo.SendEvent("GetHurt");
		}
	}

	/// <summary>
	/// Hits on the truck wear down the carrier while it has health; when the carrier is destroyed
	/// the monster dies with it. Every other part, and a monster without a carrier, takes the damage
	/// on its body.
	/// </summary>
	public void TakeDamageWithCarrier(float damage, E_BodyPart bodyPart)
	{
		if (isDead)
		{
			return;
		}
		if (bodyPart == E_BodyPart.Truck && CarrierHP > 0f)
		{
			CarrierHP = Mathf.Clamp(CarrierHP - damage, 0f, float.MaxValue);
			if (CarrierHP <= 0f)
			{
				Die();
			}
			else if (FSMMainCompo != null)
			{
				FSMMainCompo.SendEvent("GetHurt");
			}
		}
		else
		{
			TakeDamage(damage);
		}
	}

	/// <summary>
	/// Shows or hides the tracking mark over the chest (a marker spawned in the HUD pool).
	/// </summary>
	public void ShowAutoTrack(bool show)
	{
		if (show)
		{
			if (autoTrackMark == null && autoTrackPrefab != null && HUDRoot.go != null)
			{
				autoTrackMark = PoolManager.Pools["POOL_NGUI_HUD"].Spawn(autoTrackPrefab, HUDRoot.go);
				autoTrackMark.localScale = Vector3.one;
				UIFollowTarget followTarget = autoTrackMark.GetComponent<UIFollowTarget>();
				if (followTarget != null)
				{
					followTarget.target = ChestTransform;
				}
			}
		}
		else if (autoTrackMark != null)
		{
			PoolManager.Pools["POOL_NGUI_HUD"].Despawn(autoTrackMark);
			autoTrackMark = null;
		}
	}

	protected virtual void Die()
	{
		isDead = true;
		HP = 0f;
		Unregister();
		ShowAutoTrack(false);
		if (ComboManager.Instance != null)
		{
			ComboManager.Instance.Combo += 1;
		}
		if (FSMMainCompo != null)
		{
			FSMMainCompo.SendEvent("Dead");
		}
	}

	/// <summary>
	/// Mirrors the health into the main FSM's "CurrentHP" variable when it has one.
	/// </summary>
	private void SyncFsmHP()
	{
		if (FSMMainCompo != null)
		{
			FsmFloat currentHP = FSMMainCompo.Fsm.Variables.FindFsmFloat("CurrentHP");
			if (currentHP != null)
			{
				currentHP.Value = HP;
			}
		}
	}

	private void Register()
	{
		if (!Monsters.Contains(this))
		{
			Monsters.Add(this);
		}
		if (GamingManager.Instance != null)
		{
			GamingManager.Instance.AllLiveMonsters[gameObject] = this;
		}
	}

	private void Unregister()
	{
		Monsters.Remove(this);
		if (GamingManager.Instance != null)
		{
			MonsterInfo listed;
			if (GamingManager.Instance.AllLiveMonsters.TryGetValue(gameObject, out listed) && listed == this)
			{
				GamingManager.Instance.AllLiveMonsters.Remove(gameObject);
			}
		}
	}
}
