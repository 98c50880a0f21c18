/*
 * Starts the next stage from the stage-start panel. A click hides that panel, shows the in-game UI
 * and advances the stored stage number. 0.2 seconds later it clears "Enable", disables GameTrigger
 * and enables SpwanPoint.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartButton : MonoBehaviour
{

    public Button startButton;
    int stageCount;


    void Start()
    {

        Button btn = startButton.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }

    public void TaskOnClick()
    {
        stageCount = PlayerPrefs.GetInt("StageNumber");
        GameObject.Find("Stage_Start").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("InGame").transform.GetChild(0).gameObject.SetActive(true);             //스테이지 시작시 UI 띄우기
        Invoke("ScriptStart", 0.2f);


        // The number advances before ScriptStart runs, so SpwanPoint reads the new stage. From 0,
        // the first click spawns the stage 1 wave.
        PlayerPrefs.SetInt("StageNumber", stageCount + 1);  //다음 스테이지 정보 저장
    }
    void ScriptStart()
    {
        PlayerPrefs.SetInt("Enable", 0);
        GameObject.Find("GameSystem").gameObject.GetComponent<GameTrigger>().enabled = false;
        GameObject.Find("SpawnTrigger").gameObject.GetComponent<SpwanPoint>().enabled = true; //-> SpwanPoint 스크립트 실행
    }
}
