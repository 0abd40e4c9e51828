/*
 * Pickup trigger: an object tagged Player entering it adds the parent's power-up to the power-up
 * manager, may play a sound, then destroys the parent.
 */
using UnityEngine;

public class TakeablePowerUp : MonoBehaviour
{
    private CustomizablePowerUp customPowerUp;

    private void Start() {

        customPowerUp = transform.parent.gameObject.GetComponent<CustomizablePowerUp>();
    }

    void OnTriggerEnter(Collider collider)
    {

        if (collider.tag == "Player")
        {
            Singleton<PowerUpManager>.Instance.Add(customPowerUp);

            //== here play sound
            if (customPowerUp.pickUpSound != null && PlayerPrefs.GetInt("soundfx") == 1)
            {
                // PlayClipAtPoint plays from its own temporary object, so the sound keeps playing
                // after the parent is destroyed just below.
                AudioSource.PlayClipAtPoint(customPowerUp.pickUpSound , transform.position);
            }
            Destroy(transform.parent.gameObject);
        }
    }
}
