using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100;
	public float maximumHitPoints = 100;

	/// <summary>Heals up to maximumHitPoints.</summary>
	public void HealPlayer(float amount)
	{
		hitPoints = Mathf.Min(hitPoints + amount, maximumHitPoints);
	}

	// Callers pass a flag that this player does not use.
	public void ApplyDamage(float damage, bool flag)
	{
		hitPoints -= damage;
	}
}
