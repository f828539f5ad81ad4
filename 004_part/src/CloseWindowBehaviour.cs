/*
 * When the animator state carrying this behaviour exits, the animator's GameObject is closed
 * through WindowManager.
 */
using UnityEngine;

public class CloseWindowBehaviour : StateMachineBehaviour
{
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, UnityEngine.Animations.AnimatorControllerPlayable controller)
	{
		base.OnStateExit(animator, stateInfo, layerIndex, controller);
        WindowManager.Instance.Close(animator.gameObject);
    }
}
