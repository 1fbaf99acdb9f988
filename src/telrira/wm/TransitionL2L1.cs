/*
 * Sets the shared world-map transition to L2L1 when its animator state is entered.
 */
using UnityEngine;

namespace telrira.wm
{
    public class TransitionL2L1 : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            store.Worldmap.transition = Transitions.L2L1;
        }
    }
}
