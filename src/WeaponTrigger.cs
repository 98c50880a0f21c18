using UnityEngine;

/// <summary>
/// Player weapon: a monster it touches while PlayerAttack has its collider on loses the attack
/// power plus the bought attack points ("AU").
/// </summary>
public class WeaponTrigger : MonoBehaviour
{
    public int AttackPower;         //무기 공격력

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "monster")
        {
            col.gameObject.GetComponent<MonsterAI>().MDamage(AttackPower + PlayerPrefs.GetInt("AU"));
        }
    }
}
