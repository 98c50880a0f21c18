/*
 * Spawns one stage's wave of monsters. StartButton enables this component after advancing the
 * stage number, and OnEnable resets the count and starts Spawn. Spawn creates a stage-dependent
 * number of monsters, one every repeatTime seconds at random points, then disables the component
 * so the next enable starts a fresh wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpwanPoint : MonoBehaviour
{
    public Transform[] points;
    public GameObject[] prefab;
    int stageCount = 0;
    int count = 0;
    public float repeatTime = 1.0f;

    void Start () {
        points = GameObject.Find("SpawnPoint").GetComponentsInChildren<Transform>();
    }
    void OnEnable()
    {
        count = 0;                  //몬스터 숫자 변수 초기화
        StartCoroutine(Spawn());    //몬스터 소환 함수
    }
    IEnumerator Spawn()
    {
        // Stages outside 1 to 7 keep stageCount from this component's earlier run. So stage 8
        // repeats the previous wave size, and a first run at stage 0 spawns nothing.
        switch (PlayerPrefs.GetInt("StageNumber"))
        {
            case 1:
                stageCount = 8;
                break;
            case 2:
                stageCount = 9;
                break;
            case 3:
                stageCount = 10;
                break;
            case 4:
                stageCount = 18;
                break;
            case 5:
                stageCount = 25;
                break;
            case 6:
                stageCount = 29;
                break;
            case 7:
                stageCount = 35;
                break;
        }
        while (count < stageCount)
        {
            int idx = Random.Range(0, points.Length);
            // Stages above 3 pick any prefab at random, and stages 1 and 2 use prefab 0 and 1.
            // Every other number, such as 3, uses prefab 2.
            if(PlayerPrefs.GetInt("StageNumber") > 3)
            {
                int idy = Random.Range(0, prefab.Length);
                Instantiate(prefab[idy], points[idx].position, Quaternion.identity);
            }
            else if(PlayerPrefs.GetInt("StageNumber") == 1)
            {
                Instantiate(prefab[0], points[idx].position, Quaternion.identity);
            }
            else if (PlayerPrefs.GetInt("StageNumber") == 2)
            {
                Instantiate(prefab[1], points[idx].position, Quaternion.identity);
            }
            else
            {
                Instantiate(prefab[2], points[idx].position, Quaternion.identity);
            }
            count++;

            yield return new WaitForSeconds(repeatTime);
        }
        GameObject.Find("SpawnTrigger").gameObject.GetComponent<SpwanPoint>().enabled = false;
    }
}
