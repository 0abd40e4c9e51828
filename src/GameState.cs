/// <summary>
/// What the current game holds: the mission and weapon in play, and the rewards that ads give.
/// </summary>
public class GameState
{
	public enum AdRewardType
	{
		IAP_medals,
		low_currency_medals,
		IAP_cash,
		low_currency_cash,
		additional_cash,
		armor_buy,
		armor_equip,
		grenade_buy,
		hp_refill,
		ammo_refill,
		timer_refill,
		mission_unlock
	}

	public enum Mission
	{
		Mission1,
		Mission2,
		Mission3
	}

	private static GameState instance;
	public static GameState GetInstance
	{
		get { return instance ??= new GameState(); }
	}

	public Mission currentMission;
	// Indexes PlayerWeapons.weaponOrder.
	public int currentWeapon;
	public int medalsRewardAmount;
	public int cashRewardAmount;

	/// <summary>True while the scene's hostage or bomb timer runs.</summary>
	public bool TimerAvailable()
	{
		return (HostageManager.Instance && HostageManager.Instance.activeInScene) || (BombManager.Instance && BombManager.Instance.activeInScene);
	}
}
