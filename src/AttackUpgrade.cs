/*
 * Sells attack upgrades through a shop button. A click spends gold from the shared "GetMoney"
 * preference, adds 5 to the "AU" preference and raises the price by 200. A refused purchase shows
 * one of two warning panels for one second instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackUpgrade : MonoBehaviour
{
    public int Sale;
    int Money;
    public Button UpgradeButton;
    Text Price;
    int UpgradeCount;
    void Start()
    {

        //참조한 UI의 버튼컴포넌트 정보 얻어오기
        Button btn = UpgradeButton.GetComponent<Button>();
        Price = GameObject.Find("Attack_Point_Panel").transform.GetChild(2).GetComponent<Text>();
        //해당 버튼 컴포넌트의 클릭(onClick) 이벤트에 대한 리스너를 설정한다. 즉 유저에 의해 버튼 클릭시 우리가 작성한 메소드를 자동으로 호출해준다.
        btn.onClick.AddListener(TaskOnClick);
        UpgradeCount = 0;
    }

    public void TaskOnClick()
    {
        if (PlayerPrefs.GetInt("GetMoney") != 0)
        {
            // The balance after paying is saved only if it stays above zero. With 1200 gold and
            // Sale 500, 700 is saved and the next price becomes 700, while exactly 500 gold is
            // refused.
            Money = PlayerPrefs.GetInt("GetMoney") - Sale;
            // Purchases pass while the count is 0 to 20, so at most 21. The count restarts with
            // this component, while AU persists in preferences.
            if (UpgradeCount <= 20)
            {
                if (Money > 0)
                {

                    PlayerPrefs.SetInt("GetMoney", Money);
                    PlayerPrefs.SetInt("AU", PlayerPrefs.GetInt("AU") + 5);
                    Sale += 200;
                    Price.text = Sale.ToString() + "원";
                    UpgradeCount++;
                }
                else
                {
                    GameObject.Find("Warning_Panel").transform.GetChild(0).gameObject.SetActive(true);
                    Invoke("Close", 1f);
                }
            }
            else
            {
                GameObject.Find("Warning_Panel").transform.GetChild(1).gameObject.SetActive(true);
                Invoke("Close2", 1f);
            }
        }
        else
        {
            GameObject.Find("Warning_Panel").transform.GetChild(0).gameObject.SetActive(true);
            Invoke("Close", 1f);
        }
    }
    void Close()
    {
        GameObject.Find("Warning_Panel").transform.GetChild(0).gameObject.SetActive(false);
    }
    void Close2()
    {
        GameObject.Find("Warning_Panel").transform.GetChild(1).gameObject.SetActive(false);
    }

}
