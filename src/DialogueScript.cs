/*
 * Unity component whose HideMe deactivates its own GameObject; OnEnable does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueScript : MonoBehaviour {


	void OnEnable ( ) {
	
	}

	public void HideMe ( ) {

		this.gameObject.SetActive (false);

	}

}
