using UnityEngine;

/// <summary>
/// The hostage mission's timer.
/// </summary>
public class HostageManager : MonoBehaviour
{
	private static HostageManager instance;
	public static HostageManager Instance
	{
		get { return instance; }
	}

	public bool activeInScene;
	public float timeLeft;

	void Awake()
	{
		instance = this;
	}

	public void IncreaseHostageTime(float seconds)
	{
		timeLeft += seconds;
	}
}
