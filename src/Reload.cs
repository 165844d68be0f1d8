/*
 * An animator state behaviour that only logs a message when its state exits.
 */
using UnityEngine;

public class Reload : StateMachineBehaviour {

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("换弹夹完毕  子弹重置");
    }
}
