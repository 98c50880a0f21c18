/*
 * Plays looping background music and watches for a cleared field. When no object tagged "monster"
 * remains, it re-enables GameTrigger and sets the "Enable" preference to 1 two seconds later. It
 * also loads the Win scene if the stage number is 8.
 */
using UnityEngine;

public class Envent : MonoBehaviour
{

    GameObject[] Clear_monster;
    GameObject[] Money;
    public AudioClip bgm;
    AudioSource sound;

    void Start()
    {
        sound = gameObject.AddComponent<AudioSource>();
        sound.clip = bgm;
        sound.loop = true;
        sound.Play();
    }


    void Update()
    {
        Clear_monster = GameObject.FindGameObjectsWithTag("monster");
        Money = GameObject.FindGameObjectsWithTag("Money");
        // A new delayed check is queued every frame, so ScriptUpdate runs about once per frame,
        // 0.1 seconds behind.
        Invoke("ScriptUpdate", 0.1f);
    }
    void ScriptUpdate()
    {
        Clear_monster = GameObject.FindGameObjectsWithTag("monster");  //호출 시점의 몬스터 목록 (웨이브 첫 스폰 직후에 실행될 수 있음)
        if (Clear_monster.Length == 0)
        {
            GameObject.Find("GameSystem").gameObject.GetComponent<GameTrigger>().enabled = true; //GameTrigger의 스크립트 실행
            if(PlayerPrefs.GetInt("StageNumber") == 8)
            {
                Invoke("Win", 0.1f);
            }
            Invoke("UPTime", 2f);

        }

    }
    void UPTime()
    {
        PlayerPrefs.SetInt("Enable", 1);

    }
  
    void Win()
    {
        Application.LoadLevel("Win");
    }
}
