using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player HP bar, which also applies heal-pack healing.
/// </summary>
public class HPbar : MonoBehaviour
{

    public Slider HPBar;                    //HP Bar 본체 선언
    public GameObject HeadUpPosition;       //HP Bar의 위치 좌표 선언
    Charactor attribute;                    //캐릭터의정보 불러오기
    int recoveryCount;
    float recovery;


    void Start()
    {
        attribute = this.gameObject.GetComponent<Charactor>();

    }


    void Update()
    {
        recoveryCount = PlayerPrefs.GetInt("Heal");
        if (recoveryCount == 1)
        {
            // Each heal pack restores 35% of max HP: 52.5 HP when max is 150.
            recovery = attribute.PlayerMAXHP * 0.35f;
            // Clamped to PlayerMAXHP.
            if (attribute.PlayerHP + recovery > attribute.PlayerMAXHP)
            {
                Debug.Log("100");
                attribute.PlayerHP = attribute.PlayerMAXHP;
            }
            else
            {
                Debug.Log(attribute.PlayerHP);
                attribute.PlayerHP = attribute.PlayerHP + recovery;
            }
            // Clearing the flag means one pickup heals exactly once.
            PlayerPrefs.SetInt("Heal",0);
        }
        HPBar.value = attribute.PlayerHP / attribute.PlayerMAXHP;
        HPBar.transform.position = HeadUpPosition.transform.position; //HP Bar 위치 좌표를 HP Bar본체 위치 좌표로 선언 -> Why? HP Bar본체의 위치는 변하기 때문에
    }
}
