/*
 * Sets the shared world-map transition to LBL3 when its animator state is entered.
 */
using UnityEngine;

namespace telrira.wm
{
    public class TransitionLBL3 : StateMachineBehaviour
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            store.Worldmap.transition = Transitions.LBL3;
        }
    }
}
