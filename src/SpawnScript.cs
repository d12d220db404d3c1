/*
 * Each Spawn call that finds canSpawn true instantiates one random prefab from spawnObj at this
 * object's position after a random delay. canSpawn stays false until that spawn happens, so at
 * most one is pending and calls in between are ignored.
 */
using UnityEngine;
using System.Collections;

public class SpawnScript : MonoBehaviour {
    public GameObject[] spawnObj;

    public static SpawnScript spawnScript;

    public float minTime = 1f;
    public float maxTime = 2f;
    private bool canSpawn = true;

    void Start()
    {
        spawnScript = GetComponent<SpawnScript>();
    }

    
    public void Spawn()
    {
        if (canSpawn)
        {
            canSpawn = false;
            // The float Random.Range includes both ends, e.g. 1 to 2 seconds with the defaults;
            // HUDScript changes these fields once the score passes 800.
            StartCoroutine(randomDelay(Random.Range(minTime, maxTime)));
            if (gameObject.tag == "Charge")
            {
                Debug.Log("Called Spawn");
            }
            
        }
    }

    IEnumerator randomDelay(float randomTime)
    {
        yield return new WaitForSeconds(randomTime);
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Length -
        // 1 and spawnObj must not be empty.
        Instantiate(spawnObj[Random.Range(0, spawnObj.Length)], transform.position, Quaternion.identity);
        canSpawn = true;
    }
}
