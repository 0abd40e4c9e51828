using UnityEngine;

/// <summary>
/// The player's cash and medal totals, kept in PlayerPrefs.
/// </summary>
public class GameStatisticsManager : MonoBehaviour
{
	private static GameStatisticsManager instance;
	public static GameStatisticsManager Instance
	{
		get { return instance; }
	}

	// The cash each mission pays on success, by mission.
	public int[] missionCashOnSuccess;

	void Awake()
	{
		instance = this;
	}

	public void IncrementCash(int amount)
	{
		PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") + amount);
	}

	public void IncrementMedals(int amount)
	{
		PlayerPrefs.SetInt("Medals", PlayerPrefs.GetInt("Medals") + amount);
	}
}
