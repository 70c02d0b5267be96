/*
 * Keeps one ally's stats and links the ally to its PlayMaker state machines. Hit points live in
 * the main machine's "CurrentHP" float. Damage, revive and attack start are passed on as FSM
 * events. Attack settles a pistol shot at once, with a hit roll and a raycast that damages a live
 * monster, while grenade mode only records the aimed point. Start takes the main machine from the
 * same GameObject. The attack machine has to be assigned through FSMAttackCompo before Revive is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using HutongGames.PlayMaker;

public class AllyInfo : MonoBehaviour
{
    private RaycastHit hit;
    
    private AllyProps allyProps;
    private AllySkills allySkills;
    private GameObject grenadeGO;
    private Vector3 targetPosition;


    private PlayMakerFSM fsmMainCompo;
    private PlayMakerFSM fsmAttackCompo;


    public Transform Transform { get; protected set; }
    public GameObject GameObject { get; protected set; }

    private bool isDead;

    private int no = 1;

    private List<Tween> pathTweens = new List<Tween>();
    private List<MonsterInfo> findEnemiesList = new List<MonsterInfo>();
    private List<GameObject> grenades = new List<GameObject>();
    private Dictionary<GameObject, Vector3> grndTargetPos = new Dictionary<GameObject, Vector3>();

    public void Awake()
    {
        Transform = transform;
        GameObject = gameObject;

    }
    
    // Use this for initialization
    void Start()
    {
        pathTweens.Clear();
        grenades.Clear();
        grndTargetPos.Clear();
        findEnemiesList.Clear();
        fsmMainCompo = gameObject.GetComponent<PlayMakerFSM>();
        grenadeGO = Resources.Load("Prefabs/grenade") as GameObject;
    }

    public AllyProps AllyProps
    {
        get { return allyProps; }
        set { allyProps = value; }
    }

    public AllySkills AllySkills
    {
        get { return allySkills; }
        set { allySkills = value; }
    }

    public PlayMakerFSM FSMMainCompo
    {
        get { return fsmMainCompo; }
        set { fsmMainCompo = value; }
    }

    public PlayMakerFSM FSMAttackCompo
    {
        get { return fsmAttackCompo; }
        set { fsmAttackCompo = value; }
    }

    public List<MonsterInfo> FindEnemiesList
    {
        get { return findEnemiesList; }
        set { findEnemiesList = value; }
    }

    public bool IsDead
    {
        get { return isDead; }
        set { isDead = value; }
    }

    public int No
    {
        get { return no; }
        set { no = value; }
    }

    public void Attack(Vector3 originPos, Vector3 targetPos)
    {
        if (allyProps != null)
        {
            if (allyProps.AttackMode == 0) //0：手枪射击
            {   
                // HitRate works as a percentage: with HitRate 75, a roll of Random.value * 100
                // below 75 hits. Because of the short-circuit &&, the raycast runs only after a
                // successful roll. The ray starts at originPos, points toward targetPos and has no
                // length limit.
                if (Random.value * 100.0f < allyProps.HitRate && Physics.Raycast(originPos, targetPos - originPos, out hit))
                {
                    // The root object is used because the struck collider may sit on a child of
                    // the enemy.
                    GameObject target = hit.collider.transform.root.gameObject; //collider可能是子节点，要用transform.root
                    // Damage is dealt only when the root has an AgentEnemy and is registered in
                    // GamingManager's live monsters, so shots into anything else do nothing.
                    if (target.GetComponent<AgentEnemy>() && GamingManager.Instance.AllLiveMonsters.ContainsKey(target))
                    {
                        GamingManager.Instance.AllLiveMonsters[target].TakeDamage(allyProps.Damage);
                    }                        
                }
            }
            else if (allyProps.AttackMode == 1) //1.机枪 不需要处理
            { }
            else if (allyProps.AttackMode == 2) //2：手榴弹
            {
                // Grenade mode deals no damage in this method; it only stores the aimed point.
                targetPosition = targetPos;
            }

        }
    }

    public void TakeDamage(float damage)
    {

        FsmFloat currentHP = fsmMainCompo.Fsm.Variables.FindFsmFloat("CurrentHP");
        currentHP.Value = currentHP.Value - damage;
        // HP at or below zero marks the ally dead. Any hit that leaves HP above zero sets isDead
        // back to false.
        if (currentHP.Value <= 0)
        {
            isDead = true;
        }
        else
        {
            isDead = false;
        }

        if (fsmAttackCompo != null)
        {
            // The attack machine, if one is assigned, is switched off before the main machine gets
            // GetHurt.
            fsmAttackCompo.enabled = false;
        }
        fsmMainCompo.SendEvent("GetHurt");

    }

    public void Revive()
    {
        //enabled需要先设置成false，再真正释放fsm中的资源，最后再enable这个状态机，
        //这个状态机相当于类似awake函数开始运行 所以需要先回归到初始值后再运行
        FSMMainCompo.enabled = false;
        FSMMainCompo.enabled = true;
        // After the restart, the attack machine stays off while OnRevive is sent, and StartAttack
        // is sent last. Unlike TakeDamage, this line has no null check on FSMAttackCompo, so it
        // must be assigned.
        FSMAttackCompo.enabled = false;
        FSMMainCompo.SendEvent("OnRevive");
        IsDead = false;
        FSMMainCompo.SendEvent("StartAttack");
    }

}
