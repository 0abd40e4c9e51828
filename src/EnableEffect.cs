/*
 * Activates the assigned effect object, then plays a pop sound through the shared in-game GUI
 * manager.
 */
using UnityEngine;

public class EnableEffect : MonoBehaviour
{
    public GameObject effectObj;

    public void EnableEffectObj() {
        effectObj.SetActive(true);
        GUIManagerInGame.Instance.PopSound();
    }
}
