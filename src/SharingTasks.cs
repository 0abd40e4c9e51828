/// <summary>
/// The menu that a share or a challenge is sent from; 0 is none.
/// </summary>
public enum SharingTasks
{
	Menu_Splash = 1,
	Menu_GameOver,
	Menu_Leaderboard,
	Menu_Tournament,
	Menu_Ingame
}
