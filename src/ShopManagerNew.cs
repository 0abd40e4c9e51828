using UnityEngine;

public class ShopManagerNew : MonoBehaviour
{
	// The glow shown while an upgrade is previewed.
	public GameObject upgradeGlow;

	public void StopUpgradeAnimation()
	{
		upgradeGlow.SetActive(false);
	}
}
