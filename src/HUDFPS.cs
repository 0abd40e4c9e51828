/*
 * Publishes a smoothed frames-per-second estimate through a static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
	private static HUDFPS instance;
	public static HUDFPS Instance
	{
		get { return instance; }
	}
	
	private float deltaTime = 0.0f;
	private int time;
	private int lastTime;
	public float fps;
	
	void Awake()
	{
		instance = this;
	}
	
	void Update()
	{
		// Moves the average 10% toward each new frame time, so fps does not jump on single slow
		// frames.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		time = (int)Time.timeSinceLevelLoad;
		fps = 1.0f/deltaTime;
	}
}
