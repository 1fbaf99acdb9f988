using UnityEngine;
using UnityEngine.Animations;

namespace telrira.wm
{

    public class StateLB : StateMachineBehaviour
    {
        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Records this level and resets the transition, so Init can restore it later.
            store.Worldmap.State = States.LB;
            store.Worldmap.transition = Transitions.S;
        }
    }
}
