/*
 * Wanders between random NavMesh points up to ten awareness distances from the tank while spinning
 * the turret and firing at random. Each Update turns the turret at the tank's cannon rotation
 * speed in the current direction, fires with chance 0.1 and flips direction with chance 0.1. No
 * code here sets nextState, so the state never leaves on its own.
 */
using UnityEngine;

public class MoveAndShoot : FSM_State
{
    Vector3 randomPoint = Vector3.zero;

    bool isRotatingCanonClockwise = true; // Informa se a torre está girando no sentido horário

    float shootProbability = 0.1f;

    float changeCanonRotationProbability = 0.1f;

    public MoveAndShoot(BaseTank npc, UnityEngine.AI.NavMeshAgent agent): base(npc, agent)
    {
        name = STATE.MOVE_AND_SHOOT;
    }

    public override void Enter()
    {
        // Seleciona um ponto inicial aleatório por proximidade
        randomPoint = GetRandomNavMeshLocationNearbyTarget(npc.transform.position, npc.GetAwarenessDistance() * 10);

        base.Enter();
    }

    public override void Update()
    {
        Debug.DrawRay(npc.transform.position, randomPoint - npc.transform.position, Color.blue);

        agent.SetDestination(randomPoint);

        // Within 3 units of the target, a fresh point is drawn around the current position.
        if (agent.remainingDistance < 3)
        {
            // Atualiza o ponto randômico
            randomPoint = GetRandomNavMeshLocationNearbyTarget(npc.transform.position, npc.GetAwarenessDistance() * 10);
        }

        // The sign scales the whole rotation vector, reversing the spin about the turret's local
        // up axis.
        float rotationDirection = isRotatingCanonClockwise ? 1 : -1;

        // Rotaciona a torre
        npc.turret.transform.Rotate(rotationDirection * (Vector3.up * npc.GetCanonRotationSpeed() * Time.deltaTime));

        // Rolled once per frame, so the rate follows the frame rate: at 60 frames per second, Fire
        // is called about six times a second.
        if(Random.Range(0f, 1f) < shootProbability)
            npc.Fire();

        if(Random.Range(0f, 1f) < changeCanonRotationProbability)
            isRotatingCanonClockwise = !isRotatingCanonClockwise;
    }

    public override void Exit()
    {

        base.Exit();
    }
}
