/*
 * Extends the level as the player runs. Each time the player enters this trigger, it places a
 * random background segment one increment ahead, moves itself forward by the same amount, and
 * tells each linked SpawnScript to spawn.
 */
using UnityEngine;

public class BGSpawnScript : MonoBehaviour {

	public GameObject[] spawnObj;
	public GameObject[] otherSpawnObj;
	public float increment = 32f;
	public float speed = 2f;
	/// <summary>
	/// Fixed at eight slots, so otherSpawnObj may hold at most eight entries or Awake goes out of
	/// range.
	/// </summary>
	SpawnScript[] spawnObjScript = new SpawnScript[8];

	void Awake()
	{
		for(int i = 0; i < otherSpawnObj.Length; i++)
		{
			spawnObjScript[i] = otherSpawnObj[i].GetComponent<SpawnScript>();
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			SpawnBG();
			for(int i = 0; i < otherSpawnObj.Length; i++)
			{
				spawnObjScript[i].Spawn();
			}
		}
	}

	void SpawnBG()
	{
		int obj = Random.Range(0,spawnObj.Length);
		Instantiate(spawnObj[obj],new Vector3(transform.position.x + increment ,0,1),Quaternion.identity);
		// Moving the trigger keeps it one segment ahead: with increment 32, a trigger at x 0
		// places a segment at 32 and moves itself to 32.
		transform.position = new Vector3(transform.position.x + increment,transform.position.y,transform.position.z);
	}

}
