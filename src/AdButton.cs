using UnityEngine;

public class AdButton : MonoBehaviour
{
	// Set once a timer ad has been watched.
	public static bool timerAdWatched;
}
