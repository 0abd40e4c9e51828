using UnityEngine;

/// <summary>
/// The bomb mission's timer.
/// </summary>
public class BombManager : MonoBehaviour
{
	private static BombManager instance;
	public static BombManager Instance
	{
		get { return instance; }
	}

	public bool activeInScene;
	public float timeLeft;

	void Awake()
	{
		instance = this;
	}

	public void IncreaseBombTime(float seconds)
	{
		timeLeft += seconds;
	}
}
