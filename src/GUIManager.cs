using UnityEngine;

/// <summary>
/// The main menu's GUI.
/// </summary>
public class GUIManager : MonoBehaviour
{
	private static GUIManager instance;
	public static GUIManager Instance
	{
		get { return instance; }
	}

	public GameObject statsGui;
	public GameObject leaderBoardMenu;

	void Awake()
	{
		instance = this;
	}

	/// <summary>Unlocks one more mission, kept in PlayerPrefs.</summary>
	public void ForceUnlockNextMission()
	{
		PlayerPrefs.SetInt("MissionsUnlocked", PlayerPrefs.GetInt("MissionsUnlocked") + 1);
	}
}
