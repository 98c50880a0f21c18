/*
 * Waits on the game-over screen and loads StartScene on the first left mouse click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{

    public float delayTime=3f;


    void Start()
    {
       
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel("StartScene");
        }
    }
}
