using UnityEngine;
using System.Collections;

public class AmmoPickupManager : MonoBehaviour {

	static AmmoPickupManager instance;
	public GameObject[] ammoPickupPool;

	public static AmmoPickupManager Instance {
		get { return instance; }
	}

	// Use this for initialization
	void Awake () {
		// Set in Awake so other scripts' Start can already use Instance.
		instance = this;
	}
	void Start() {
		for(int i = 0; i < ammoPickupPool.Length; i++) {
			ammoPickupPool[i].SetActive(false);
		}
	}
	
	// Returns the pickup that is not active from pool
	public GameObject GetPickupFromPool() {
		for(int i = 0; i < ammoPickupPool.Length; i++) {
			// Active means handed out; activating it here stops the same pickup being given twice.
			if(!ammoPickupPool[i].activeSelf) {
				ammoPickupPool[i].SetActive(true);
				return ammoPickupPool[i];
			}
		}
		// Null when every pickup is in use.
		return null;
	}

	// Sets the pickup inactive afterSeconds
	public void ReturnBulletToPool(GameObject ammoPickup, float sec) {
		StartCoroutine(FreePickup(ammoPickup, sec));
	}

	// Returns the unused pickup back to the pool
	IEnumerator FreePickup(GameObject ammoPickup, float sec) {
		yield return new WaitForSeconds(sec);
		ammoPickup.SetActive(false);
	}
}
