using System.Collections.Generic;

/// <summary>
/// Keeps the power-ups the player has taken.
/// </summary>
public class PowerUpManager : Singleton<PowerUpManager>
{
	public List<CustomizablePowerUp> powerUps = new List<CustomizablePowerUp>();

	public void Add(CustomizablePowerUp powerUp)
	{
		powerUps.Add(powerUp);
	}
}
