/*
 * Sets the shared world-map transition to L3L2 when its animator state is entered.
 */
using UnityEngine;

namespace telrira.wm
{
    public class TransitionL3L2 : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            store.Worldmap.transition = Transitions.L3L2;
        }
    }
}
