using UnityEngine;
using UnityEngine.Animations;

namespace telrira.wm
{

    public class StateL3 : StateMachineBehaviour
    {
        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Records this level and resets the transition, so Init can restore it later.
            store.Worldmap.State = States.L3;
            store.Worldmap.transition = Transitions.S;
        }
    }
}
