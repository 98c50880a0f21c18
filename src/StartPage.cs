/*
 * Plays looping title music through an AudioSource added at runtime, and loads the "2차" scene on
 * the first left click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartPage : MonoBehaviour
{

    public float delayTime=3f;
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
        if(Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel("2차");
        }
    }
}
