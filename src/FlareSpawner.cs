using UnityEngine;
using System.Collections;

public class FlareSpawner : MonoBehaviour {
	public GameObject flarePrefab;
	public float spawnDelay;

	// Use this for initialization
	void Start () {
		// spawnDelay is read once here, so later changes to it don't alter the spawn interval.
		StartCoroutine (flareGenerate (spawnDelay));
	}
	
	private IEnumerator flareGenerate(float delay){

		while (true) {
			// The wait comes before spawning, so the first flare appears one full delay after
			// Start.
			yield return new WaitForSeconds(delay);
			Instantiate (flarePrefab,transform.position,Quaternion.identity);
		}
	
	}
}
