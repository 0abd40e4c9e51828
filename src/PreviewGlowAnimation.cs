/*
 * When the animator leaves the state using this behaviour, stops the upgrade animation of the shop
 * manager on the GUI manager's object.
 */
using UnityEngine;
using UnityEngine.UI;
public class  PreviewGlowAnimation : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){


        GameObject actionsPanelGameObject = GUIManager.Instance.gameObject;
        actionsPanelGameObject.GetComponent<ShopManagerNew>().StopUpgradeAnimation();
    }
}
