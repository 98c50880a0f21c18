/*
 * Turns a dying monster into loot. ItemDrop lowers this object by 0.1, then the coroutine hides
 * its first child and waits 0.3 seconds. It then spawns items[0], on a coin flip also items[1] one
 * unit further along z, and destroys the parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropItem : MonoBehaviour
{

    Transform monster;
    GameObject obj;
    public GameObject[] items = new GameObject[2];
    Transform item;

    void Start()
    {
        monster = this.gameObject.GetComponent<Transform>();
        // monster and item both hold this object's own Transform, so moving item moves the
        // monster.
        item = GetComponent<Transform>();
        obj = this.gameObject;
    }

    void Update()
    {
    }
    public void ItemDrop()
    {
        Vector3 spawnLoc = new Vector3(0, -0.1f, 0);
        item.position = monster.transform.position + spawnLoc;
        StartCoroutine("dropTheItems");
    }
    IEnumerator dropTheItems()
    {
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        // Integer Random.Range excludes its maximum, so rand is 0 or 1, each half the time.
        int rand = Random.Range(0, 2);
        Instantiate(items[0], item.position, Quaternion.identity);
        if (rand == 1)
        {
            GameObject secondItem = Instantiate(items[1], item.position, Quaternion.identity);
            Vector3 spawnLoc2 = new Vector3(0, 0, 1);
            secondItem.transform.position += spawnLoc2;
        }
        Destroy(this.transform.parent.gameObject);

    }

}
