/*
 * Spawns a random prefab at a random spawn point every repeatTime seconds, with no end, for as
 * long as the coroutine runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpeningSpawn : MonoBehaviour
{

    public Transform[] points;
	public GameObject[] prefab;
	public float repeatTime = 0.5f;



	void Start () {
		// GetComponentsInChildren includes the SpawnPoint object's own Transform, so its position
		// is a possible spawn location too.
		points = GameObject.Find("SpawnPoint").GetComponentsInChildren<Transform>();
		StartCoroutine(OpenSpawn());
	}

	IEnumerator OpenSpawn()
	{
		while (true)
		{

			int idx = Random.Range(0, points.Length);
			int idy = Random.Range(0, prefab.Length);
			Instantiate(prefab[idy], points[idx].position, Quaternion.identity) ;

			yield return new WaitForSeconds(repeatTime);
		}
	}
}
