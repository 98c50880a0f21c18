/*
 * Returns to StartScene when the left mouse button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinPage : MonoBehaviour
{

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
