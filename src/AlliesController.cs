/*
 * Keeps one scene-wide instance that loads ally data, spawns the equipped allies and tracks the
 * buffs their skills grant. Awake registers the instance and builds per-ally props from the item
 * models and database rows. It then starts a coroutine that waits for GamingManager positions
 * before instantiating ally prefabs into a two-slot array. StartAttack polls until that array is
 * filled before sending FSM events. Buff totals are kept in percent and changed by matching
 * Increase and Decrease calls, each of which raises OnAlliesEffectChange.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using HutongGames.PlayMaker;

using SquiggleBugNET.Database;

public class AlliesController : MonoBehaviour
{
	/// <summary>
	/// Turns the stored percent into a multiplier: the starting 100 gives 1.0, and one skill with
	/// AttackBuff 20 raises it to 1.2.
	/// </summary>
	public float AttackBuff
	{
		get
		{
			return attackBuff / 100f;
		}
	}
	public float CriticalBuff
	{
		get
		{
			return criticalBuff / 100f;
		}
	}
	public float AmmoBuff
	{
		get
		{
			return ammoBuff / 100f;
		}
	}
	public float RestoreHPFrequency
	{
		get
		{
			return restoreHPFrequency;
		}
	}
	public float RestoreHPBuff
	{
		get
		{
			return restoreHPBuff;
		}
	}

	public static event System.Action OnAlliesEffectChange;

	public static AlliesController Instance
	{
		get
		{
			return m_Instance;
		}
	}
	protected static AlliesController m_Instance;

	/// <summary>
	/// Percent values where 100 means unchanged; skills add to or subtract from them.
	/// </summary>
	private float attackBuff = 100;
	private float criticalBuff = 100;
	private float ammoBuff = 100;
	private float restoreHPFrequency;
	private float restoreHPBuff;

	/// <summary>
	/// We can use only up to 2 (2개 까지 사용 가능)
	/// </summary>
	protected AllyInfo[] allAllies = new AllyInfo[2]; // max size defined

	private AllyModel[] equipedAllyModel;
	protected AllyModel[] allyModel;
	protected AllyProps[] allyProps;
	protected AllySkills[] allySkills;

	protected bool isOpenFire;

	public AllyInfo[] AllAllies
	{
		get
		{
			return allAllies;
		}
	}

	public bool OpenFire
	{
		get
		{
			return isOpenFire;
		}
		set
		{
			isOpenFire = value;
		}
	}

	void Awake()
	{
		// A second controller removes only its own component, and the return skips all data
		// loading for it.
		if(m_Instance != null && m_Instance != this)
		{
			Destroy(this);
			return;
		}
		else
		{
			m_Instance = this;
		}

		// On no-ally levels equipedAllyModel stays null, so StartAttack stops waiting after its
		// first second and finds no allies.
		if (GameManager.IsNoAllyLevel)
			return;

		allyModel = (AllyModel[])ItemsDataBase.Instance.items[ItemTypes.Ally];

		allyProps = new AllyProps[allyModel.Length];
		for (int i = 0; i < allyProps.Length; i++)
		{
			// A copy of the props row, so setting HP and damage below keeps the model's base values.
			allyProps[i] = DatabaseManager.GetByIdAndTable<AllyProps>(allyModel[i].ID, "AllyProps");
			allyProps[i].HP = allyModel[i].CurrentParam(AllyModel.Attributes.HP); // 여기에 앨리가 방파용 HP 수치 추가하는 부문[기획쪽에서 확인할 수 있도록 : 코드에 들감]
			allyProps[i].Damage = allyModel[i].CurrentParam(AllyModel.Attributes.Damage);
		}

		allySkills = DatabaseManager.GetAllByTable<AllySkills>("AllySkills");

		equipedAllyModel = ItemsDataBase.Instance.GetEquipedAllies();

		StartCoroutine(CreateAllies());
	}

	protected virtual IEnumerator CreateAllies()
	{
		do
		{
			yield return new WaitForEndOfFrame();
		}
		while (GamingManager.Instance.AllPositions == null);

		// Null equipped slots are skipped, but No still takes the slot index plus one, so
		// numbering follows the equipped slot.
		int count = equipedAllyModel.Length;
		List<AllyInfo> allAlliesTemp = new List<AllyInfo>();
		for (int i = 0; i < count; i++)
		{
			if (equipedAllyModel[i] != null)
			{
				int id = int.Parse(equipedAllyModel[i].ID);
				// The item ID is zero-padded to two digits, so ID 3 loads "Prefabs/ally03".
				GameObject allyGO = GameObjectUtils.Instantiate(Resources.Load<GameObject>(string.Format("Prefabs/ally{0:D2}", id)));
				// The allies outlive scene loads, so OnDestroy has to remove them explicitly.
				DontDestroyOnLoad(allyGO);
				AllyInfo allyInfo = allyGO.GetComponent<AllyInfo>();
				allyInfo.No = i + 1;
				allyInfo.AllyProps = System.Array.Find(allyProps, x => x.ID == id);
				allyInfo.AllySkills = System.Array.Find(allySkills, x => x.ID == allyInfo.AllyProps.SkillID);
				allAlliesTemp.Add(allyInfo);
			}
		}

		// Copies the compacted list into the front of allAllies, so gaps between equipped slots
		// are closed.
		int ct = allAlliesTemp.Count;
		while (ct > 0)
		{
			ct--;
			allAllies[ct] = allAlliesTemp[ct];
		}

	}

	/// <summary>
	/// Transform i is matched to ally slot i, so transforms must not be longer than allAllies;
	/// empty slots are skipped.
	/// </summary>
	public void SetAlliesPositions(Transform[] transforms)
	{
		int ct = transforms.Length;
		while (ct > 0)
		{
			ct--;

			if (allAllies[ct] == null)
				continue;

			allAllies[ct].Transform.position = transforms[ct].position;
		}
	}

	/// <summary>
	/// Polls once per second until the first slot is filled, then sends StartAttack only to living
	/// allies that have a main FSM.
	/// </summary>
	public IEnumerator StartAttack()
	{
		// 아직 초기화가 되지 않았으면 기다린다.
		do
		{
			yield return new WaitForSeconds(1);
		}
		while (equipedAllyModel != null && equipedAllyModel.Length > 0 && (allAllies == null || allAllies[0] == null));

		for (int i = 0; i < allAllies.Length; i++)
		{
			if (allAllies[i] != null && allAllies[i].FSMMainCompo != null && !allAllies[i].IsDead)
			{
				allAllies[i].FSMMainCompo.SendEvent("StartAttack");
			}
		}
	}

	public void StopAttack()
	{
		for (int i = 0; i < allAllies.Length; i++)
		{
			if (allAllies[i] != null && allAllies[i].FSMAttackCompo != null)
			{
				allAllies[i].FSMAttackCompo.enabled = false;
			}
		}
	}

	public void OnDestroy()
	{
		int i = AllAllies.Length;
		while (i > 0)
		{
			if (AllAllies[--i] != null)
			{
				Destroy(AllAllies[i].GameObject);
			}
		}
	}
	
	/// <summary>
	/// Attack, critical and ammo buffs add up across skills, while the restore frequency and amount
	/// are overwritten by the latest skill.
	/// </summary>
	public void IncreaseAllySkillBenifits(AllySkills skill)
	{
		if (skill.AttackBuff > 0)
		{
			attackBuff += skill.AttackBuff;
		}
		if (skill.CriticalBuff > 0)
		{
			criticalBuff += skill.CriticalBuff;
		}
		if (skill.AmmoBuff > 0)
		{
			ammoBuff += skill.AmmoBuff;
		}
		if (skill.RestoreFrequency > 0)
		{
			restoreHPFrequency = skill.RestoreFrequency;
		}
		if (skill.RestoreHP > 0)
		{
			restoreHPBuff = skill.RestoreHP;
		}

		if(OnAlliesEffectChange != null)
		{
			OnAlliesEffectChange();
		} // if(OnAlliesEffectChange != null)
	}

	/// <summary>
	/// Subtracts the additive buffs, but sets the restore values to zero whenever this skill has
	/// any.
	/// </summary>
	public void DecreaseAllySkillBenifits(AllySkills skill)
	{
		if (skill.AttackBuff > 0)
		{
			attackBuff -= skill.AttackBuff;
		}
		if (skill.CriticalBuff > 0)
		{
			criticalBuff -= skill.CriticalBuff;
		}
		if (skill.AmmoBuff > 0)
		{
			ammoBuff -= skill.AmmoBuff;
		}
		if (skill.RestoreFrequency > 0)
		{
			restoreHPFrequency = 0;
		}
		if (skill.RestoreHP > 0)
		{
			restoreHPBuff = 0;
		}

		if(OnAlliesEffectChange != null)
		{
			OnAlliesEffectChange();
		} // if(OnAlliesEffectChange != null)
	}
}
