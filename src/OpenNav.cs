/*
 * Sends this object's NavMeshAgent toward the object tagged "player" every frame. It destroys this
 * object once it comes within 12 units of the player.
 */
using UnityEngine;
using UnityEngine.AI;
public class OpenNav : MonoBehaviour
{
    Transform player;
    NavMeshAgent nav;

    void Start () {
		player = GameObject.FindWithTag("player").GetComponent<Transform>();
	}
	
	
	void Update () {
		nav = this.gameObject.GetComponent<NavMeshAgent>();
		nav.destination = player.position;

        float dist = Vector3.Distance(player.transform.position, transform.position);

        if (dist < 12f)
        {
            Destroy(this.gameObject);
        }
	}
}
