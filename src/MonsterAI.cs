using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Chases the player over the NavMesh and attacks in melee range on a cooldown.
/// </summary>
public class MonsterAI : MonoBehaviour
{

    Transform monstertr;         //몬스터 몸체 변수값 선언
    Transform playertr;          //플레이어 몸체 변수값 선언
    NavMeshAgent nvAgent;
    DropItem item;
    GameObject Target;
    public int HPMAX;                //몬스터 체력 조정점
    public int HP;                  //몬스터 체력
    public int AttackPower;             //몬스터 공격력
    public float AttackSpeed;             // 몬스터 공격속도
    float attackTimer;              //몬스터 공격 대기시간

    Charactor PlayerAttr;
    Animator ani;

    void Start()
    {
        monstertr = this.gameObject.GetComponent<Transform>();
        playertr = GameObject.FindWithTag("player").GetComponent<Transform>();
        item = this.gameObject.GetComponent<DropItem>();
        Target = GameObject.FindWithTag("player");
        ani = GetComponent<Animator>();
        attackTimer = AttackSpeed;

    }

    void Update()
    {
        nvAgent = this.gameObject.GetComponent<NavMeshAgent>();
        nvAgent.destination = playertr.position;
        ani.SetBool("WalkMonster", true);


        float shortDis = Vector3.Distance(Target.transform.position, transform.position);

        attackTimer -= Time.deltaTime;
        // Attacks only while alive, within 1 unit, and at most once every AttackSpeed seconds.
        if (shortDis <= 1 && attackTimer <=0f && HP > 0)
        {
            Invoke("WalkAni",0.2f);
            ani.SetBool("AttackMonster", true);
            // PDamage takes a float, so the int attack power is sent as the message argument.
            Target.SendMessageUpwards("PDamage", AttackPower); //플레이어의 PDamage(함수)를 찾아 감소시킬 변수의 값 넘겨주기
            attackTimer = AttackSpeed;
            Invoke("AttackAni",0.2f);
        }
        // Runs once: the DeadMonster flag marks a monster that is already dying, which stops where it is.
        if (HP <= 0 && !ani.GetBool("DeadMonster"))
        {
            ani.SetBool("DeadMonster", true);
            nvAgent.isStopped = true;
            Invoke("DeadAni",0.2f);
        }
    }
    void WalkAni()
    {
        ani.SetBool("WalkMonster", false);
    }

    void AttackAni()
    {
        ani.SetBool("AttackMonster", false);
    }

    void DeadAni()
    {
        Debug.Log("Dead");
        item.ItemDrop();
    }

    public void MDamage(int damage)
    {
        ani.SetBool("DamageMonster", true);
        HP -= damage;
        Invoke("DamageAni",0.2f);
    }
    void DamageAni()
    {
        ani.SetBool("DamageMonster", false);
    }
}
