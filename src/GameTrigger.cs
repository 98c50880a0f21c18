/*
 * Runs the between-stage screen. Start resets the shared preferences for gold, stage number,
 * spawning and the clear flag. Each time the component is enabled, GameClear shows the stage-start
 * panel, hides the in-game UI and labels the coming stage. Envent enables the component when the
 * field is clear, and StartButton disables it again. While the "Enable" preference is 1, Update
 * keeps refreshing the second gold label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTrigger : MonoBehaviour
{
    GameObject[] Clear_monster;
    int money;
    Text MoneyText;
    Text Stage; //게임씬에 표기될 스테이지 단계
    int StageCount;
    Text WinPanel;
    Text WinButton;


    void Start()
    {
        PlayerPrefs.SetInt("GetMoney", 0);      //골드 변수 초기화
        PlayerPrefs.SetInt("StageNumber", 0);   //스테이지 변수 초기화 
        PlayerPrefs.SetInt("Spawn", 0);         //게임시작시 몬스터 스폰 초기화
        PlayerPrefs.SetInt("Enable", 0);        //게임시작시 게임 클리어 시 무한 반복 초기화
    }


    void Update()
    {
        money = PlayerPrefs.GetInt("GetMoney");     //몬스터 처치시 나오는 골드량을 변수로 저장
        Clear_monster = GameObject.FindGameObjectsWithTag("monster");
        if (PlayerPrefs.GetInt("Enable") == 1)
        {
            // Invoke is queued every frame while the flag is 1, so the label trails the stored
            // gold by 0.4 seconds.
            Invoke("MoneyScript", 0.4f);
        }
    }
    void OnEnable()
    {
        StartCoroutine(GameClear());
    }
    IEnumerator GameClear()
    {
        // When the component starts enabled, this delay means Start has already reset StageNumber
        // to 0 before the switch reads it, so the label shows stage 1.
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("Stage_Start").transform.GetChild(0).gameObject.SetActive(true);               //UI 화살표Panel 보이기
        Stage = GameObject.Find("Start_Stage_Panel").transform.GetChild(0).gameObject.GetComponent<Text>();                 //Panel의 정보 얻어오기
        GameObject.Find("InGame").transform.GetChild(0).gameObject.SetActive(false);                    //인게임 UI 지우기
        // The switch uses the stage about to be played. Cases 1 to 7 show the number plus a fixed
        // suffix, and case 8 replaces the panel and button texts instead. Any other value leaves
        // the texts unchanged.
        switch (PlayerPrefs.GetInt("StageNumber") + 1)       //스테이지레벨 출력
        {
            case 1:
                StageCount = PlayerPrefs.GetInt("StageNumber") + 1;     //단계 정보 저장
                Stage.text = StageCount.ToString() + "일밤";
                break;
            case 2:
                StageCount = PlayerPrefs.GetInt("StageNumber") + 1;     //단계 정보 저장
                Stage.text = StageCount.ToString() + "일밤";
                break;
            case 3:
                StageCount = PlayerPrefs.GetInt("StageNumber") + 1;     //단계 정보 저장
                Stage.text = StageCount.ToString() + "일밤";
                break;
            case 4:
                StageCount = PlayerPrefs.GetInt("StageNumber") + 1;     //단계 정보 저장
                Stage.text = StageCount.ToString() + "일밤";
                break;
            case 5:
                StageCount = PlayerPrefs.GetInt("StageNumber") + 1;     //단계 정보 저장
                Stage.text = StageCount.ToString() + "일밤";
                break;
            case 6:
                StageCount = PlayerPrefs.GetInt("StageNumber") + 1;     //단계 정보 저장
                Stage.text = StageCount.ToString() + "일밤";
                break;
            case 7:
                StageCount = PlayerPrefs.GetInt("StageNumber") + 1;     //단계 정보 저장
                Stage.text = StageCount.ToString() + "일밤";
                break;
            case 8:
                WinButton = GameObject.Find("SSB").transform.GetChild(0).gameObject.GetComponent<Text>();
                WinPanel = GameObject.Find("Start_Stage_Panel").transform.GetChild(0).gameObject.GetComponent<Text>();
                WinPanel.text = "승리의 밤";
                WinButton.text = "승리";
                break;
        }
    }
    void MoneyScript()
    {
        MoneyText = GameObject.Find("MoneyText2").GetComponent<Text>();
        MoneyText.text = money.ToString();
    }
}
