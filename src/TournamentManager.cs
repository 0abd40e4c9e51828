using UnityEngine;

public class TournamentManager : MonoBehaviour
{
	private static TournamentManager instance;
	public static TournamentManager Instance
	{
		get { return instance; }
	}

	public GameObject tournamentLeaderBoard;
	public GameObject loading;
	public GameObject connectionError;

	void Awake()
	{
		instance = this;
	}

	public void EnableLoading()
	{
		loading.SetActive(true);
	}

	public void ConnectionError()
	{
		loading.SetActive(false);
		connectionError.SetActive(true);
	}
}
