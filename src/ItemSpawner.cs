/*
 * Spawns collectables endlessly: every 0.8 seconds, and on each A key press, a pass drops items[0]
 * and then, 0.3 seconds later, items[1].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawner : MonoBehaviour {

	public GameObject[] items;
	void Start ()
	{
		StartCoroutine (CollectableSpawnerE());
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.A)) {
			StartCoroutine (SpawnPosition1 ());
		}
	}


	IEnumerator CollectableSpawnerE()
	{
		for (;;) {
			int j = Random.Range (0, 3);
			print ("a : " + j);
			StartCoroutine (SpawnPosition1 ());
			yield return new WaitForSeconds (0.8f);
		}
	}
	// Spawning location 1

	IEnumerator SpawnPosition1()
	{
		// The x position is random between -2.5 and 2.5, and y and z come from the spawner; items
		// needs at least two entries.
		Instantiate (items[0], new Vector3 (Random.Range (-2.5f, 2.5f), transform.position.y, transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds (0.3f);
		Instantiate (items[1], new Vector3 (Random.Range (-2.5f, 2.5f), transform.position.y, transform.position.z), Quaternion.identity);
	}

}
