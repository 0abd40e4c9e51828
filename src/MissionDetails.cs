using System.Collections.Generic;

/// <summary>
/// The settings of each mission, in mission order.
/// </summary>
public class MissionDetails
{
	public class MissionData
	{
		public int playerHealth;
	}

	private static MissionDetails instance;
	public static MissionDetails GetInstance
	{
		get { return instance ??= new MissionDetails(); }
	}

	public List<MissionData> missionsList = new List<MissionData>();

	/// <summary>Mission numbers are 1-based.</summary>
	public int GetMissionNumberFromEnum(GameState.Mission mission)
	{
		return (int)mission + 1;
	}
}
