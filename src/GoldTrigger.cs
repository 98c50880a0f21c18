/*
 * Sets how much gold this pickup is worth when it appears, using a random amount from a range that
 * grows with the stored stage number. Charactor adds DropMoney to the player's gold on contact.
 */
using UnityEngine;

public class GoldTrigger : MonoBehaviour
{

    public int DropMoney;
    public int stageNumber;

    void Start()
    {

        DropTheMoney();

    }


    void Update()
    {

    }
    void DropTheMoney()                                         //몬스터 죽을 시 드랍하는 골드 양 판단
    {
        // Integer Random.Range excludes its maximum, so stage 1 yields 100 to 249. Stage numbers
        // outside 1 to 7 keep the Inspector value.
        switch (PlayerPrefs.GetInt("StageNumber"))
        {
            case 1:
                DropMoney = Random.Range(100, 250);
                break;
            case 2:
                DropMoney = Random.Range(160, 300);
                break;
            case 3:
                DropMoney = Random.Range(210, 320);
                break;
            case 4:
                DropMoney = Random.Range(230, 340);
                break;
            case 5:
                DropMoney = Random.Range(250, 360);
                break;
            case 6:
                DropMoney = Random.Range(270, 380);
                break;
            case 7:
                DropMoney = Random.Range(290, 400);
                break;
        }
    }
}
