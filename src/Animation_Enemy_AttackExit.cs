using UnityEngine;

/// <summary>
/// Locks enemy movement for the duration of an attack animation state.
/// </summary>
public class Animation_Enemy_AttackExit : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Uses the static Enemy.instance, not the animator's own enemy.
        Enemy.instance.isCanMove = false;
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Enemy.instance.isCanMove = true;
    }
}
