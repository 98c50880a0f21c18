/*
 * Drives the player. Each frame it moves the Rigidbody from input at a base speed plus the "SU"
 * bonus, turns toward the move direction, and toggles the run animation and footstep sound.
 * PDamage applies monster hits reduced by the "DU" percentage. Trigger contact collects gold into
 * the "GetMoney" preference and signals heals through the "Heal" flag that HPbar consumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Charactor : MonoBehaviour
{
    Rigidbody rbody;
    Animator ani;

    public float PlayerMAXHP;       //플레이어 HP MAX 설정
    public float PlayerHP;          //플레이어 HP
    public int Money;             //플레이어 보유 골드
    int DeadPosition;               //데드 캐릭터의 무브멘트 방지를 위한 변수 선언
    Text moneyText1;                //UI에 Money를 출력하기 위한 변수
    int Userdefence;                //UI 방어력 포인트에 관한 변수(UI 방어력 변수를 여기서 사용하는 이유는?)
    float Userspeed;                //UI 스피드 포인트
    AudioSource sound;              //Run사운드 찾기
    public AudioClip RunSound;      //Run사운드 재생기
    float speed = 1.8f;             //컨트롤러 캐릭터 스피드


    void Start()
    {
        rbody = GetComponent<Rigidbody>();
        ani = GetComponent<Animator>();
        sound = gameObject.AddComponent<AudioSource>();
        Money = 0;
        // DeadPosition scales each movement step: 1 lets the body move, and PDamage sets it to 0
        // to freeze a dead player in place.
        DeadPosition = 1;
        sound.clip = RunSound;

    }


    void Update()
    {

        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");
        // Upgrade values are re-read every frame, so shop purchases take effect immediately.
        Userdefence = PlayerPrefs.GetInt("DU");
        Userspeed = PlayerPrefs.GetFloat("SU");

        if (GameObject.Find("InGame").transform.GetChild(0).gameObject.activeInHierarchy)
        {
            moneyText1 = GameObject.Find("MoneyText").GetComponent<Text>();
            moneyText1.text = PlayerPrefs.GetInt("GetMoney").ToString();
        }


        Vector3 dirVec = new Vector3(x, 0, z);
        rbody.MovePosition(rbody.position + dirVec * (speed + Userspeed) * Time.deltaTime * DeadPosition); //위치와 가야할 방향과 스피드

        if (x == 0 && z == 0)
        {
            ani.SetBool("RunChk", false);
        }
        else
        {
            Quaternion NewData = Quaternion.LookRotation(dirVec.normalized);
            NewData.x = 0f; 
            NewData.z = 0f;
            transform.rotation = NewData;
            ani.SetBool("RunChk", true);
        }
        if (Mathf.Abs(x) > 0.1f || Mathf.Abs(z) > 0.1f) //캐릭터가 움직일때 사운드출력
        {
            if (!sound.isPlaying)
            {
                sound.Play();
            }
        }
        //캐릭터가 움직이지 않을 때 사운드 멈춤
        if (Mathf.Abs(z) < 0.1f && Mathf.Abs(x) < 0.1f && sound.isPlaying)
        {
            sound.Stop();
        }
    }

    public void PDamage(float damage)           //피격 함수
    {
        // Death starts only on a hit taken once HP is already zero or below, not on the hit that
        // drains it.
        if (PlayerHP > 0)
        {
            // Defence is a percentage cut: damage 10 with DU 20 becomes 10 − 2 = 8, and DU 100
            // cancels the hit.
            damage -= damage * (Userdefence / 100f);
            ani.SetBool("Damage", true);
            PlayerHP -= damage;
            Invoke("AniDamage", 0.2f);
        }
        else
        {
            ani.SetBool("Dead", true);
            DeadPosition = 0;
            Invoke("Die", 2f);
        }

    }


    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Money")
        {
            // A missing key falls back to the current Money field as the starting balance. The
            // amount added is the pickup's GoldTrigger value.
            Money = PlayerPrefs.GetInt("GetMoney", Money) + col.gameObject.GetComponent<GoldTrigger>().DropMoney;
            PlayerPrefs.SetInt("GetMoney", Money);
            moneyText1.text = PlayerPrefs.GetInt("GetMoney").ToString();
            Destroy(col.gameObject);
        }
        else if (col.gameObject.tag == "HealPack")
        {
            // HPbar consumes this flag, restoring 35% of max HP capped at the maximum, then
            // setting it back to 0.
            PlayerPrefs.SetInt("Heal", 1);
            Destroy(col.gameObject);
        }
    }

    void AniDamage()
    {
        ani.SetBool("Damage", false);
    }

    void Die()
    {
        Application.LoadLevel("GameOver");
    }

}
