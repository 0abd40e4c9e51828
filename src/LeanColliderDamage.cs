/*
 * Passes damage taken by this collider to the player's FPSPlayer, found through the main camera's
 * CameraKick.
 */
using UnityEngine;

public class LeanColliderDamage : MonoBehaviour 
{
	private FPSPlayer FPSPlayerComponent;
	// Use this for initialization
	void Start () 
	{
		FPSPlayerComponent = Camera.main.GetComponent<CameraKick>().playerObj.GetComponent<FPSPlayer>();
	}
	
	public void ApplyDamage(float damage)
	{
		FPSPlayerComponent.ApplyDamage(damage, false);
	}
}
