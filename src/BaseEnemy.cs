/*
 * Tank whose Update runs the base physics reset and then replaces its state with whatever Process
 * returns.
 */
using UnityEngine.AI;

public class BaseEnemy : BaseTank
{
    protected NavMeshAgent agent;
    protected FSM_State currentState;


    private void Update()
    {
        base.Update();

        currentState = currentState.Process();
    }
}
