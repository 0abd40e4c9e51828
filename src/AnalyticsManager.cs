using UnityEngine;

/// <summary>
/// Reports game events. No analytics service is connected, so events go to the log.
/// </summary>
public class AnalyticsManager
{
	private static AnalyticsManager instance;
	public static AnalyticsManager GetInstance
	{
		get
		{
			if (instance == null)
				instance = new AnalyticsManager();
			return instance;
		}
	}

	public void WatchAd(GameState.AdRewardType incentive)
	{
		Debug.Log("Analytics: watch ad " + incentive);
	}
}
