using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	// Reserve ammo and its cap, and the loaded clip and its size.
	public int ammo;
	public int maxAmmo;
	public int bulletsLeft;
	public int bulletsPerClip;
}
