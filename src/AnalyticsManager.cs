using UnityEngine;

/// <summary>
/// Reports game events. No analytics service is connected, so events go to the log.
/// </summary>
public class AnalyticsManager
{
	private static AnalyticsManager instance;
	public static AnalyticsManager GetInstance
	{
		get { return instance ??= new AnalyticsManager(); }
	}

	public void WatchAd(GameState.AdRewardType incentive)
	{
		Debug.Log("Analytics: watch ad " + incentive);
	}
}
