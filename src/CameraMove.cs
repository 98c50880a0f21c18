/*
 * Keeps the camera at a fixed offset from the player by copying the player's position plus
 * offsetX, offsetY and offsetZ after each frame's updates; rotation is left unchanged.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public GameObject player;
    Vector3 cameraPosition;
    public float offsetX;
    public float offsetY;
    public float offsetZ;
    private void LateUpdate()
    {
        this.cameraPosition.x = player.transform.position.x + this.offsetX;
        this.cameraPosition.y = player.transform.position.y + this.offsetY;
        this.cameraPosition.z = player.transform.position.z + this.offsetZ;
        this.transform.position = this.cameraPosition;
    }

}
