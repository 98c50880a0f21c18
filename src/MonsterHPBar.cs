using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Monster HP bar that follows the head and hides once HP reaches zero.
/// </summary>
public class MonsterHPBar : MonoBehaviour
{

    public Slider HPBar;                    //HP Bar 본체 선언
    public GameObject HeadUpPosition;       //HP Bar의 위치 좌표 선언
    MonsterAI attribute;                    //몬스터 정보 불러오기



    void Start()
    {
        attribute = this.gameObject.GetComponent<MonsterAI>();
    }


    void Update()
    {
        // Casts to float so that integer division does not round the ratio down to 0.
        HPBar.value = (float)attribute.HP / attribute.HPMAX;
        HPBar.transform.position = HeadUpPosition.transform.position; //HP Bar 위치 좌표를 HP Bar본체 위치 좌표로 선언 -> Why? HP Bar본체의 위치는 변하기 때문에
        // Negative HP is clamped to 0 by the slider, so the bar still hides.
        if (HPBar.value == 0f)
        {
            HPBar.gameObject.SetActive(false);
        }
    }
}
