using UnityEngine;

public class CustomizablePowerUp : MonoBehaviour
{
	public AudioClip pickUpSound;
}
