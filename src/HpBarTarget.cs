/*
 * Each frame, turns this object to face a point 4.5 units along negative x from the target.
 */
using UnityEngine;

public class HpBarTarget : MonoBehaviour
{

    public Transform target;
    public float damping = 300.0f;

    void Start()
    {

    }
    void Update()
    {

        Vector3 position = new Vector3(-4.5f, 0, 0);
        Vector3 vec = target.position - transform.position + position;
        Quaternion rotate = Quaternion.LookRotation(vec);
        transform.rotation = rotate;
    }
}
