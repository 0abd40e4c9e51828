using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	// The weapon objects, indexed by GameState.currentWeapon.
	public GameObject[] weaponOrder;
}
