using UnityEngine;

public class CameraKick : MonoBehaviour
{
	// The player that this camera belongs to.
	public GameObject playerObj;
}
