/*
 * Animator state behaviour that sets the Enemy's isCanMove false on entering its state and true
 * again on leaving it.
 */
using UnityEngine;

public class Animation_Enemy_AttackExit : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Enemy>().isCanMove = false;
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Enemy>().isCanMove = true;
    }
}
