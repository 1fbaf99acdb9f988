using UnityEngine;
using UnityEngine.Animations;

namespace telrira.wm
{

    public class Init : StateMachineBehaviour
    {
        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Cast to int, so the Animator's InitState values must follow the order of States.
            Manager.panzer.GetComponent<Animator>().SetInteger("InitState", (int)store.Worldmap.State);
        }
    }
}
