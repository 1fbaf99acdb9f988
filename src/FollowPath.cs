/*
 * Sends this object's NavMeshAgent to fixed entries of the WPManager's waypoint array: GoToHeli
 * uses index 4 and GoToRuin index 0, and both rely on Start having already cached the array and
 * agent.
 */
using UnityEngine;
using UnityEngine.AI;

public class FollowPath : MonoBehaviour
{
    public GameObject wpManager;
    GameObject[] wps;
    NavMeshAgent agent;

    void Start()
    {
        wps = wpManager.GetComponent<WPManager>().waypoints;
        agent = GetComponent<NavMeshAgent>();
    }


    public void GoToHeli()
    {
        agent.SetDestination(wps[4].transform.position);
    }

    public void GoToRuin()
    {
        agent.SetDestination(wps[0].transform.position);
    }

    void LateUpdate()
    {
        
    }
}
